/*
 * Connects the client to the login server and sends the SDK login request once the connection
 * succeeds. DoLogin and DoLogion store the credentials and call doRealLogin. doRealLogin drops any
 * current connection and starts an asynchronous connect whose callback only records the outcome in
 * two flags. Update must then be called regularly: it consumes the flags once, and on success
 * starts the networker thread, records the connected IP and port and sends the login message; on
 * failure it shows a dialog whose confirmation logs out. WWWAccess is a separate static coroutine
 * for HTTP fetches with retries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Selrifen.NetWorker;

/// <summary>
/// 登录系统 （版本5）
/// </summary>
public class LoginSystem
{
    /// <summary>
    /// ls ip地址
    /// </summary>
    private string _lsIp;
    /// <summary>
    /// LS 端口
    /// </summary>
    private int _lsPort;
    /// <summary>
    /// 密码
    /// </summary>
    private string _password;
    /// <summary>
    /// 账号
    /// </summary>
    private string _account;
    /// <summary>
    /// 用户最后一次选择的Server
    /// </summary>
    private ServerInfo _lastServerInfo;
    /// <summary>
    /// 用于接受ls服务器返回的账户曾经拥有角色的服务器列表
    /// </summary>
    private List<ServerInfo> _hasRoleServers;
    /// <summary>
    /// 白名单用户
    /// </summary>
    public bool IsWhiteUser
    {
        get;
        set;
    }

    public string LsIp
    {
        get
        {
            return _lsIp;
        }
        set
        {
            _lsIp = value;
        }
    }

    public int LsPort
    {
        get
        {
            return _lsPort;
        }
        set
        {
            _lsPort = value;
        }
    }

    public string Password
    {
        get
        {
            return _password;
        }
        set
        {
            _password = value;
        }
    }

    public string Account
    {
        get
        {
            return _account;
        }
        set
        {
            _account = value;
        }
    }

    public ServerInfo LastServerInfo
    {
        get
        {
            return _lastServerInfo;
        }
        set { _lastServerInfo = value; }
    }

    /// <summary>
    /// Creates the list on first read, so callers never get null, even after the setter assigned
    /// null.
    /// </summary>
    public List<ServerInfo> HasRoleServers
    {
        get
        {
            if (_hasRoleServers == null) _hasRoleServers = new List<ServerInfo>();
            return _hasRoleServers;
        }
        set { _hasRoleServers = value; }
    }
    /// <summary>
    /// 经过重连成功之后，该值会改变。
    /// </summary>
    public ServerInfo LoginServer
    {
        get;
        set;
    }

    private int _serverId;

    public int ServerId
    {
        get
        {
            return _serverId;
        }
        set
        {
            _serverId = value;
        }
    }

    private string _platformType;
    /// <summary>
    /// 登录平台类型
    /// </summary>
    public string PlatformType
    {
        get
        {
            return _platformType;
        }
        set
        {
            _platformType = value;
        }
    }



    /// <summary>
    /// Stores the account and password, then connects; unlike DoLogin it leaves ServerId and
    /// PlatformType at their previous values.
    /// </summary>
    public void DoLogion(string account, string password)
    {
        Account = account;
        Password = password;
        doRealLogin();
    }

    /// <summary>
    /// The token is kept in Password, and sendLoginMsgWithSDK sends it as the Token field together
    /// with ServerId, so both must be set before the connect completes.
    /// </summary>
    public void DoLogin(string account,string token,int serverid,string platform)
    {
        Account = account;
        Password = token;
        ServerId = serverid;
        PlatformType = platform;
        doRealLogin();
    }



    /// <summary>
    /// Set by the connect callback and consumed by Update; paired with _connectResult, which is
    /// written first so Update never sees the flag with a stale result.
    /// </summary>
    bool _enableWaitThreadResult = false;
    bool _connectResult = false;

    /// <summary>
    /// 连接网络
    /// </summary>
    public void doRealLogin()
    {  
        // Any existing connection is dropped before connecting again, so a repeated login starts
        // from a new connection.
        Selrifen.NetWorker.Networker.Instance.Disconnect(true);
        FLogger.Log(string.Format("正在连接登录服 [{0}, {1}]", Selrifen.NetWorker.Networker.Instance.IP, Selrifen.NetWorker.Networker.Instance.Port));
        StatisticsSelriFen.LogMark(GameInfoCollect.ConnectGSStart, string.Empty);
        Selrifen.NetWorker.Networker.Instance.Connect(
            delegate(bool _result)
            {
                // The result is stored before the flag is raised, so Update reads the matching
                // result when it sees the flag.
                _connectResult = _result;
                _enableWaitThreadResult = true;
            }
        );
    }

    void sendLoginMsg(string account)
    {
        ReqLoginUserMessage Msg = new ReqLoginUserMessage();
        Msg.Name = Account;
        Msg.Password = Password;
        Msg.PlatformName = "ixdanex";
        Msg.ServerId = 1;
        Msg.Reconnect = 0;

        Selrifen.NetWorker.Networker.Instance.SendMessage(Msg, Msg.GetId());
    }

    /// <summary>
    /// Sends the stored account and token with ServerId and device details read from ClientSetting;
    /// Update calls it right after a successful connect.
    /// </summary>
    private void sendLoginMsgWithSDK()
    {
        ReqLoginUserForSDKMessage Msg = new ReqLoginUserForSDKMessage();
        Msg.PlatformName = "ixdanex";
        Msg.ServerId = ServerId;
        Msg.Name = Account;
        Msg.Token = Password;
        Msg.AndroidId = ClientSetting.AndroidId;
        Msg.Device = ClientSetting.PhoneModel;
        Msg.DeviceOs = ClientSetting.SystemVersion;
        Msg.Language = ClientSetting.PhoneLanguage;
        Msg.GaId = ClientSetting.AdvertisingId;
        Msg.Reconnect = 0;
        StatisticsSelriFen.LogMark(GameInfoCollect.ConnectBeginSendMsg, string.Empty);
        Selrifen.NetWorker.Networker.Instance.SendMessage(Msg, Msg.GetId());
    }


    private void doSDKLogin()
    {

    }

    /// <summary>
    /// WWW 处理
    /// </summary>
    /// <param name="url"></param>
    /// <param name="wwwDelegate"></param>
    /// <param name="postForm"></param>
    /// <returns></returns>
    public static System.Collections.IEnumerator WWWAccess(string url, WWWDelegate wwwDelegate, WWWForm postForm = null)
    {
        // Three attempts: the post-decrement test runs the body with tryTimes 2, 1 and 0, so the
        // retry log shows the attempts left, and after the third failure the coroutine ends
        // without calling wwwDelegate.
        int tryTimes = 3;

        while (tryTimes-- > 0)
        {
            WWW www = null;
            try
            {
                FLogger.Log("URL =", url);
                // A form makes the request a POST; without one it is a GET.
                if (postForm != null)
                {
                    www = new WWW(url, postForm);
                }
                else
                {
                    www = new WWW(url);
                }
                yield return www;

                if (www.error != null)
                {
                    if (tryTimes < 0)
                    {
                        yield break;
                    }
                    FLogger.LogError("WWW Down Error Data :", www.error);
                }
                else
                {
                    // Success hands the finished request to the delegate and stops retrying; the
                    // finally block then disposes it, so the delegate must read what it needs
                    // before returning.
                    wwwDelegate(www);
                    yield break;
                }
            }
            finally
            {
                // Runs after every attempt, successful or not, disposing the request and clearing
                // _wwwAccessRunning.
                if (www != null)
                {
                    www.Dispose();
                }
                _wwwAccessRunning = false;
            }
            FLogger.LogError("获取服务器列表失败，重试：", tryTimes);
        }
    }

    /// <summary>
    /// 是否已经有请求服务列表信息
    /// </summary>
    private static bool _wwwAccessRunning = false;

    public void Open(string arg = null) { }

    public void Hide() { }

    public void Show() { }

    public void Close()
    {

    }

    public void Update()
    {
        // Clearing the flag first means each connect outcome is handled once even though Update
        // runs every frame.
        if (_enableWaitThreadResult)
        {
            _enableWaitThreadResult = false;
            if (_connectResult)
            {
                StatisticsSelriFen.LogMark(GameInfoCollect.ConnectGSSuccess, string.Empty);
                // The networker thread is started before the login message is sent, and the
                // connected address is saved as LsIp and LsPort.
                GameCenter.networker.StartThread();
                LsIp = Networker.Instance.IP;
                LsPort = Networker.Instance.Port;
                sendLoginMsgWithSDK();
                FOTEventDispatch.BroardcastEvent(EventType.OnConnect);
            }
            else
            {
                StatisticsSelriFen.LogMark(GameInfoCollect.ConnectGSFail, "Socket创建失败");
                // On failure the dialog's OK button calls ReLogin.
                MessageBox.ShowMessage("提示", LanguageTool.GetTextByKey("无法连接网络"), MessageBoxButtonChoice.Ok, ReLogin, null);
            }
        }
    }

    private void ReLogin()
    {
        FOTEventDispatch.BroardcastEvent(EventType.LoginOut, null);
        KTPlayManager.LogOut();
        MessageTipControl.Instance.EndLoading();
    }
}
