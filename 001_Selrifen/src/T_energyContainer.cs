public class T_energyContainer : T_Container<int, T_energyBean>
{
    public T_energyContainer() : base(b => b.Id) { }
}
