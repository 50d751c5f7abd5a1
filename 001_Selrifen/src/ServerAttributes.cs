/// <summary>
/// Keys of a server entry in the server-list JSON; gsport is the port of the second (RalsaRa) link.
/// </summary>
public enum ServerAttributes
{
    serverid,
    name,
    white_key,
    version,
    status,
    label,
    ip,
    port,
    gsport,
}
