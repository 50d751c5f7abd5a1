public class T_signinContainer : T_Container<int, T_signinBean>
{
    public T_signinContainer() : base(b => b.Id) { }
}
