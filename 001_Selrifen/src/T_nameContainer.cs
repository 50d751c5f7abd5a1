public class T_nameContainer : T_Container<string, T_nameBean>
{
    public T_nameContainer() : base(b => b.Id) { }
}
