public class T_guideContainer : T_Container<int, T_guideBean>
{
    public T_guideContainer() : base(b => b.Id) { }
}
