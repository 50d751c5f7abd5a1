public class T_refreshContainer : T_Container<int, T_refreshBean>
{
    public T_refreshContainer() : base(b => b.Id) { }
}
