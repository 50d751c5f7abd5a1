public class ServerInfo
{
	private string serverId;
	private string version;
	private string serverName;
	private string serverStatus;
	private string ip;
	private string ipv6;
	private int port;
	private string channel;
	private RegionType region;
	private string downloadAddress;

    private string white_key;

    private bool censorMark = false;

	/// <summary>
	/// 服务器ID
	/// </summary>
    /// <value>
    /// 服务器ID
    /// </value>
	public string ServerId
	{
        get { return serverId; }
        set { serverId = value; }
	}
	/// <summary>
	/// 版本
	/// </summary>
    /// <value>
    /// 版本
    /// </value>
	public string Version
	{
        get { return version; }
        set { version = value; }
	}
	/// <summary>
	/// 名称
	/// </summary>
    /// <value>
    /// 名称
    /// </value>
	public string Name
	{
        get { return serverName; }
        set { serverName = value; }
	}
	/// <summary>
	/// 服务器状态
	/// </summary>
    /// <value>
    /// 服务器状态
    /// </value>
	public string ServerStatus
	{
        get { return serverStatus; }
        set { serverStatus = value; }
	}
	/// <summary>
	/// 地址
	/// </summary>
    /// <value>
    /// 地址
    /// </value>
	public string Ip
	{
        get { return ip; }
        set { ip = value; }
	}
	/// <summary>
	/// 地址V6
	/// </summary>
    /// <value>
    /// 地址V6
    /// </value>
	public string IpV6
	{
        get { return ipv6; }
        set { ipv6 = value; }
	}
	/// <summary>
	/// 端口
	/// </summary>
    /// <value>
    /// 端口
    /// </value>
	public int Port
	{
        get { return port; }
        set { port = value; }
	}
	/// <summary>
	/// 第二条连接（RalsaRa）端口
	/// </summary>
	public int GsPort { get; set; }
	/// <summary>
	/// 服务器状态原文（open、close、hide、debug）
	/// </summary>
	public string Status { get; set; }
	/// <summary>
	/// 频道
	/// </summary>
    /// <value>
    /// 频道
    /// </value>
	public string Channel
	{
        get { return channel; }
        set { channel = value; }
	}
	/// <summary>
	/// 地区
	/// </summary>
    /// <value>
    /// 地区
    /// </value>
	public RegionType Region
    {
        get { return region; }
        set { region = value; }
    }

	/// <summary>
	/// 下载地址
	/// </summary>
    /// <value>
    /// 下载地址
    /// </value>
	public string DownloadAddress
	{
        get { return downloadAddress; }
        set { downloadAddress = value; }
	} 
    /// <summary>
    /// 白名单
    /// </summary>
    public string White_key
    {
        get { return white_key; }
        set { white_key = value; }
    }

    /// <summary>
    /// 是否要审查
    /// </summary>
    public bool CensorMark
    {
        get
        {
            return censorMark;
        }
        set
        {
            censorMark = value;
        }
    }
}
