public class T_mallContainer : T_Container<int, T_mallBean>
{
    public T_mallContainer() : base(b => b.Id) { }
}
