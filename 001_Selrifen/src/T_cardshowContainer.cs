public class T_cardshowContainer : T_Container<int, T_cardshowBean>
{
    public T_cardshowContainer() : base(b => b.Id) { }
}
