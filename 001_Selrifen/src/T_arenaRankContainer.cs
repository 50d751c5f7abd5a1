public class T_arenaRankContainer : T_Container<int, T_arenaRankBean>
{
    public T_arenaRankContainer() : base(b => b.Id) { }
}
