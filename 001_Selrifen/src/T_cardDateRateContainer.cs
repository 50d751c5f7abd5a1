public class T_cardDateRateContainer : T_Container<int, T_cardDateRateResolve>
{
    public T_cardDateRateContainer() : base(b => b.Id) { }
}
