public class T_giftsContainer : T_Container<int, T_giftsBean>
{
    public T_giftsContainer() : base(b => b.Id) { }
}
