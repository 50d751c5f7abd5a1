/*
 * Drives the login screen: it fills the server dropdown from ServerInfoList, plays the Spine logo
 * intros, validates typed account and password, and records SDK login results. RefreshServersList
 * sets isGetServer and LoginSuccess sets isLoginSuccess; whichever runs second calls
 * BeginConnectServer, which passes the stored account and token to GameCenter.loginSystem. Server
 * address, ports and status are written into static Network, Networker and ClientSetting state.
 * While Network.serverStatu is "debug" or "hide", DoLogin, LoginSuccess and BeginConnectServer
 * each admit only accounts found in t_nameContainer. The OnConnect, LoginOut and UIReturnLand
 * handlers registered in Start are released in OnDestroy.
 */
using Selrifen.SelrifenSDK;
using Selrifen.Update.Manager;
using UnityEngine;
using UnityEngine.UI;
using System.Net;
using Selrifen.NetWorker;
using Spine.Unity;
using System.Collections;
using Spine;

public class Title : MonoBehaviour
{
    public Text textVersion;
    public Text textPrompt;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened Title replaces any earlier one.
    /// </summary>
    public static Title Instance;

    public GameObject goLogin;
    public GameObject goLoginButtons;

    public InputField inputLoginAccount;
    public InputField inputLoginPassword;

    public Button btnRegister;
    public GameObject goRegister;
    public GameObject goRegisterButtons;

    public InputField inputRegisterAccount;
    public InputField inputRegisterPassword;
    public InputField inputRegisterPassword2;
    public InputField inputRegisterEmail;

    public Toggle toggleSavePassword;

    public Dropdown dropdownServers;

    public GameObject SelriFenObj;


    private ServerJsonObject[] mList;

    /// <summary>
    /// 记忆 spine
    /// </summary>
    public SkeletonGraphic Logo_CN;

    public SkeletonGraphic Logo_EN;

    public SkeletonGraphic m_rightSG;


    private readonly string[] sceneNames = new string[9]
        {
            "PVP",          /*看牌打敌方*/
            "DeckManager",  /*套牌管理*/
            "PVE",          /*世界*/
            "Achievement", /*成就*/  
            "Shop",         /*商城*/
            "Task",         /*任务*/        
            "Tournament",   /*竞技场*/
            "RankList",     /*排行榜*/
            "Replay"        /*战报*/
        };


    private string ip = string.Empty;
    public GameObject LoadingObj;
    public GameObject LoginBtnObj;//SelriFen登陆按钮
    public GameObject StaticTips;

    /// <summary>
    /// Both flags must be true before BeginConnectServer runs. They are set by separate callbacks,
    /// so the connection starts whichever callback arrives first.
    /// </summary>
    private bool isGetServer = false;
    private bool isLoginSuccess = false;
    /// <summary>
    /// LoginSuccess fills these, and BeginConnectServer sends them.
    /// </summary>
    private string myAccount = string.Empty;
    private string myToken = string.Empty;
    /// <summary>
    /// 账号管理界面
    /// </summary>
    public GameObject 账号管理Obj;
    /// <summary>
    /// 登陆成功显示
    /// </summary>
    public TweenScale 登陆成功Tween;

    public Text 登陆提醒;
    public bool 是否成功登陆=false;
    public RalsaRa.IPaddress[] ServerIP
    {
        get { return NetworkSystem.me.ServerIP; }
    }


    IEnumerator showPingTime()
    {
        // After one second the coroutine logs whatever state the ping has reached, which may be
        // unfinished.
        Ping p = new Ping(ip);
        yield return new WaitForSeconds(1.0f);
        Debug.Log(p.time + "   " + p.isDone + p.ip);
    }
    private void Awake()
    {
        Instance = this;

        // All three Spine graphics stay disabled until ShowAnimation turns them on after its
        // delay.
        Logo_CN.enabled = false;
        Logo_EN.enabled = false;
        m_rightSG.enabled = false;
    }

    private void Start()
    {
        AudioPlayer.PlayMusic("主界面 完整 修改4_WJC", true);
        UITool.isReset = 重连情况枚举.None;
        LoadingObj.gameObject.SetActive(false);

        string ScriptVersion = string.Empty;
        string GameDataVersion = string.Empty;
        Singleton<UpdateManager>.Instance.GetVersionInfo(out ScriptVersion, out GameDataVersion);
        textVersion.text = string.Format("Ver {0}", ScriptVersion);

        FOTEventDispatch.RegisterEvent(EventType.OnConnect, OnLoginConnect);
        // Unregistering first keeps a single subscription of this static handler if Start runs
        // again on a new Title, because OnDestroy does not remove it.
        FOTEventDispatch.UnregisterEvent(EventType.ConnectError, OnLoginConnectError);
        FOTEventDispatch.RegisterEvent(EventType.ConnectError, OnLoginConnectError);
        FOTEventDispatch.RegisterEvent(EventType.LoginOut, OnLoginOut);

        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIReturnLand, OnReturnLand);

        inputLoginAccount.text = PlayerPrefs.GetString("Account", string.Empty);
        // SavePassword 0 means remember, and it is also the default. On a first run the key is
        // missing, so the toggle starts on with an empty password.
        if (PlayerPrefs.GetInt("SavePassword", 0) == 0)
        {
            toggleSavePassword.isOn = true;
            inputLoginPassword.text = PlayerPrefs.GetString("Password", string.Empty);
        }
        else
        {
            toggleSavePassword.isOn = false;
        }


        SelriFenObj.SetActive(true);
        goLogin.SetActive(false);
        StaticTips.transform.localPosition = Vector3.zero;
        GetServerList();
    }

    //初始化服务器列表
    public void GetServerList()
    {
        // Each option reads "Name-Ip", falling back to IpV6 when Ip is empty. For example, Name
        // "S1", Ip "" and IpV6 "host" give "S1-host". Options are appended to whatever the
        // dropdown already holds.
        ServerInfo info;
        for (int i = 0; i < Singleton<ServerInfoList>.Instance.ServerList.Count; i++)
        {
            info = Singleton<ServerInfoList>.Instance.ServerList[i];
            if (!string.IsNullOrEmpty(info.Ip))
            {
                dropdownServers.options.Add(new Dropdown.OptionData(string.Format("{0}-{1}", info.Name, info.Ip)));
            }
            else
            {
                dropdownServers.options.Add(new Dropdown.OptionData(string.Format("{0}-{1}", info.Name, info.IpV6)));
            }
        }
        dropdownServers.gameObject.SetActive(true);
        // The saved ServerIndex is used directly as an index into ServerList below, so it must be
        // below the list count.
        dropdownServers.value = PlayerPrefs.GetInt("ServerIndex", 0);
        dropdownServers.RefreshShownValue();

        info = Singleton<ServerInfoList>.Instance.ServerList[dropdownServers.value];
        if (!string.IsNullOrEmpty(info.Ip))
        {
            Networker.Instance.IP = info.Ip;
            Networker.Instance.Port = info.Port;
        }
        else
        {
            // An IPv6 entry is resolved through DNS and its first address is taken; an empty
            // result throws here.
            IPAddress[] ips = Dns.GetHostAddresses(info.IpV6);
            Networker.Instance.IP = ips[0].ToString();
            Networker.Instance.Port = info.Port;
        }
        // Parse needs Networker.IP to be a literal address. Networker gets Port while Network gets
        // GsPort, so the two connections use different ports from the same entry.
        Network.serverIP = IPAddress.Parse(Networker.Instance.IP);
        Network.serverPort = info.GsPort;
        Network.serverStatu = info.Status;
        NetworkSystem.me.文件更新下载地址 = info.DownloadAddress;
    }
    void OnEnable()
    {
        // Runs on every enable, so the intro replays each time the screen is shown.
        StartCoroutine(ShowAnimation());
    }

    IEnumerator ShowAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        m_rightSG.enabled = true;
        m_rightSG.AnimationState.SetAnimation(0, "in", false);
        // When the one-shot "in" animation completes, the handler switches track 0 to a looping
        // "idle".
        m_rightSG.AnimationState.Complete += AnimationState_Complete_Right;
        // Only Language_CN shows the Chinese logo; every other language falls to the English one.
        switch (ClientSetting.Language)
        {
            case RalsaRa.LanguageEnum.Language_CN:
                {
                    Logo_CN.enabled = true;
                    Logo_EN.enabled = false;
                    Logo_CN.AnimationState.SetAnimation(0, "in", false);
                    Logo_CN.AnimationState.Complete += AnimationState_Complete_LogoCN;
                    break;
                }
            default:
                {
                    Logo_CN.enabled = false;
                    Logo_EN.enabled = true;
                    Logo_EN.AnimationState.SetAnimation(0, "in", false);
                    Logo_EN.AnimationState.Complete += AnimationState_Complete_LogoEN;
                    break;
                }
        }
    }

    private void AnimationState_Complete_Right(TrackEntry trackEntry)
    {
        m_rightSG.AnimationState.SetAnimation(0, "idle", true);
    }

    private void AnimationState_Complete_LogoCN(TrackEntry trackEntry)
    {
        Logo_CN.AnimationState.SetAnimation(0, "idle", true);
    }

    private void AnimationState_Complete_LogoEN(TrackEntry trackEntry)
    {
        Logo_EN.AnimationState.SetAnimation(0, "idle", true);
    }

    /// <summary>
    /// 获取Selrifen服务器列表成功事件
    /// </summary>
    /// <param name="list"></param>
    public void RefreshServersList(ServerJsonObject[] list)
    {
        // A null or empty list is ignored and leaves isGetServer unchanged. Only the first entry
        // is used: its host is resolved through DNS, and its port and serverId are parsed from
        // strings with int.Parse, which throws on non-numeric text.
        if (list != null && list.Length > 0)
        {
            mList = list;
            // The dropdown is hidden because this list, not the user's pick, now sets the address.
            dropdownServers.gameObject.SetActive(false);
            IPAddress[] ips = Dns.GetHostAddresses(list[0].ip);
            Networker.Instance.IP = ips[0].ToString();
            Networker.Instance.Port = int.Parse(list[0].port);
            ClientSetting.ServerId = int.Parse(list[0].serverId);
            ClientSetting.ServerName = list[0].serverName;
            Network.serverStatu = list[0].status;
            isGetServer = true;
            Debug.Log("刷新服务器列表");
            // This pairs with the same check in LoginSuccess so that the connection starts once,
            // after both results are in.
            if (isGetServer && isLoginSuccess)
            {
                BeginConnectServer();
            }
        }
    }
    void Update()
    {
    }

    private void OnDestroy()
    {
        Network.注销消息(RalsaRa.MsgType.ACK_LOGIN);
        FOTEventDispatch.UnregisterEvent(EventType.OnConnect, OnLoginConnect);
        FOTEventDispatch.UnregisterEvent(EventType.LoginOut, OnLoginOut);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIReturnLand, OnReturnLand);
    }

    public void OnDropdownServersValueChanged()
    {
    }


    public void ShowRegister()
    {
        goLogin.SetActive(false);

        goRegister.SetActive(true);
        goRegisterButtons.SetActive(true);

        textPrompt.gameObject.SetActive(false);
    }

    public void ShowLogin()
    {
    }

    public void HideLogin()
    {
    }

    /// <summary>
    /// Accounts must be 4–16 characters, each an ASCII letter or digit. For example, "ab_1" passes
    /// the length check and then fails at '_'.
    /// </summary>
    public void DoLogin()
    {
        string sAccount = inputLoginAccount.text;
        if (string.IsNullOrEmpty(sAccount) || sAccount.Length < 4 || sAccount.Length > 16)
        {
            MessageBox.ShowMessage("提示", "账号只能为4-16个字符", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }
        else
        {
            foreach (char ch in sAccount)
            {
                // The code above 128 test rejects non-ASCII letters such as Chinese characters,
                // which IsLetterOrDigit alone would accept.
                if (ch > 128 || !char.IsLetterOrDigit(ch))
                {
                    MessageBox.ShowMessage("提示", "账号只能为英文字符和数字的组合", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                    return;
                }
            }
        }

        string sPassword = inputLoginPassword.text;
        // Passwords only need a length of 6–16, with no character rule.
        if (string.IsNullOrEmpty(sPassword) || sPassword.Length < 6 || sPassword.Length > 16)
        {
            MessageBox.ShowMessage("提示", "密码为6-16个字符", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }

        // With the toggle on, the password is kept in PlayerPrefs as typed; with it off, the
        // stored password is deleted.
        if (toggleSavePassword.isOn)
        {
            PlayerPrefs.SetInt("SavePassword", 0);
            PlayerPrefs.SetString("Password", inputLoginPassword.text);
        }
        else
        {
            PlayerPrefs.SetInt("SavePassword", 1);
            PlayerPrefs.DeleteKey("Password");
        }

        // In "debug" or "hide" status, an account missing from t_nameContainer gets the
        // maintenance message and goes no further.
        if (string.Equals(Network.serverStatu, "debug") || string.Equals(Network.serverStatu, "hide"))
        {
            T_nameBean name = SrcFactory.t_nameContainer.GetBean(inputLoginAccount.text);
            if (name == null)
            {
                MessageBox.ShowMessage("提示", "服务器维护中", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                return;
            }
        }

        ClientSetting.Account = inputLoginAccount.text;
        PlayerPrefs.SetString("Account", inputLoginAccount.text);
        //配合离线查看卡组
        PlayerPrefs.Save();
        Player.当前套牌编号 = PlayerPrefs.GetInt(ClientSetting.Account + "DeckIndex", 0);
        textPrompt.text = LanguageTool.GetTextByKey("正在连接...");// "正在连接...";
        HideLogin();
        //直接连登陆
        GameCenter.loginSystem.DoLogion(inputLoginAccount.text, inputLoginPassword.text);
    }

    private static void 获取服务器IP(AreaServerlist serverArea)
    {
        // Picks one random entry from the area list and resolves its addresses through getip.
        IPitem info = GankTools.GetRandomOne<IPitem>(serverArea.ServerList);
        getip(info.IP, info.IPV6, info.PORT);
    }

    static void getip(string IP, string IPv6, int port)
    {
        // Each address is first resolved through DNS and the first result is taken. If that
        // throws, the text is parsed as a literal address, and that parse throws in turn if the
        // text is not one.
        try
        {
            IPAddress[] ips = Dns.GetHostAddresses(IP);
            Network.serverIP = ips[0];

        }
        catch (System.Exception)
        {
            Network.serverIP = IPAddress.Parse(IP);
        }
        try
        {
            IPAddress[] ips = Dns.GetHostAddresses(IPv6);
            Network.serverIPv6 = ips[0];
        }
        catch (System.Exception)
        {
            Network.serverIPv6 = IPAddress.Parse(IPv6);
        }

        Network.serverPort = port;
    }

    // 连接服务器
    public void OnLoginConnect(object ob)
    {
        textPrompt.text = LanguageTool.GetTextByKey("正在登录...");// "正在登录...";
    }

    //链接服务器错误
    static void OnLoginConnectError(object data)
    {
        // The handler is static, so the maintenance-reason coroutine runs on MessageBox.Instance.
        MessageBox.Instance.StartCoroutine(
            MessageBox.Instance.显示服务器维护原因()
            );
    }

    //主动断开服务器
    private void OnLoginOut(object data)
    {
        // After a logout the login buttons are shown again so the player can retry.
        goLoginButtons.SetActive(true);
        LoginBtnObj.SetActive(true);
    }

    private void OnReturnLand()
    {
        goLogin.SetActive(true);
        goLoginButtons.SetActive(true);
    }

    ////////////////////////////以下为SDK专用

    /// <summary>
    /// 登陆结果返回成功 响应函数
    /// </summary>
    /// <param name="LoginInfo"></param>
    public void LoginSuccess(SDKLoginObject LoginInfo, bool isSwitch = false)
    {
        // The UserID first passes the same maintenance check. Then the token and account are
        // stored, Network.Instance.断开连接 is called when an instance exists, and device and platform
        // fields are copied into ClientSetting. The method then sets isLoginSuccess, and isSwitch
        // plays the account-switched tween.
        try
        {
            StatisticsSelriFen.LogMark(GameInfoCollect.LandSDKSuccess, string.Empty);
            if (string.Equals(Network.serverStatu, "debug") || string.Equals(Network.serverStatu, "hide"))
            {
                T_nameBean name = SrcFactory.t_nameContainer.GetBean(LoginInfo.UserID);
                if (name == null)
                {
                    MessageBox.ShowMessage("提示", "服务器维护中", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                    return;
                }
            }

            LoginBtnObj.SetActive(false);
            LoadingObj.gameObject.SetActive(false);
            myToken = LoginInfo.token;
            myAccount = LoginInfo.UserID;
            if (Network.Instance != null)
            {
                Network.Instance.断开连接();
            }
            if (isSwitch)
            {
                登陆提醒.text = LanguageTool.GetTextByKey("切换账号成功");
                登陆成功Tween.ResetToBeginning();
                登陆成功Tween.enabled = true;
                登陆成功Tween.PlayForward();
            }
            if (Network.Instance!=null)
            {
                Network.Instance.断开连接();
            }
            ClientSetting.PlatformType = LoginInfo.PlatformParams;
            ClientSetting.AndroidId = LoginInfo.AndroidID;
            ClientSetting.Account = myAccount;
            ClientSetting.SystemVersion = LoginInfo.SystemVersion;
            ClientSetting.PhoneModel = LoginInfo.PhoneModel;
            ClientSetting.Country = LoginInfo.Country;
            ClientSetting.PhoneLanguage = LoginInfo.PhoneLanguage;
            ClientSetting.PlatformID = LoginInfo.PlatformID;
            ClientSetting.AdvertisingId = LoginInfo.AdvertisingId;
            isLoginSuccess = true;
            if (isSwitch)
            {
                登陆提醒.text = LanguageTool.GetTextByKey("切换账号成功");
                登陆成功Tween.ResetToBeginning();
                登陆成功Tween.enabled = true;
                登陆成功Tween.PlayForward();
            }
            LoginBtnObj.SetActive(false);

            // The connection starts here only if the server list has already arrived; otherwise
            // RefreshServersList starts it.
            if (isLoginSuccess && isGetServer)
            {
                BeginConnectServer();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("loginsuccess   "+ex);
        }
    }

    /// <summary>
    /// 调用SDK账号登陆 返回 失败回调函数
    /// </summary>
    public void LoginCancel()
    {
        // Clearing the flag stops a later RefreshServersList from connecting, and the login button
        // comes back.
        isLoginSuccess = false;
        登陆提醒.text = LanguageTool.GetTextByKey("登陆失败");
        登陆成功Tween.enabled = true;
        LoginBtnObj.SetActive(true);
    }


    /// <summary>
    /// 好玩SelriFen SDK 登录按钮
    /// </summary>
    public void 好玩登陆()
    {
        // A missing server list is only logged, and the click carries on.
        if (!isGetServer)
        {
            Debug.Log("获取服务器列表失败");
        }

        // With no network the player gets a message and the method returns before the statistics
        // call.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MessageBox.ShowMessage("提示", LanguageTool.GetTextByKey("无法连接网络"), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }
        StatisticsSelriFen.LoginOnClick();
    }


    /// <summary>
    /// 开始连接服务器
    /// </summary>
    public void BeginConnectServer()
    {
        FLogger.Log("BeginConnectServer");
        LoginBtnObj.SetActive(false);
        // The account is checked again here because this method can be reached from
        // RefreshServersList; on failure the login button is restored.
        if (string.Equals(Network.serverStatu, "debug") || string.Equals(Network.serverStatu, "hide"))
        {
            T_nameBean name = SrcFactory.t_nameContainer.GetBean(myAccount);
            if (name == null)
            {
                MessageBox.ShowMessage("提示", "服务器维护中", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                LoginBtnObj.SetActive(true);
                return;
            }
        }
        // ServerId is the value RefreshServersList took from the first list entry.
        GameCenter.loginSystem.DoLogin(myAccount, myToken, ClientSetting.ServerId, ClientSetting.PlatformType);
    }

    static public bool isFirst = true;
}
