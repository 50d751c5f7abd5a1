public class T_funMatchContainer : T_Container<int, T_funMatchBean>
{
    public T_funMatchContainer() : base(b => b.Id) { }
}
