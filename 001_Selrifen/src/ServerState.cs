/// <summary>
/// Codes that ServerInfo.ServerStatus lists, comma-separated.
/// </summary>
public enum ServerState
{
    Opened,
    Closed,
    Debug,
    New,
    Full,
    Hot,
    Recommend,
    IsAgent,
}
