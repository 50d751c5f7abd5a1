public class T_integralContainer : T_Container<int, T_integralBean>
{
    public T_integralContainer() : base(b => b.Id) { }
}
