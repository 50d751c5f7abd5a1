public class T_flagContainer : T_Container<int, T_flagBean>
{
    public T_flagContainer() : base(b => b.Id) { }
}
