/// <summary>
/// Keys of a server entry in the server-list JSON; gsport is the port of the second (RalsaRa) link,
/// download the host that serves error.txt (NetworkSystem.文件更新下载地址).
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
    download,
}
