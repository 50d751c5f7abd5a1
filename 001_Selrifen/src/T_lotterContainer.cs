public class T_lotterContainer : T_Container<string, T_lotterBean>
{
    public T_lotterContainer() : base(b => b.Id) { }
}
