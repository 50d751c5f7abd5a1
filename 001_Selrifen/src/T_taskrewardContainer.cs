public class T_taskrewardContainer : T_Container<int, T_taskrewardBean>
{
    public T_taskrewardContainer() : base(b => b.Id) { }
}
