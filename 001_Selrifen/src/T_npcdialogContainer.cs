public class T_npcdialogContainer : T_Container<int, T_npcdialogBean>
{
    public T_npcdialogContainer() : base(b => b.Id) { }
}
