public class T_libraryContainer : T_Container<int, T_libraryBean>
{
    public T_libraryContainer() : base(b => b.Id) { }
}
