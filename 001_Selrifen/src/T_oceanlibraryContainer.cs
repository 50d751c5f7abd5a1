public class T_oceanlibraryContainer : T_Container<string, T_oceanlibraryBean>
{
    public T_oceanlibraryContainer() : base(b => b.Id) { }
}
