public class T_battleContainer : T_Container<int, T_battleBean>
{
    public T_battleContainer() : base(b => b.Id) { }
}
