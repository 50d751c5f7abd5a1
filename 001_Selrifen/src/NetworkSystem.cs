/// <summary>
/// Network addresses of the client: the game-core servers and the host that serves update files.
/// </summary>
public class NetworkSystem
{
    public static NetworkSystem me = new NetworkSystem();

    public RalsaRa.IPaddress[] ServerIP = new RalsaRa.IPaddress[0];
    public string 文件更新下载地址 = "http://updates.example/";
}
