public class T_expContainer : T_Container<int, T_expBean>
{
    public T_expContainer() : base(b => b.Lv) { }
}
