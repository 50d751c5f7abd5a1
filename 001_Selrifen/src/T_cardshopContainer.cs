public class T_cardshopContainer : T_Container<int, T_cardshopBean>
{
    public T_cardshopContainer() : base(b => b.Id) { }
}
