/// <summary>
/// How UIManager keeps a form: None = one instance per Open, Main and above = a single instance.
/// </summary>
public enum UIType
{
    None = 0,
    Main = 1,
}
