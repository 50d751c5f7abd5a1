public class T_pveContainer : T_Container<string, T_pveBean>
{
    public T_pveContainer() : base(b => b.Id) { }
}
