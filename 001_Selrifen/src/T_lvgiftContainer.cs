public class T_lvgiftContainer : T_Container<int, T_lvgiftBean>
{
    public T_lvgiftContainer() : base(b => b.Id) { }
}
