/// <summary>
/// Server states as written in the server list.
/// </summary>
public enum LSInfoStateEnums
{
    open,
    close,
    hide,
    debug,
}
