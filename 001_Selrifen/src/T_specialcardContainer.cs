public class T_specialcardContainer : T_Container<int, T_specialcardBean>
{
    public T_specialcardContainer() : base(b => b.Id) { }
}
