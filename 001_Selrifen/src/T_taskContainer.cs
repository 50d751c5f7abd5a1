public class T_taskContainer : T_Container<int, T_taskBean>
{
    public T_taskContainer() : base(b => b.Id) { }
}
