public class T_sensitiveWordsContainer : T_Container<int, T_sensitiveWordsBean>
{
    public T_sensitiveWordsContainer() : base(b => b.Id) { }
}
