public class T_headContainer : T_Container<int, T_headBean>
{
    public T_headContainer() : base(b => b.Id) { }
}
