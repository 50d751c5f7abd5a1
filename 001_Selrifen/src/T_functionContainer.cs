public class T_functionContainer : T_Container<int, T_functionBean>
{
    public T_functionContainer() : base(b => b.Id) { }
}
