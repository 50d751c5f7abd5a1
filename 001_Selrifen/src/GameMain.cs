/*
 * Acts as the main-lobby controller. It publishes itself as a static singleton in Awake, announces
 * to the server that the main scene has loaded, and in Start wires event handlers, shows a loading
 * cover and starts a coroutine that builds heavy forms over several frames before hiding the
 * cover. Most panels are instantiated lazily the first time they are shown, cached in fields, then
 * only toggled, and showing one usually hides the main-UI animation. EnterBattle swaps the lobby
 * for an instance of BattleScene; ExitBattle restores the lobby and uses GameMainSystem.战斗前页面 to
 * pick the page to return to. Update pumps the network and sends a heartbeat, but only once the
 * loading cover is gone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RalsaRa;
using System.Text;
using Selrifen.NetWorker;
using System;
using UnityEngine.Events;
using System.Collections.Generic;
using SimpleJSON;
using Go = UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Receives the score that 打开奖励界面 stored in 积分变化; it is invoked when 关闭奖励界面 runs.
/// </summary>
public delegate void 奖励回调(int score);
public delegate void 战斗任务回调(int mark);

/// <summary>
/// Is a scene component reached through the static Instance. Many of its methods assume that Awake
/// and Start have already built the cached panels.
/// </summary>
public class GameMain : MonoBehaviour {

    public GameObject guidePrefab;
    public Text Status;
    public Canvas canvasBonus;
    public GameObject GameMainCanvasObj;
    public GameObject mCameraObj;
    public Canvas GameMainCanvas;
    public GameObject taskTipScale;
    public GameObject AchievementTipScale;
    public GameObject DeckTipScale;
    public GameObject BoonTipScale;
    public GameObject SocialTipScale;
    public GameObject EmailTipScale;

    /// <summary>
    /// Is a static step counter checked in Start; the new-player guide prefab is only spawned while
    /// this value is below 17.
    /// </summary>
    public static int iNewPlayerStep = 0;

    /// <summary>
    /// Is null until a GameMain runs Awake, and a later GameMain replaces the earlier one.
    /// </summary>
    public static GameMain Instance { get { return _Instance; } }

    public GameObject goBonus; //服务器给予玩家奖励的界面（体力胶囊）
    public Text textBonusTitle;
    public Text textBonusDesc;
    public Text textBonusCount;
    public Image imageBonusItem;

    public GameObject goLoading;

    /// <summary>
    /// Is replaced on every call to 打开奖励界面 (it may be set to null). 关闭奖励界面 invokes it and does not
    /// clear it afterwards.
    /// </summary>
    奖励回调 BonusCallback;

    /// <summary>
    /// Is set through AddOverBattleOver. ExitBattle invokes it once and then nulls it, so each
    /// registration fires for only one battle exit.
    /// </summary>
    public BattleOverCallback battleOverCallback;
    /// <summary>
    /// 积分变化
    /// </summary>
    int 积分变化;
    /// <summary>
    /// 新手引导中
    /// </summary>
    public static bool 新手引导中;
    /// <summary>
    /// 跳转指定界面
    /// </summary>
    public static string sceneName;

    private static GameMain _Instance = null;

    public GameObject 前往客服中心界面;

    public Button BuffBtn;
    public Image NPImage;
    public Text StateName;


    private float yieldTime = -0.5f;

    /// <summary>
    /// Is loaded in Start; ShowSignAward instantiates it at most once and caches the component in
    /// SignControl.
    /// </summary>
    private GameObject prefabSignForm;          //签到界面
    private GameObject m_UIPVPForm;          //pvp界面
    private GameObject m_UICardDetail;    //卡牌详情显示
    private GameObject m_UICardManager;       // 牌库管理界面显示
    private GameObject m_MessagePieceResult;  // 情报碎片界面显示
    private UIBoonForm _UIBoonForm = null;    //福利界面

    private UnityEngine.UI.Button KTPlayBtn;
    public UnityEngine.UI.Button PvpBtn;
    [HideInInspector]
    public NewWorldMap m_worldMap;  // 地图界面显示
    [HideInInspector]
    public UIPVPWorldForm m_PVPWorldForm;  // pvp地图界面显示
    [HideInInspector]
    public PvpResult m_PVPResultForm;      //pvp胜负显示界面
    [HideInInspector]
    private weekTour m_PVPWeek;    //周周界面
    [HideInInspector]
    public UIPVPChampionRecordForm m_PVPChampionForm;  //冠军榜

    public GameObject m_mainUIAnima;
    public GameObject m_rongyuPanel;
    public GameObject m_setPanel;
    public GameObject m_mainGroup;

    UISocialForm m_socialForm = null;
    UISearchPlayerForm m_searchFriendUI = null;

    public TaskControl m_taskcontrol;           // 任务界面设置
    /// <summary>
    /// Starts at construction time. Update sends a heartbeat whenever more than 30 seconds have
    /// passed since this value, then resets it to the current time.
    /// </summary>
    private System.DateTime 心跳时间 = System.DateTime.Now;
    public AchievementControl m_achievementControl;
    public RankListControl m_rankListControl;

    [SerializeField]
    public GameObject BattleScene; //战斗场景(战斗面板)
    public GameObject PreLoadBattle;
    private bool isGetPlayGuide=false;

    public static AsyncOperation BattleLoad;
    public System.Action battleBeforeCallback;
    public UIPlayerNameForm playerNameForm;
    public UIPlayerHeadIconForm playerHeadIconForm;

    /// <summary>
    /// Publishes the singleton here, before any Start runs, so other components can use Instance
    /// from their own Start.
    /// </summary>
    private void Awake()
    {
        _Instance = this;
        GameCenter.reconnectSystem.ResetStatus();
        StatisticsSelriFen.LogMark(GameInfoCollect.EnterGameSuccess, string.Empty);
        Singleton<EventManager>.Instance.RegisterEventHandle<bool>(UIEventDefine.UIEmail_Tips, ShowAndHideMailTip);
        Network.Instance.isLogin = true;

        // The forum button is optional: if this path is not found, KTPlayBtn stays null and none
        // of its hooks are installed.
        UnityEngine.Transform ktplaybuttonT = GameMainCanvasObj.transform.Find("MainGroup/KTPlayBtn");
        if (ktplaybuttonT != null)
        {
            KTPlayBtn = ktplaybuttonT.GetComponent<Button>();
        }

        if (KTPlayBtn != null)
        {
            KTPlayBtn.onClick.AddListener(()=>{ KTPlayManager.Show(); });
            // Lets the availability callback show or hide the button at runtime, independent of
            // the listener added above.
            KTPlayManager.SetAvailabilityChangedDelegate((bool isEnable) => { KTPlayBtn.gameObject.SetActive(isEnable); });

            KTPlayBtn.transform.Find("text").GetComponent<Text>().text = LanguageTool.GetTextByKey("论坛");
        }
        
        // Sends one load-finished request each time the main scene's controller wakes up.
        ReqLoadMainFinishMessage message = new ReqLoadMainFinishMessage();
        Networker.Instance.SendMessage(message, message.GetId());
    }

    /// <summary>
    /// Yields two frames after each instantiation to spread the loading cost. While goLoading stays
    /// active, Update returns early, so network pumping and heartbeats stay paused until this
    /// coroutine hides the cover.
    /// </summary>
    IEnumerator 加载场景()
    {
        LoadCardManagerUI();          //点击查看牌库按钮时用到
        yield return 0;
        yield return 0;

        LoadSocialPrefab();             //放置好社交图标，点击的时候就不用加载了
        yield return 0;
        yield return 0;
        
        // The condition reduces to "no guide manager exists, or it is not guiding". While a guide
        // is running, the cover is left active here.
        if (UIGuideManagerForm.Instance == null || (UIGuideManagerForm.Instance != null && !UIGuideManagerForm.Instance.isGuide))
        {
            goLoading.SetActive(false);
        }

        // 显示主界面动画
        ShowMainUIAnima(true);
    }

    /// <summary>
    /// Order matters here: the loading cover is raised before the coroutine starts, and the flag
    /// and language lists are built before their confirm methods can be used.
    /// </summary>
    void Start()
    {
        prefabSignForm = CustomResources.GetPrefabByName("UI/SignCanvas");
        #region UI播放国旗事件监听

        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UINationalFlagOpen, OnNationalFlagOpen);
        #endregion

        // 注册签到刷新回调
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UISignIn_Tip, 检测福利红点);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UISignIn_Tip, OnSignInRefresh);
        //战斗中播放录像
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBattleVideo, 消息处理_请求录像数据结果);
        //播放主界面音乐
        AudioPlayer.PlayMusic("主界面 完整 修改4_XYZ", true);
        
        //打开加载画面
        goLoading.SetActive(true);
        // 隐藏主界面动画
        ShowMainUIAnima(false);

        StartCoroutine(加载场景());
        //初始化任务控制界面
        LoadTask();
        
        LoadAchievement();
        LoadRankList();

        // Spawns the guide only for fresh accounts, and all four tests must hold. For example, an
        // account with PVE_TotalNum of 3 never gets it, even at step 0.
        if (Player.PlayerData.PackageNumber < 2 && GameMain.iNewPlayerStep < 17  && Player.PlayerData.PVE_TotalNum <3 && guidePrefab != null)
        {
            Instantiate(guidePrefab);//跑新手引导GuidStepManager，包含大部分新手引导流程
        }

        Player.重新计算玩家BUFF属性();

        初始化国旗表();
        初始化语言列表();
        ReqGiftsMess();

        string 上次使用体力时间 = PlayerPrefs.GetString("上次使用体力时间");
        ShowAndHideMailTip(GameCenter.emailSystem.UpdateMailTips());

        检测福利红点();

        // The timer's tick handler reruns the red-dot check with the arguments 180, 0 and true.
        // OnDestroy stops the timer.
        welfareTimer = Singleton<TimerManager>.Instance.NewTimer(180, 0, true);
        welfareTimer.mTickHandler = this.检测福利红点;

        前往客服中心界面.SetActive(false);
        // Scaling the parent to zero hides the dropdown visually while its GameObject stays
        // active.
        LanguageDropDown.transform.parent.localScale = Vector3.zero;

        Network.注册消息(MsgType.ACK_LOGINSUCCESS, Player.消息处理_登录成功);
        BuffBtn.onClick.AddListener(() => UINewPlayerBuffForm.Instance.OpenGoBuff());

        this.initGuide();
    }
    private Timer welfareTimer;
    /// <summary>
    /// Stops the welfare timer and removes the event-manager handlers added in Awake and Start, so
    /// the singletons stop calling into a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        if (welfareTimer != null) welfareTimer.Stop();

        // 取消监听国旗播放事件
        Singleton<EventManager>.Instance.UnRegisterEventHandle<bool>(UIEventDefine.UIEmail_Tips, ShowAndHideMailTip);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UINationalFlagOpen, OnNationalFlagOpen);

        // 取消签到刷新
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UISignIn_Tip, 检测福利红点);

        // 取消录像监听
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBattleVideo, 消息处理_请求录像数据结果);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UISignIn_Tip, OnSignInRefresh);
    }

    /// <summary>
    /// Runs only when GameCenter.gameMainSystem.IsGetPlayerGuide is set, and clears that flag at
    /// once, so repeated calls do nothing until the flag is raised again.
    /// </summary>
    public void initGuide()
    {
        if (!GameCenter.gameMainSystem.IsGetPlayerGuide) { return; }
        GameCenter.gameMainSystem.IsGetPlayerGuide = false;
        // Creates the guide manager only when none exists and GuideId is below 62. For example, at
        // GuideId 62 nothing is created here.
        if (UIGuideManagerForm.Instance == null && Player.PlayerData.GuideId < 62)
        {
            //目前只要引导id小于62，则每次进入系统都加载引导管理器并开启监听
            GameObject uiGuieManagerForm = UITool.生成对象(CustomResources.GetPrefabByName("UI/Guide/UIGuideManagerForm"), null);
        }

        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            // Gives the guide the PvpBtn position, computed by UITool.CalcPos from the button's
            // world position and the canvas camera.
            UIGuideManagerForm.Instance.AddPosPoint(PointType.PvpBtn, new Vector3[] { UITool.CalcPos(PvpBtn.transform.position, this.GameMainCanvas.worldCamera) });
        }
    }

    public void EnterPVE()
    {
        ShowWorldMapUI(true);
    }

    public void EnterDeckManager(UnityEngine.GameObject parentNode = null)
    {
        ShowCardManagerUI(parentNode);
    }

    public void EnterShop()
    {
        if (ShopControl.Instance != null)
        {
            ShopControl.Instance.Show();
        }
    }

    public void EnterRankList()
    {
        if (RankListControl.Instance != null)
        {
            RankListControl.Instance.Show();
        }
    }

    public void EnterTask()
    {
        // Depends on LoadTask having set m_taskcontrol; Start does this.
        m_taskcontrol.Show();
    }

    /// <summary>
    /// LoadTask, LoadRankList and LoadAchievement each instantiate their prefab with no parent,
    /// only while the cached component is null.
    /// </summary>
    public void LoadTask()
    {
        if (m_taskcontrol == null)
        {
            GameObject obj = UITool.生成对象(CustomResources.GetPrefabByName("SceneTask"), null);
            m_taskcontrol = obj.GetComponent<TaskControl>();
        }
    }
    public void LoadRankList()
    {
        if (m_rankListControl == null)
        {
            GameObject obj = UITool.生成对象(CustomResources.GetPrefabByName("SceneRank"), null);
            m_rankListControl = obj.GetComponent<RankListControl>();
        }
    }
    public void LoadAchievement()
    {
        if (m_achievementControl == null)
        {
            GameObject obj = UITool.生成对象(CustomResources.GetPrefabByName("SceneAchievement"), null);
            m_achievementControl = obj.GetComponent<AchievementControl>();
        }
    }
    public void EnterAchievement()
    {
        // Depends on LoadAchievement having set m_achievementControl; Start does this.
        m_achievementControl.Show();
    }

    public void EnterReplay()
    {
        if (ReplayControl.Instance != null)
        {
            ReplayControl.Instance.Show();
        }
    }


    public void EnterPvp()
    {
        ShowPVP(true);
    }

    public void ShowAndHideTaskTip(bool b)
    {
        taskTipScale.gameObject.SetActive(b);
    }

    public void ShowAndHideAchievementTip(bool b)
    {
        AchievementTipScale.gameObject.SetActive(b);
    }

    public void ShowAndHideMailTip(bool b)
    {
        if (EmailTipScale != null)
        {
            EmailTipScale.SetActive(b);
        }
    }

    public void EnterTourments()
    {
        if (SceneTournament.Instance != null)
        {
            SceneTournament.Instance.ShowTournamentList();
        }
    }

    /// <summary>
    /// Closes every lobby surface that may be open (world map, tournament list, box tour, both
    /// canvases, PVE tournament) before the battle scene is created.
    /// </summary>
    public void EnterBattle()
    {
        ShowWorldMapUI(false);
        if (SceneTournament.Instance != null)
        {
            SceneTournament.Instance.HideTournamentList();
        }
        if (BoxTour.me != null)
        {
            BoxTour.me.CloseBoxTour();
        }
        if (GameMainCanvas != null)
        {
            GameMainCanvas.gameObject.SetActive(false);
        }

        if (canvasBonus != null)
        {
            canvasBonus.gameObject.SetActive(false);
        }

        if (PveTournament.Instance != null)
        {
            PveTournament.Instance.GoBattleCloseFace();
        }

        MessageTipControl.Instance.showLoadingBattle();
        // Marks the reconnect mode as an in-battle disconnect, so a reconnect during this battle
        // is handled as such.
        UITool.isReset = 重连情况枚举.战斗掉线重连;
        //关闭背景音乐
        AudioPlayer.Stop(AudioTypeCode.Music);
        //清空消息
        Network.ClearBattleMsg();

        // Destroys any earlier battle instance first, so only one copy of BattleScene is ever
        // alive.
        if (PreLoadBattle != null)
        {
            DestroyImmediate(PreLoadBattle);
        }
        PreLoadBattle = Instantiate(this.BattleScene);
        MessageTipControl.Instance.EndLoading();
    }

    /// <summary>
    /// Reverses EnterBattle: restores music and canvases, uninitializes the battle system, destroys
    /// the battle instance, then routes to the page recorded before the battle.
    /// </summary>
    public void ExitBattle()
    {
        AudioPlayer.PlayMusic("主界面 完整 修改4_XYZ", true);
        GameMainCanvas.gameObject.SetActive(true);
        canvasBonus.gameObject.SetActive(true);
        Player.RefreshCardsBattleRecord();
        GameCenter.battleSystem.UnInitialization();
        if (PreLoadBattle != null)
        {
            DestroyImmediate(PreLoadBattle);
            PreLoadBattle = null;
        }

        switch (GameMainSystem.战斗前页面)
        {
            case 战斗前页面类型.PVE:
                {
                    ScenePVE.Instance.Show();
                    //如果战败计算玩家连败场数
                    if (!GameCenter.pveSystem.BattleResult)
                    {
                        // Keeps a per-account loss streak in PlayerPrefs. For example, a stored 2
                        // plus this loss gives 3: with Gold of at least 200 the hint box is shown
                        // and the streak resets to 0; with 150 Gold it saves 3 and keeps counting.
                        // Only this defeat branch touches the counter.
                        int currentFailureTimesNumber = PlayerPrefs.GetInt(ClientSetting.Account + "当前负场");
                        currentFailureTimesNumber++;
                        if (Player.PlayerData.Gold >= 200 && currentFailureTimesNumber >= 3)
                        {

                            MessageBox.ShowMessage("提示", "pve失败引导");
                            PlayerPrefs.SetInt(ClientSetting.Account + "当前负场", 0);
                        }
                        else
                        {
                            PlayerPrefs.SetInt(ClientSetting.Account + "当前负场", currentFailureTimesNumber);
                        }
                    }
                    WarMap.Instance.刷新金币();
                    // Pays out when there is a positive gold reward or a non-null card reward.
                    if (GameCenter.pveSystem.金钱奖励 > 0 || GameCenter.pveSystem.卡牌奖励 != null)
                    {
                        WarMap.Instance.发放奖励(GameCenter.pveSystem.金钱奖励, GameCenter.pveSystem.卡牌奖励);
                    }
                }
                break;
            case 战斗前页面类型.娱乐赛:
                {
                    ShowPVP(true);
                    if (GameCenter.pvpSystem.YuLeReward.Count > 0)
                    {
                        // The reward lists are cleared only in the close callback, after the
                        // player dismisses the reward box.
                        MessageBox.ShowReward(GameCenter.pvpSystem.YuLeReward, GameCenter.pvpSystem.YuLeString, () =>
                        {
                            GameCenter.pvpSystem.YuLeReward.Clear();
                            GameCenter.pvpSystem.YuLeString.Clear();
                            //触发新手引导中的退出战斗条件
                            if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
                            {
                                UIGuideManagerForm.Instance.DoGuideUI(UIGuide.退出战斗);
                            }

                        }, true);
                    }
                }
                break;
            case 战斗前页面类型.积分赛:
                {
                    ShowPVP(true);
                    Instance.ShowPVPWorldForm(true);
                }
                break;
            case 战斗前页面类型.金库:
                {
                    SceneTournament.Instance.金库结算();
                    if (GameCenter.treasurePVPSystem.WinReward.Count > 0)
                    {
                        MessageBox.ShowReward(GameCenter.treasurePVPSystem.WinReward, GameCenter.treasurePVPSystem.RewardString, () =>
                        {
                            GameCenter.treasurePVPSystem.WinReward.Clear();
                            GameCenter.treasurePVPSystem.RewardString.Clear();
                        }, true);
                    }
                }
                break;
            case 战斗前页面类型.星海:
                {
                    SceneTournament.Instance.ShowTournament(赛事类型.远征星海);
                    if (GameCenter.oceanStarSystem.WinReward.Count > 0)
                    {
                        MessageBox.ShowReward(GameCenter.oceanStarSystem.WinReward, null,
                            () =>
                            {
                                Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIStarOceanUnlock);
                                GameCenter.oceanStarSystem.WinReward.Clear();
                            }, true);
                    }
                }
                break;
            case 战斗前页面类型.周赛:
                {
                    ShowPVP(true);
                    weekTour.返回活动界面();
                    weekTour.me.周赛战斗结算();
                }
                break;
            case 战斗前页面类型.流星拳赛:
                {
                    SceneTournament.Instance.canvas.gameObject.SetActive(true);
                    BoxTour.me.Open();
                    if (GameCenter.magicBoxSystem.WinReward.Count > 0)
                    {
                        MessageBox.ShowReward(GameCenter.magicBoxSystem.WinReward, null,
                            () =>
                            {
                                GameCenter.magicBoxSystem.WinReward.Clear();
                            }, true);
                    }
                }
                break;
            default:
                break;
        }

        // Reset before the callback and ShowSignAward run, because ShowSignAward only proceeds
        // while this value is None.
        GameMainSystem.战斗前页面 = 战斗前页面类型.None;

        if (battleOverCallback != null)
        {
            battleOverCallback();
            //关闭回调
            battleOverCallback = null;
        }
        // When a guide manager exists, the battle exit goes to the guide instead of the sign-in
        // award.
        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuide(ConditionType.退出战斗, 0);
        }
        else
        {
            ShowSignAward();
        }
    }

    public void ReqGiftsMess()
    {
        ReqGiftsMessage message = new ReqGiftsMessage();
        Networker.Instance.SendMessage(message, message.GetId());
    }

    void Update()
    {
        // Skips all per-frame work while the loading cover is up.
        if (goLoading.activeSelf == true)
        {
            return;
        }
        if (Network.Instance != null)
        {
            Network.Instance.Update();
        }


        // Sends a heartbeat only when more than 30 seconds have passed and a GSLink exists;
        // otherwise 心跳时间 is left unchanged.
        if ((System.DateTime.Now - this.心跳时间).TotalSeconds > 30
            && Network.Instance != null && Network.Instance.GSLink != null)
        {
            //发送消息、
            Network.Instance.GSLink.SendMsg(MsgType.C2S_心跳检测消息响应, 1);
            this.心跳时间 = System.DateTime.Now;
        }
    }

    /// <summary>
    /// Fills and opens the reward window. An empty or null title falls back to the default
    /// localized key, an empty or null message clears the text, and 分数 is kept until the window
    /// closes.
    /// </summary>
    public void 打开奖励界面(奖励类型 type, int count, 奖励回调 callback = null, int 分数 = 0, string titleText = "", string msgText = "")
    {
        imageBonusItem.sprite = UITool.获得奖励图标(type);
        textBonusCount.text = Player.显示金币加成文本(count);
        if (titleText == null || titleText == string.Empty)
        {
            goBonus.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey("恭喜您获得了如下奖励");
        }
        else
        {
            goBonus.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey(titleText);
        }
        if (msgText == null || msgText == string.Empty)
        {
            goBonus.transform.Find("ImageWindow/msgText").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            goBonus.transform.Find("ImageWindow/msgText").GetComponent<Text>().text = LanguageTool.GetTextByKey(msgText);
        }

        BonusCallback = callback;
        goBonus.SetActive(true);
        this.积分变化 = 分数;
    }
    /// <summary>
    /// Hides the window first and then passes the stored score to the callback, if one was given.
    /// </summary>
    public void 关闭奖励界面()
    {
        goBonus.SetActive(false);
        if (BonusCallback != null)
        {
            BonusCallback(this.积分变化);
        }
    }

    /// <summary>
    /// 跨天登入游戏
    /// </summary>
    public void CrossDayMess()
    {
        ReqGiftsMess();
    }

    /// <summary>
    /// 战场掉线回到战场页面等待回复战斗信息
    /// </summary>
    /// <param name="data"></param>
    public void 通知处理_战斗中断线重练握手完毕(System.Object data)
    {
        Network.Instance.GSLink.SendMsg(MsgType.C2S_断线重回战斗, 1);
    }

    /// <summary>
    /// 进入战场
    /// </summary>
    public void 进入战场()
    {
        if (UITool.重返教程)
        {
            UITool.重返教程 = false;
        }

        EnterBattle();
        //战斗中网络状态框
        if (PvpControl.Instance != null)
        {
            PvpControl.Instance.进入战斗前();
        }
    }

    /// <summary>
    /// 消息处理_请求录像数据结果
    /// </summary>
    public void 消息处理_请求录像数据结果()
    {
        EnterBattle();
    }



    #region 国旗
    public GameObject nationalFlagObj;
    /// <summary>
    /// 国旗选择区域
    /// </summary>
    public RectTransform 国旗区域;
    /// <summary>
    /// 国旗选择item
    /// </summary>
    public GameObject 国旗item;
    /// <summary>
    /// 国旗资源列表
    /// </summary>
    public Sprite[] 国旗资源表;

    /// <summary>
    /// 玩家国旗
    /// </summary>
    public Image PLAYER国旗;

    public Image PLAYER国旗斜;
    /// <summary>
    /// 可选国旗列表
    /// </summary>
    public List<guoqitem> 可选国旗 = new List<guoqitem>();

    UISignControlForm SignControl = null;

    /// <summary>
    /// Holds the index of the flag the player clicked, which is not sent until 确定切换国家 runs. It
    /// defaults to 0 until a click happens.
    /// </summary>
    int 当前切换国家;

    /// <summary>
    /// Fills the player name panel, then loads one sprite per row of the flag table in table order.
    /// A Country at or beyond the sprite count resets to 0; for example, with 5 flags a Country of
    /// 7 becomes 0.
    /// </summary>
    private void 初始化国旗表()
    {
        playerNameForm.SetPlayerName(Player.名称);
        playerNameForm.SetPlayerHead(Player.PlayerData.Head);
        playerNameForm.SetPlayerLv(Player.玩家数据.等级);
        playerHeadIconForm.InitHeadIcon();

        var t_flagBean = SrcFactory.t_flagContainer.GetList;

        国旗资源表 = new Sprite[t_flagBean.Count];
        for (int i = 0; i < t_flagBean.Count; i++)
        {
            国旗资源表[i] = CustomResources.GetSpriteByName("guoqi/" + t_flagBean[i].Pic);
        }

        if (Player.PlayerData.Country >= 国旗资源表.Length)
        {
            Player.PlayerData.Country = 0;
        }

        PLAYER国旗.sprite = 国旗资源表[Player.PlayerData.Country];
        PLAYER国旗斜.sprite = 获取国旗斜(Player.PlayerData.Country);

        int index = 0;
        foreach (var flag in 国旗资源表)
        {
            GameObject obj = Instantiate(国旗item, this.国旗区域.transform);
            guoqitem qi = obj.GetComponent<guoqitem>();
            可选国旗.Add(qi);
            qi.初始化(flag, index);
            // qi is declared inside the loop body, so each listener captures its own item.
            qi.bu.onClick.AddListener(() => { 切换国旗(qi); });
            qi.hiLight.SetActive(index == Player.PlayerData.Country);
            index += 1;
        }
        国旗区域.anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// 获取某国家的斜图
    /// </summary>
    public Sprite 获取国旗斜(int index)
    {
        Sprite re = null;
        string name = 国旗资源表[index].name;
        re = CustomResources.GetSpriteByName("guoqi/" + name + "_1");
        return re;
    }

    /// <summary>
    /// Only records the choice and moves the highlight to the clicked item.
    /// </summary>
    void 切换国旗(guoqitem qi)
    {
        当前切换国家 = qi.index;
        foreach(var g in 可选国旗)
        {
            g.hiLight.SetActive(g == qi);
        }     
    }

    /// <summary>
    /// Opens the flag panel only if it is inactive, and registers HideNationalFlag as its back
    /// handler. The main animation is hidden in both cases.
    /// </summary>
    void OnNationalFlagOpen()
    {
        if (nationalFlagObj != null && !nationalFlagObj.activeSelf)
        {
            nationalFlagObj.SetActive(true);
            UITool.RegisterCurrentForm(HideNationalFlag);
        }

        ShowMainUIAnima(false);
    }

    public void HideNationalFlag()
    {
        nationalFlagObj.SetActive(false);

        ShowMainUIAnima(true);
    }

    /// <summary>
    /// Sends the chosen country and updates local data and both flag images right away, without
    /// waiting for a server reply.
    /// </summary>
    public void 确定切换国家()
    {
        ReqSetPlayerCountryMessage messgae = new ReqSetPlayerCountryMessage();
        messgae.Country = 当前切换国家;
        Networker.Instance.SendMessage(messgae, messgae.GetId());
        Player.PlayerData.Country = 当前切换国家;
        PLAYER国旗.sprite = 国旗资源表[Player.PlayerData.Country];
        PLAYER国旗斜.sprite = 获取国旗斜(Player.PlayerData.Country);
        ShowMainUIAnima(true);
    }

    #endregion
    #region 语言

    public Dropdown LanguageDropDown;

    /// <summary>
    /// Adds one option per LanguageEnum value and selects index Language − 1. For example, Language
    /// 2 selects option 1, so dropdown index i stands for enum value i + 1.
    /// </summary>
    void 初始化语言列表()
    {
        LanguageDropDown.ClearOptions();

        foreach (LanguageEnum language in Enum.GetValues(typeof(LanguageEnum)))
        {
            LanguageDropDown.options.Add(new Dropdown.OptionData(LanguageTool.GetTextByKey(language.ToString())));
        }

        LanguageDropDown.value = (int)ClientSetting.Language - 1;

        LanguageDropDown.RefreshShownValue();
    }

    /// <summary>
    /// Returns at once while the dropdown is not active and enabled. Otherwise it asks for
    /// confirmation, with the prompt text in the chosen language.
    /// </summary>
    public void 切换语言()
    {
        if (!LanguageDropDown.isActiveAndEnabled)
        {
            return;
        }

        LanguageEnum language = (LanguageEnum)LanguageDropDown.value + 1;
        string titleStr = LanguageTool.GetTextByKey("提示", language);
        string contentStr = LanguageTool.GetTextByKey("修改语言需重启后生效", language);
        MessageBox.ShowMessage(titleStr, contentStr, MessageBoxButtonChoice.OkAndCancel, delegate ()
          {
              // On confirm, the choice is saved, the player is logged out and their data cleared,
              // and the Title scene is loaded so the new language takes effect.
              ClientSetting.Language = (LanguageEnum)LanguageDropDown.value + 1;
              PlayerPrefs.SetInt("systemLanguage", (int)ClientSetting.Language);
              Network.Instance.isLogin = false;
              Singleton<EventManager>.Instance.Broadcast(UIEventDefine.LoginOut);//点击确定，退出游戏，需要注销事件
              Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.Login);
              Player.PlayerData.ClearInof();
              SceneManager.LoadScene("Title");
          });
    }


    #endregion

    #region 卡组


    public GameObject prefabDeckSelect;
    public Transform DeckSelectCache;

    /// <summary>
    /// 挂载到传入位置
    /// </summary>
    /// <param name="content"></param>
    /// <param name="selectDeckCall"></param>
    public void ShowDeckList(Transform content, Action selectDeckCall = null)
    {
        GameObject go = null;
        if (DeckSelect.Instance == null)
        {
            go = UnityEngine.Object.Instantiate(prefabDeckSelect);
            if (go != null)
            {
                go.transform.SetParent(content);
                go.transform.localScale = Vector2.one;
                go.transform.localPosition = Vector2.one;
            }
        }
        DeckSelect.Instance.ShowDeckList(content, selectDeckCall);
    }
    #endregion

    #region 签到

    /// <summary>
    /// 登录后刷新签到
    /// </summary>
    void OnSignInRefresh()
    {
        ShowSignAward();
    }

    /// <summary>
    /// Does nothing without signInfo. With SignTimes of 0 the popup appears only when IsInPveMap is
    /// false; with any other count that check passes.
    /// </summary>
    public void ShowSignAward()
    {
        if (GameCenter.gameMainSystem.signInfo == null)
        {
            return;
        }

        bool firstFrame = GameCenter.signSystem.SignTimes == 0 ? !GameCenter.gameMainSystem.IsInPveMap : true;

        // The sign form is also suppressed while a return page is pending, so it never appears
        // mid-battle.
        if (GameMainSystem.战斗前页面 == 战斗前页面类型.None && prefabSignForm != null && firstFrame)
        {
            if (SignControl == null)
            {
                GameObject obj = Instantiate(prefabSignForm);
                SignControl = obj.GetComponent<UISignControlForm>();
            }
            SignControl.RefreshAward();
        }
    }
    #endregion

    #region 竞技场

    /// <summary>
    /// Creates the PVP form once under the main canvas, with sizeDelta set to zero, then toggles
    /// it. IsInPveMap is set to true on every call, which affects the SignTimes 0 check in
    /// ShowSignAward.
    /// </summary>
    public void ShowPVP(bool isShow)
    {
        if (m_UIPVPForm == null)
        {
            m_UIPVPForm = UITool.生成对象(CustomResources.GetPrefabByName("UI/UIPVPForm"), GameMainCanvasObj.transform);
            RectTransform rectTransform = m_UIPVPForm.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                rectTransform.sizeDelta = Vector2.zero;
                rectTransform.localPosition = Vector3.zero;
            }
        }
        GameCenter.gameMainSystem.IsInPveMap = true;
        m_UIPVPForm.SetActive(isShow);
        ShowMainUIAnima(!isShow); // 隐藏主界面动画
    }
    #endregion
    #region 社交
    /// <summary>
    /// Instantiates the social form at most once; the loading coroutine calls this ahead of time so
    /// the first open has no load.
    /// </summary>
    public void LoadSocialPrefab()
    {
        if (m_socialForm != null) return;

        m_socialForm = UITool.生成对象(CustomResources.GetPrefabByName("UI/Social/UISocialForm"), this.GameMainCanvasObj.transform).GetComponent<UISocialForm>();
    }
    /// <summary>
    /// Opens the social form on the world page, loading it first if needed, and hides the main
    /// animation.
    /// </summary>
    public void ShowSocialUI(bool isShow)
    {
        if (m_socialForm == null)
        {
            LoadSocialPrefab();
        }
        m_socialForm.Show(SocialSystem.SocialPageEum.SocialPageWorld);
        ShowMainUIAnima(false);
    }
    /// <summary>
    /// Reports false when the social form has never been created.
    /// </summary>
    public bool isSocilaVisible()
    {
        if (m_socialForm == null) return false;
        return m_socialForm.gameObject.activeInHierarchy;
    }
    public void showSocilaRedPoint(bool isShow)
    {
        if (SocialTipScale != null)
        {
            SocialTipScale.SetActive(isShow);
        }
    }
    public void ShowSearchFriend()
    {
        if (m_searchFriendUI == null)
        {
            m_searchFriendUI = UITool.生成对象(CustomResources.GetPrefabByName("UI/Social/UISearchPlayerForm"), this.GameMainCanvasObj.transform).GetComponent<UISearchPlayerForm>();
        }
        m_searchFriendUI.gameObject.SetActive(true);
    }
    #endregion

    #region 地图
    public void LoadWorldMapPrefab()
    {
        if (m_worldMap == null)
        {
            GameObject prefab = CustomResources.GetPrefabByName("UI/PVE/UIWorldMap");
            GameObject obj = Instantiate(prefab);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            m_worldMap = obj.GetComponent<NewWorldMap>();
        }
    }

    /// <summary>
    /// Does nothing until m_worldMap exists. Otherwise the map and m_mainGroup are always shown
    /// opposite to each other, and the map refreshes only when shown.
    /// </summary>
    public void ShowWorldMapUI(bool isShow)
    {
        if (m_worldMap == null) return;

        m_worldMap.gameObject.SetActive(isShow);
        m_mainGroup.SetActive(!isShow);
        Player.刷新玩家卡牌();

        if (isShow)
        {
            m_worldMap.Refresh();
        }

        // Exceptions while installing the back action are logged and do not interrupt the map
        // toggle.
        try
        {
            if (ScenePVE.Instance != null)
            {
                Launcher.SetBackAction(new UnityAction(ScenePVE.Instance.BackHome));
            }
        }
        catch (System.Exception ex)
        {
            FLogger.LogException(ex);
        }
    }

    /// <summary>
    /// Relies on m_UICardManager from the loading coroutine. It hides the caller's panel unless
    /// that panel is the main canvas, and stores it in m_lastCavas on the CardControl.
    /// </summary>
    public void ShowCardManagerUI(UnityEngine.GameObject parentNode = null)
    {
        m_UICardManager.SetActive(true);

        // 查看卡牌人数收缩
        if (DeckTipScale.activeInHierarchy)
        {
            DeckTipScale.SetActive(false);
        }
        if (parentNode != null && parentNode.gameObject != GameMain.Instance.GameMainCanvasObj)
        {
            parentNode.gameObject.SetActive(false);
        }
        CardControl cc = m_UICardManager.GetComponent<CardControl>();

        cc.m_lastCavas = parentNode;
        cc.Show();
        ShowMainUIAnima(false);
    }
    /// <summary>
    /// 显示选中卡牌详情
    /// </summary>
    /// <param name="Card">卡牌编号没有升级</param>
    public void ShowCardDetail(int Card, UnityEngine.Vector3 cardPos)
    {
        if (null == m_UICardDetail)
        {
            m_UICardDetail = UITool.生成对象(CustomResources.GetPrefabByName("UI/UIShowCardDetailForm"), canvasBonus.transform);
        }
        m_UICardDetail.GetComponent<ShowCardDetail>().ShowCardInfo(Card, cardPos);
        m_UICardDetail.SetActive(true);
    }
    #endregion

    #region PVP
    /// <summary>
    /// 初始化pvp界面
    /// </summary>
    private void LoadPVPWorldForm()
    {
        if (m_PVPWorldForm == null)
        {
            GameObject prefab = CustomResources.GetPrefabByName("UI/PVP/UIPVPWorldForm");
            GameObject obj = Instantiate(prefab);
            obj.transform.parent = GameMainCanvasObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            RectTransform rect = obj.GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.sizeDelta = Vector2.zero;
                rect.localPosition = Vector3.zero;
            }

            m_PVPWorldForm = obj.GetComponent<UIPVPWorldForm>();
        }
    }
    /// <summary>
    /// 打开pvp地图
    /// </summary>
    /// <param name="isShow">bool 类型</param>
    public void ShowPVPWorldForm(bool isShow)
    {
        if (m_PVPWorldForm == null)
        {
            LoadPVPWorldForm();
        }
        m_PVPWorldForm.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// 初始化周活动界面
    /// </summary>
    private void LoadPVPWeekForm()
    {
        if (m_PVPWeek == null)
        {
            GameObject obj = UITool.生成对象(CustomResources.GetPrefabByName("UI/PVP/UIPVPWeekForm"), GameMainCanvasObj.transform);
            m_PVPWeek = obj.GetComponent<weekTour>();
            RectTransform rect = obj.GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.sizeDelta = Vector2.zero;
                rect.localPosition = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// 打开周活动界面
    /// </summary>
    /// <param name="isShow">bool类型</param>
    public void ShowPVPWeekForm(bool isShow)
    {
        if (m_PVPWeek == null)
        {
            LoadPVPWeekForm();
        }
        m_PVPWeek.gameObject.SetActive(isShow);
        if (isShow)
        {
            m_PVPWeek.Open();
        }
    }

    /// <summary>
    /// Creates the result form once and passes value straight to PlayEffect.
    /// </summary>
    public void ShowPVPResult(int value)
    {
        if (m_PVPResultForm == null)
        {
            GameObject obj = UITool.生成对象(CustomResources.GetPrefabByName("UI/PVP/UIPvpResultForm"), GameMainCanvasObj.transform);
            m_PVPResultForm = obj.GetComponent<PvpResult>();
        }
        m_PVPResultForm.gameObject.SetActive(true);

        m_PVPResultForm.PlayEffect(value);
    }

    /// <summary>
    /// 打开pvp冠军榜
    /// </summary>
    public void ShowPVPChampion()
    {
        if (m_PVPChampionForm == null)
        {
            GameObject obj = UITool.生成对象(CustomResources.GetPrefabByName("UI/PVP/UIPVPChampionRecordForm"), GameMainCanvasObj.transform);
            m_PVPChampionForm = obj.GetComponent<UIPVPChampionRecordForm>();
        }
        m_PVPChampionForm.Refresh();
        m_PVPChampionForm.gameObject.SetActive(true);
    }

    /// <summary>
    /// isPVPWorldShow and isPVPShow report false when their form has never been created.
    /// </summary>
    public bool isPVPWorldShow()
    {
        if (m_PVPWorldForm == null)
        {
            return false;
        }
        return m_PVPWorldForm.gameObject.activeInHierarchy;
    }
    public bool isPVPShow()
    {
        if (m_UIPVPForm == null)
        {
            return false;
        }
        return m_UIPVPForm.gameObject.activeInHierarchy;
    }
    #endregion
    /// <summary>
    /// 增加返回前一个界面请求
    /// </summary>
    /// <param name="callback"></param>
    public void AddOverBattleOver(BattleOverCallback callback)
    {
        battleOverCallback = callback;
    }

    /// <summary>
    /// 初始化牌库管理界面
    /// </summary>
    private void LoadCardManagerUI()
    {
        if (m_UICardManager == null)
        {
            GameObject obj = CustomResources.GetPrefabByName("UI/CardManager/UICardManagerForm");
            m_UICardManager = UITool.生成Rect对象(obj, GameMainCanvasObj.transform);
        }
    }

    /// <summary>
    /// 设置情报碎片结果
    /// </summary>
    /// <param name="pieceID">碎片ID</param>
    /// <param name="message">碎片给出信息</param>
    public void ShowMessagePieceResult(int pieceID, string message = "")
    {
        if (null == m_MessagePieceResult)
        {
            GameObject messagePiecePrefab = CustomResources.GetPrefabByName("UI/MessagePieceResult");
            m_MessagePieceResult = Instantiate(messagePiecePrefab);
            m_MessagePieceResult.transform.SetParent(GameMainCanvasObj.transform);
            m_MessagePieceResult.transform.localPosition = Vector3.zero;
            m_MessagePieceResult.transform.localScale = Vector3.one;
        }
        m_MessagePieceResult.SetActive(true);
        m_MessagePieceResult.GetComponent<MessagePieceResult>().ShowMessage(pieceID, message);
    }

    /// <summary>
    /// 显示/隐藏 主界面动画物体
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowMainUIAnima(bool isShow)
    {
        if (m_mainUIAnima != null)
        {
            m_mainUIAnima.SetActive(isShow);
        }
    }
    // 显示荣誉面板
    public void ShowRongYu(bool isShow)
    {
        if (isShow == true)
        {
            ReqPlayerHonorMessage message = new ReqPlayerHonorMessage();
            Networker.Instance.SendMessage(message, message.GetId());
        }
        m_rongyuPanel.SetActive(isShow);
        if (isShow)
        {
            UITool.RegisterCurrentForm(new Callback(() =>
            {
                m_rongyuPanel.SetActive(false);
            }));
        }
        ShowMainUIAnima(!isShow); // 显示/隐藏主界面动画
    }

    /// <summary>
    /// Its back handler hides the panel and restores the main animation.
    /// </summary>
    public void ShowSetUI(bool isShow)
    {
        m_setPanel.SetActive(isShow);
        ShowMainUIAnima(!isShow);
        if (isShow)
        {
            UITool.RegisterCurrentForm(new Callback(() =>
            {
                m_setPanel.SetActive(false);
                ShowMainUIAnima(true);
            }));
        }
    }

    public void ShowBoonTip(bool isShow = true)
    {
        BoonTipScale.SetActive(isShow);
    }

    /// <summary>
    /// Reads UIBoonForm.Instance after instantiating the form and uses it for the Show call.
    /// </summary>
    public void OpenUIBoonForm()
    {
        if (_UIBoonForm == null)
        {
            UITool.生成对象(CustomResources.GetPrefabByName("UI/UIBoonForm"), this.GameMainCanvasObj.transform);
            _UIBoonForm = UIBoonForm.Instance;
        }
        UIBoonForm.Instance.Show();
        ShowBoonTip(false);
        ShowMainUIAnima(false);
    }

    /// <summary>
    /// Hides the dot first, then shows it if any one condition holds: buff 4's Limit is after the
    /// server time and gift 1 still has draws (for example DrawNum 2 of TotalNum 3), the weekly
    /// sign-in is pending, or the player has a reward to claim.
    /// </summary>
    public void 检测福利红点()
    {
        bool b = false;

        //每回到主界面都隐藏特权的红点，这样刷新的时候可以检测红点是否显示
        this.ShowBoonTip(false);
        if (GameCenter.buffSystem.BuffMap.ContainsKey(4) && GameCenter.buffSystem.BuffMap[4].Limit > GameCenter.heartSystem.ServerTime && GameCenter.giftSystem.MapGifts.ContainsKey(1)
            && GameCenter.giftSystem.MapGifts[1].DrawNum < GameCenter.giftSystem.MapGifts[1].TotalNum)
        {
            b = true;
        }
        bool isSignWeek = IsShowWeekSign();

        if (isSignWeek)
        {
            b = isSignWeek;
        }

        if (Player.是否有奖励领取())
        {
            b = true;
        }

        if (b)
        {
            this.ShowBoonTip();
        }
    }


    /// <summary>
    /// Returns false when SignDeal is 1 or the current round has no table row. It counts days as
    /// the entries in the Reward JSON array. For example, with 7 entries, SignTimes 7 and no row
    /// for the next round it returns false; with SignTimes 5 it returns true.
    /// </summary>
    bool IsShowWeekSign()
    {
        if (GameCenter.signSystem.SignDeal == 1)
        {
            return false;
        }
        T_signinBean t_signinBean = SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds);
        if (t_signinBean == null)
        {
            return false;
        }
        JSONNode jSONNode = JSONNode.Parse(t_signinBean.Reward);
        JSONArray array = jSONNode.AsArray;
        if (GameCenter.signSystem.SignTimes == array.Count && SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds + 1) == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// isFocus starts true, so a pause change alone can be decided before the first focus callback
    /// arrives.
    /// </summary>
    private bool isPause;
    private bool statuChange;
    private bool isFocus = true;


    /// <summary>
    /// Arms statuChange only when the pause state actually changes, so repeated identical pause
    /// callbacks send nothing.
    /// </summary>
    private void OnApplicationPause(bool b)
    {
        if (isPause != b)
        {
            statuChange = true;
        }
        isPause = b;

        this.检测玩家状态();
    }



    /// <summary>
    /// Focus changes never arm statuChange; they only complete a transition a pause change started.
    /// </summary>
    private void OnApplicationFocus(bool b)
    {
        isFocus = b;
        this.检测玩家状态();
    }

    /// <summary>
    /// Sends start-online when focused and unpaused, or stop-online when unfocused and paused.
    /// Mixed states leave statuChange armed. For example, pause true while still focused sends
    /// nothing until focus false arrives, which then sends stop.
    /// </summary>
    private void 检测玩家状态()
    {
        if (statuChange)
        {
            if (isFocus && !isPause)
            {
                statuChange = false;
                ReqStartOnlineMessage reqStartOnlineMessage = new ReqStartOnlineMessage();
                Networker.Instance.SendMessage(reqStartOnlineMessage, reqStartOnlineMessage.GetId());
                Debug.Log("C2S_玩家登陆进入游戏");
            }
            else if (!isFocus && isPause)
            {
                statuChange = false;
                ReqStopOnlineMessage reqStopOnlineMessage = new ReqStopOnlineMessage();
                Networker.Instance.SendMessage(reqStopOnlineMessage, reqStopOnlineMessage.GetId());
                Debug.Log("C2S_玩家关闭游戏");
            }
        }
    }

    /// <summary>
    /// Sends stop-online on quit and then calls ReflushSendQueue on Networker.
    /// </summary>
    void OnApplicationQuit()
    {
        ReqStopOnlineMessage reqStopOnlineMessage = new ReqStopOnlineMessage();
        Networker.Instance.SendMessage(reqStopOnlineMessage, reqStopOnlineMessage.GetId());
        Networker.Instance.ReflushSendQueue();
    }

    public void OepnQQGroup()
    {
        StatisticsSelriFen.QQGroup();
    }
}
