public class T_boxcostContainer : T_Container<int, T_boxcostBean>
{
    public T_boxcostContainer() : base(b => b.Id) { }
}
