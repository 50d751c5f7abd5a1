public class T_oceanContainer : T_Container<int, T_oceanBean>
{
    public T_oceanContainer() : base(b => b.Id) { }
}
