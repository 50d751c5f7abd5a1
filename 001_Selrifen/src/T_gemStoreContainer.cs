public class T_gemStoreContainer : T_Container<string, T_gemStoreBean>
{
    public T_gemStoreContainer() : base(b => b.Id) { }
}
