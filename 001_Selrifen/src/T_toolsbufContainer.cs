public class T_toolsbufContainer : T_Container<int, T_toolsbufBean>
{
    public T_toolsbufContainer() : base(b => b.Id) { }
}
