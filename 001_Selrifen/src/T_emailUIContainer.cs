public class T_emailUIContainer : T_Container<string, T_emailUIBean>
{
    public T_emailUIContainer() : base(b => b.Key) { }
}
