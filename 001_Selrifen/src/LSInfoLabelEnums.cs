/// <summary>
/// Server labels as written in the server list.
/// </summary>
public enum LSInfoLabelEnums
{
    censor,
    full,
    hot,
    recommend,
    isagent,
}
