public class T_activeContainer : T_Container<int, T_activeBean>
{
    public T_activeContainer() : base(b => b.Id) { }
}
