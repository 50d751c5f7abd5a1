public class T_cardactionContainer : T_Container<int, T_cardactionBean>
{
    public T_cardactionContainer() : base(b => b.Id) { }
}
