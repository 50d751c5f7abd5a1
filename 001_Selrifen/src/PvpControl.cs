/*
 * Drives the PVP hub screen as one MonoBehaviour. Awake registers handlers for the refresh,
 * training-info refresh and training level-up events, and OnEnable asks the PVP system to enter
 * each fight type and fetch the training win count; those handlers then repaint unlock states,
 * training progress and reward icons. Update runs every frame and rewrites the ranked and weekly
 * countdown labels from times held by GameCenter's PVP systems. Reward table cells are JSON arrays
 * whose entries hold a reward type, an amount and, for card rewards, a card id, and several
 * methods parse them the same way. The chosen deck lives in Player.当前套牌编号 and is saved in
 * PlayerPrefs per account, so matchmaking reuses the last pick.
 */
using RalsaRa;
using ProtoBuf;
using SimpleJSON;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity component for the PVP hub. Its panels are wired in the Inspector, and a static reference
/// lets other code reach the live instance set in Awake.
/// </summary>
public class PvpControl : MonoBehaviour
{
    public GameObject Main;
    public Button LLZDBtn;
    public Button PVPWorldBtn;       //  天梯赛按钮
    public Button PVPWeekBtn;        //  周赛按钮
    //动态按钮
    public SkeletonGraphic LLZDSG;
    public SkeletonGraphic PVPWorldSG;
    public SkeletonGraphic PVPWeekSG;
    public Text LilianLvTxt;
    public Text PVPWorldLvText;
    public Text PVPWeekLvText;

    public GameObject Info;
    public Text NameTxt;
    public Text WinCountTxt;
    public Text LLLvTxt;
    public Text MatchFightMaxTxt;
    public Image TitleImg;
    public Slider LLSld;
    public Text LLProgressTxt;
    public Text LLLvUpAwardTxt;
    public Text LLLvUpUnlockTxt;
    public Image LLLvUpAwardImg;
    public Button BackBtn;

    /// <summary>
    /// Wins earned inside the current training level, derived by CurrentWinCount from the lifetime
    /// win total. It keeps its previous value when the total is beyond every level's threshold.
    /// </summary>
    private int curWinCount;
    /// <summary>
    /// These three unlock flags are set by the update*Level methods. OnClick reads them to decide
    /// between opening a league and showing its unlock hint, and Update reads isUnlockWorld before
    /// drawing ranked countdowns.
    /// </summary>
    private bool isUnlockWorld = false;
    private bool isUnlockWeek = false;
    private bool isUnlockLLZD = false;
    private bool isLvUp = false;
    /// <summary>
    /// Becomes true once the weekly label has been written with either a countdown or the full
    /// schedule. This stops the schedule text from being rebuilt every frame. updatePVPWeekLevel
    /// clears it whenever the week league is unlocked.
    /// </summary>
    private bool isShowNotWeekTime = false;

    public GameObject GoPvp;
    public Text TextPvp;
    public Text TextPlayerName;                                             //玩家名字1
    public Text TextPlayerName1;                                            //玩家名字2
    public Text 娱乐赛获胜;                                                  //娱乐赛获胜
    public Text 累计获胜;                                                    //详情里的获胜
    public Text 历史最佳;                                                    //详情里的历史最佳
    public Text TextPlayerRankStar;
    public Text TextPlayerRank;                                             //玩家段位
    public Image 段位图标;                                                   //段位图标
    public Text 娱乐赛_比赛倒计时;
    public Text 娱乐赛_倒计时标题;
    public Text 积分赛_比赛倒计时;
    public Text 积分赛_倒计时标题;

    public Button matching;                                             //匹配按钮（匹配对手）
    public Image matchingImage;                                         //匹配按钮图片
    public Material disColor;                                           //置灰材质
    //准备匹配界面
    public GameObject GoMatch;                                          //匹配对手窗口
    public Text TextPvp2;                                               //匹配界面倒计时标题
    public Text TextRankScore;                                          //积分赛  上限
    public Image ImageRankScoreProgress;                                //积分赛  图片进度条
    public PvpResult PvpResult;                                         //匹配结果界面

    /// <summary>
    /// Target time for the matchmaking countdown in UpdateMatchTime. The remaining seconds are
    /// measured against DateTime.Now.
    /// </summary>
    DateTime _dtMatchTime;
    public GameObject PrefabRaceRank;
    public VerticalLayoutGroup GroupDeckContent;                        //内容容器
    public GameObject PrefabPvpDeck;                                    //套牌

    private bool 是否得到奖励消息;
    [HideInInspector]
    public bool 是否退出了战斗;

    /// <summary>
    /// Time of the last accepted match request. 开始匹配_OnClick rejects presses that come less than
    /// two seconds after it.
    /// </summary>
    DateTime dtLastMatchTime;
    public static int 上次结束的战斗类型 = 0;
    public Sprite BtnUp;
    public Sprite BtnDown;
    public GameObject 进阶奖励BG;
    public GameObject GoInfo;
    public GameObject GoHelp;
    public Text TextInfo;                                                   //规则界面

    /// <summary>
    /// League picked through selectPVPType. Its enum name doubles as the language key for the
    /// selected-league title.
    /// </summary>
    private 匹配类型枚举 当前窗口;
    public Text[] 种族使用次数;

    //时间控制
    private DateTime _openTime;
    private DateTime _closeTime;
    private TimeSpan _countdown;
    //最近的一次开启时间
    double pointRaceTime = 0;
    double pleasureRaceTime = 0;
    /// <summary>
    /// Stays null until the ranked open-time reply arrives. While it is null, selectPVPType lets
    /// the ranked league be chosen without a time check.
    /// </summary>
    消息_PVP开放时间 积分赛开放时间 = null;
    消息_PVP开放时间 娱乐赛开放时间 = null;
    private int _匹配倒计时;
    /// <summary>
    /// Static flag that 关闭页面 clears when the PVP view is closed.
    /// </summary>
    public static bool 在PVP中;

    //显示奖励图标
    public Image m_awardIcon1;
    public Text m_awardName1;
    public Image m_awardIcon2;
    public Text m_awardName2;

    public TweenPosition posAnima;
    public Button cancelMatching;
    public Button NewbieFrameBtn;
    public Button RankFrameBtn;

    public GameObject m_starPanel1;
    public GameObject m_starPanel2;
    public Button m_showAwardBtn;
    public GameObject m_getAwardItem1;
    public GameObject m_getAwardItem2;
    public GameObject m_awardPanel;
    public Button m_getAwardBtn;
    public Text m_selectPVPName;

    //展示窗口
    public GameObject lvUpWindow;
    public Text lvUpWindowText;
    public Image lvUpWindowImage;
    public Text lvUpWindowImageCount;

    public GameObject 卡牌介绍窗口;
    public RectTransform cardCon;
    public Text cardWindowText;

    public Image playerPVPHead;

    private int winCount;

    public GameObject rewardBG;
    public Image rewardImage;
    public Text rewardText;
    public GameObject rewardBG1;
    public Image rewardImage1;
    public Text rewardText1;

    GameObject card;
    GameObject card2;

    public RectTransform one;
    public RectTransform two;
    public RectTransform three;

    GameObject lvUpcard1;
    GameObject lvUpcard2;

    /// <summary>
    /// Claim cycle and current cycle compared by canGetAward. A ranked reward can be claimed only
    /// when they differ.
    /// </summary>
    private int 领取周期, 当前周期;

    public GameObject goBonus;
    public Image bonusImage;
    public Text bonusText;

    public GameObject funLvUpBonus;
    public Image funLvUpBonusImage;
    public Text funLvUpBonusText;

    public GameObject goBonusDouble;
    public Image bonusDoubleImage;
    public Text bonusDoubleText;
    public Image bonusDoubleImage1;
    public Text bonusDoubleText1;

    //记录等级
    int LLLDLv = 1;
    [HideInInspector]
    public bool isWin = true;
    private bool isLoadGuide = true;
    private PVP_Match_State pvp_state = PVP_Match_State.匹配中;
    /// <summary>
    /// Pool of deck widgets built by RefreshDeckCard. It grows to match the player's deck count and
    /// never shrinks; extra widgets are hidden instead.
    /// </summary>
    private List<BattleDeck> DeckList = new List<BattleDeck>();
    private Vector2 vec = new Vector2(0.95f, 0.95f);

    /// <summary>
    /// Returns the instance assigned in Awake.
    /// </summary>
    public static PvpControl Instance
    {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Registers three event handlers that OnDestroy removes with the same delegates. The add and
    /// remove lists must stay in step, or a destroyed hub would still receive events.
    /// </summary>
    void Awake()
    {
        _instance = this;
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIPVPRefresh, Refresh);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIPVPYuLeRefresh, RefrushInfo);
        Singleton<EventManager>.Instance.RegisterEventHandle<int, List<Reward>>(UIEventDefine.UIPVPYuLeUp, 消息处理_历练奖励领取结果);
    }

    /// <summary>
    /// Button listeners are attached once here. When the tutorial is running, the screen positions
    /// of the training and match buttons are sent to the guide so it can point at them; they are
    /// computed from world positions through the main canvas camera.
    /// </summary>
    void Start()
    {
        matching.onClick.AddListener(开始匹配_OnClick);
        cancelMatching.onClick.AddListener(放弃PVP_OnClick);
        BackBtn.onClick.AddListener(OnBackClicked);
        m_getAwardBtn.onClick.AddListener(getRankAward);
        NameTxt.text = Player.名称;

        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            //产生引导点坐标
            UIGuideManagerForm.Instance.AddPosPoint(PointType.PvpLLS, UITool.CalcPos(LLZDBtn.transform.position, GameMain.Instance.GameMainCanvas.worldCamera));
            UIGuideManagerForm.Instance.AddPosPoint(PointType.PvpMatch, UITool.CalcPos(matching.transform.position, GameMain.Instance.GameMainCanvas.worldCamera));
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击PVP, 0);
        }
    }

    /// <summary>
    /// Runs each time the hub is shown. It asks the PVP system to enter the entertainment, ranked
    /// and weekly leagues, requests the training win count, and makes the device back action call
    /// OnBackClicked.
    /// </summary>
    void OnEnable()
    {
        GameCenter.pvpSystem.EnterPVP(FightType.PVP娱乐赛);
        GameCenter.pvpSystem.EnterPVP(FightType.PVP积分赛);
        GameCenter.pvpSystem.EnterPVP(FightType.PVP周赛);
        GameCenter.pvpSystem.RequestYuLeWinTimes();
        Launcher.SetBackAction(OnBackClicked);
    }

    /// <summary>
    /// Handler for the PVP refresh event. It recomputes all three unlock states and then the
    /// player's head icon.
    /// </summary>
    public void Refresh()
    {
        updatePVPWorldLevel();
        updatePVPWeekLevel();
        updatePVPLLLevel();
        updatePVPPlayerHead(Player.PlayerData.Head);
    }

    /// <summary>
    /// Locked state: the Spine animation is emptied, the shader's "_active" float is set to 0, and
    /// the requirement text is shown. The format gets the required value, the player's cleared
    /// regular-stage count, and the required value again. Unlocked state: the idle loop plays and
    /// the text is hidden.
    /// </summary>
    private void updatePVPLLLevel()
    {
        T_functionBean cb = SrcFactory.t_functionContainer.GetBean(34);
        if (!Player.判断是否满足解锁条件(34))
        {
            LLZDSG.AnimationState.SetEmptyAnimation(0, 0);
            LLZDSG.material.SetFloat("_active", 0);
            LilianLvTxt.text = "<color=#fd979dff>" + string.Format(LanguageTool.GetTextByKey("历练之路解锁条件"), cb.Value, Player.GetPVEPassCount(PVEType.常规关卡, true), cb.Value) + "</color>";
            isUnlockLLZD = false;
        }
        else
        {
            LLZDSG.AnimationState.SetAnimation(0, "idle", true);
            LLZDSG.material.SetFloat("_active", 1);
            LilianLvTxt.enabled = false;
            isUnlockLLZD = true;
        }
    }

    /// <summary>
    /// 刷新世界赛
    /// </summary>
    public void updatePVPWorldLevel()
    {
        // The same function-table id feeds both the requirement lookup and the unlock check, so
        // the hint always shows the value being tested.
        T_functionBean cb = SrcFactory.t_functionContainer.GetBean(8);
        if (!Player.判断是否满足解锁条件(8))
        {
            PVPWorldSG.AnimationState.SetEmptyAnimation(0, 0);
            PVPWorldSG.material.SetFloat("_active", 0);
            // While the league is locked, this text stays as written, because Update only rewrites
            // this label when isUnlockWorld is true.
            积分赛_倒计时标题.text = "<color=#fd979dff>" + LanguageTool.GetTextByKey("世界联赛解锁条件", cb.Value) + "</color>";
            isUnlockWorld = false;
        }
        else
        {
            PVPWorldSG.AnimationState.SetAnimation(0, "animation", true);
            PVPWorldSG.material.SetFloat("_active", 1);
            isUnlockWorld = true;
        }
    }

    /// <summary>
    /// 刷新周赛
    /// </summary>
    void updatePVPWeekLevel()
    {
        // The weekly requirement value is turned into a rank name through Player.获取段位名称 before it
        // is shown.
        T_functionBean cb = SrcFactory.t_functionContainer.GetBean(25);
        if (!Player.判断是否满足解锁条件(25))
        {
            PVPWeekSG.AnimationState.SetEmptyAnimation(0, 0);
            PVPWeekSG.material.SetFloat("_active", 0);
            PVPWeekLvText.text = UITool.添加颜色("fd979dff", LanguageTool.GetTextByKey("冠军周赛解锁条件", Player.获取段位名称(cb.Value)));
            isUnlockWeek = false;
        }
        else
        {
            PVPWeekSG.AnimationState.SetAnimation(0, "idle", true);
            PVPWeekSG.material.SetFloat("_active", 1);
            isUnlockWeek = true;
            // Clearing this lets ShowWeekOpenTime write the schedule again after an unlock
            // refresh.
            isShowNotWeekTime = false;
        }
    }

    /// <summary>
    /// Called from Update every frame and does nothing until the week league is unlocked. OpenTime
    /// is read as whole seconds. While the league is open it counts down to the end; while it is
    /// closed it counts down to the next round when that is within 24 hours, and otherwise it shows
    /// the weekly schedule once.
    /// </summary>
    public void ShowWeekOpenTime()
    {
        if (isUnlockWeek)
        {
            if (GameCenter.weekPVPSystem.IsOpen)
            {       //周赛开启中,显示结束倒计时
                isShowNotWeekTime = true;
                TimeSpan ts4 = new TimeSpan(0, 0, (int)GameCenter.weekPVPSystem.OpenTime);
                // From one hour upward the label shows hh:mm:ss; under an hour it shows mm:ss. For
                // example, 3725 seconds gives 01:02:05, and 1500 seconds gives 25:00.
                if (ts4.Hours >= 1)
                {
                    PVPWeekLvText.text = "<color=#9af9a7ff>" + string.Format(LanguageTool.GetTextByKey("本轮倒计时") + " {0:D2}:{1:D2}:{2:D2}", ts4.Hours, ts4.Minutes, ts4.Seconds) + "</color>";
                }
                else
                {
                    PVPWeekLvText.text = "<color=#9af9a7ff>" + string.Format(LanguageTool.GetTextByKey("本轮倒计时") + " {0:D2}:{1:D2}", (int)ts4.TotalMinutes, ts4.Seconds) + "</color>";
                }
            }
            else
            {      //周赛未开启，显示开启倒计时
                TimeSpan ts3 = new TimeSpan(0, 0, (int)GameCenter.weekPVPSystem.OpenTime);
                // A wait over 24 hours, or a negative value, falls back to the static schedule.
                // The flag check keeps that text from being rebuilt each frame.
                if (ts3.TotalHours > 24 || ts3.TotalHours < 0)
                {
                    if (!isShowNotWeekTime)
                    {
                        刷新开放时间提示();
                    }
                }
                else
                {
                    PVPWeekLvText.text = "<color=#fd979dff>" + string.Format(LanguageTool.GetTextByKey("下轮倒计时") + " {0:D2}:{1:D2}:{2:D2}", ts3.Hours, ts3.Minutes, ts3.Seconds) + "</color>";
                    isShowNotWeekTime = true;
                }

            }
        }

    }

    public void updatePVPPlayerHead(int id)
    {
        T_headBean hb = SrcFactory.t_headContainer.GetBean(id);
        if (hb != null)
        {
            playerPVPHead.sprite = CustomResources.GetSpriteByName("UI/Head/" + hb.CardId);
            playerPVPHead.SetNativeSize();
            playerPVPHead.transform.localScale = Vector3.one * 0.7f;
        }
    }

    /// <summary>
    /// Builds the weekly schedule text from client config. UTC hours are grouped by weekday,
    /// sorted, converted to local hours, and runs of consecutive hours are merged into ranges, with
    /// each hour standing for a slot that ends one hour later.
    /// </summary>
    private void 刷新开放时间提示()
    {
        isShowNotWeekTime = true;
        Dictionary<DayOfWeek, List<int>> dicWeakData = new Dictionary<DayOfWeek, List<int>>();
        foreach (var item in GameDatas.clientGameData.周赛开放时间设定.开放时间)
        {
            if (!dicWeakData.ContainsKey(item.开放日))
            {
                dicWeakData.Add(item.开放日, new List<int>());
            }
            // A weekday that appears in several config entries collects all of its hours into one
            // list.
            dicWeakData[item.开放日].Add(item.开放UTC小时);
        }
        PVPWeekLvText.text = Environment.NewLine + "<color=#fd979dff>" + LanguageTool.GetTextByKey("周赛开放时间为") + Environment.NewLine;
        foreach (var item in dicWeakData)
        {
            // Hours are sorted in UTC before conversion, so adjacent UTC hours stay adjacent after
            // the shift to local time.
            item.Value.Sort();
            PVPWeekLvText.text += LanguageTool.GetTextByKey(item.Key.ToString()) + ":";
            List<int> tempList = new List<int>();
            for (int i = 0; i < item.Value.Count; i++)
            {
                int NowTime = UITool.获取UTC转本地时间点(item.Value[i]);
                if (tempList.Count == 0)
                {
                    PVPWeekLvText.text += NowTime + ":00~";
                }
                else
                {
                    // Extends the current range while the next hour follows on. With local hours
                    // 12, 13, 14 and 18, the range breaks at 18 because 15 is not 18, giving
                    // "12:00~15:00 ,18:00~19:00".
                    int lastTime = tempList[tempList.Count - 1] + 1;
                    if (lastTime != NowTime)
                    {
                        tempList.Clear();
                        PVPWeekLvText.text += lastTime + ":00 ,";
                        PVPWeekLvText.text += NowTime + ":00~";
                    }
                }
                tempList.Add(NowTime);
            }
            // Closes the last open range one hour after its final hour.
            int lastItemTime = tempList[tempList.Count - 1] + 1;
            PVPWeekLvText.text += lastItemTime + ":00</color>";
        }
    }

    /// <summary>
    /// Every frame, when the ranked league is unlocked, the countdown title shows either the time
    /// until it opens or the time until it closes. Both use RankOpenTime passed through
    /// UITool.dateTime. The weekly label is then refreshed.
    /// </summary>
    void Update()
    {
        if (isUnlockWorld)
        {
            if (!GameCenter.pvpSystem.isOpenRank)
            {       //天梯赛未开启，显示开启倒计时
                积分赛_倒计时标题.text = "<color=#fd979dff>" + LanguageTool.GetTextByKey("积分赛开启倒计时") + " " + UITool.dateTime((int)GameCenter.pvpSystem.RankOpenTime) + "</color>";
            }
            else
            {       //天梯赛开启中,显示结束倒计时
                积分赛_倒计时标题.text = "<color=#9af9a7ff>" + LanguageTool.GetTextByKey("活动结束倒计时") + " " + UITool.dateTime((int)GameCenter.pvpSystem.RankOpenTime) + "</color>";
            }
        }
        ShowWeekOpenTime();
    }

    /// <summary>
    /// Switches from the league list to the training detail panel, fills that panel, and advances
    /// the tutorial step when a guide manager exists.
    /// </summary>
    void OnLLZDClicked()
    {
        Main.SetActive(false);
        Info.SetActive(true);
        RefrushInfo();
        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击历练赛, 0);
        }
    }

    /// <summary>
    /// Two-level back. If the training panel is up, it returns to the league list. Otherwise it
    /// clears the back action, leaves the hub, replays the main UI animation, and shows the sign-in
    /// reward when the player's sign-in day count is zero.
    /// </summary>
    public void OnBackClicked()
    {
        if (Info.activeInHierarchy)
        {
            Info.SetActive(false);
            Main.SetActive(true);
        }
        else
        {
            Launcher.SetBackAction(null);
            GameCenter.gameMainSystem.IsInPveMap = false;
            gameObject.SetActive(false);
            GameMain.Instance.ShowMainUIAnima(true);
            if (Player.玩家数据.签到天数 == 0)
            {
                GameMain.Instance.ShowSignAward();
            }
        }
    }

    /// <summary>
    /// Fills the training panel. The deck list is refreshed first, and CurrentWinCount must run
    /// before the progress text and slider, which read curWinCount.
    /// </summary>
    void RefrushInfo()
    {
        RefreshDeckCard();
        CurrentWinCount();

        T_funMatchBean cb = SrcFactory.t_funMatchContainer.GetBean(Player.PlayerData.YuLeLevel);
        WinCountTxt.text = Player.PlayerData.YuLeWinTime.ToString();
        LLLvTxt.text = string.Format("Lv{0} - {1}", Player.PlayerData.YuLeLevel, LanguageTool.GetTextByKey(cb.Name));

        // At level 30 the progress shows 10000/10000, the advance-reward block is hidden, and the
        // method returns. Title image, slider and reward icons keep whatever they showed before.
        if (Player.PlayerData.YuLeLevel == 30)
        {
            LLProgressTxt.text = string.Format("{0}/{1}", 10000, 10000);
            进阶奖励BG.SetActive(false);
            return;
        }

        // When the bean's Fighting value is above 1000, the opponent power-cap line is left blank.
        MatchFightMaxTxt.text = cb.Fighting > 1000 ? string.Empty : string.Format(LanguageTool.GetTextByKey("匹配对手战力上限"), cb.Fighting);
        TitleImg.sprite = CustomResources.GetSpriteByName(cb.Picture.ToString());
        TitleImg.SetNativeSize();
        LLProgressTxt.text = string.Format("{0}/{1}", curWinCount, cb.Upgrade);
        // The slider is the fraction of this level's win requirement already met. For example, 7
        // wins toward an Upgrade of 10 gives 0.7.
        LLSld.value = (float)curWinCount / cb.Upgrade;
        JSONNode node = JSON.Parse(cb.Reward);
        JSONArray arr = node.AsArray;
        // The first reward entry gives the type that picks the icon, and its second field gives
        // the amount shown.
        int rType = arr[0][0].AsInt;
        LLLvUpAwardImg.sprite = UITool.获得奖励图标((奖励类型)rType);
        LLLvUpAwardImg.SetNativeSize();
        LLLvUpAwardTxt.text = "x " + arr[0][1];

        // Only function ids 10, 8 and 24 have an unlock message. Any other next unlock leaves the
        // previous text in place, and no next unlock clears it.
        T_functionBean ub = GetNextUnlockFunc();
        if (ub == null)
            LLLvUpUnlockTxt.text = string.Empty;
        else if (ub.Id == 10)
            LLLvUpUnlockTxt.text = LanguageTool.GetTextByKey("解锁远征星海");
        else if (ub.Id == 8)
            LLLvUpUnlockTxt.text = LanguageTool.GetTextByKey("解锁世界联赛");
        else if (ub.Id == 24)
            LLLvUpUnlockTxt.text = LanguageTool.GetTextByKey("解锁金库争夺");

        GetLvUpReward(Player.PlayerData.YuLeLevel, rewardImage, rewardText, rewardImage1, rewardText1);
    }

    /// <summary>
    /// Walks the training levels in table order, adding up each level's win requirement, and stops
    /// at the first level whose running total exceeds the player's lifetime wins. With requirements
    /// 5 and 10 and 12 total wins, the sum reaches 15 at the second level, so curWinCount is 12 - 5
    /// = 7.
    /// </summary>
    void CurrentWinCount()
    {
        int amount = 0;
        List<T_funMatchBean> beanList = SrcFactory.t_funMatchContainer.GetList;
        for (int i = 0; i < beanList.Count; i++)
        {
            amount += beanList[i].Upgrade;
            if (amount > Player.PlayerData.YuLeWinTime)
            {
                curWinCount = Player.PlayerData.YuLeWinTime - (amount - beanList[i].Upgrade);
                break;
            }
        }
    }

    /// <summary>
    /// Shows the reward of the given training level in one or two slots, chosen by the number of
    /// reward entries. Type 0 or 1 is drawn as a currency icon and type 2 as a card icon. With two
    /// entries, the first must be type 0 and the second type 1 or 2. Other layouts still switch the
    /// backgrounds but leave the icons unchanged.
    /// </summary>
    public void GetLvUpReward(int lv, Image sp, Text lable, Image sp2, Text lable2)
    {
        T_funMatchBean cb = SrcFactory.t_funMatchContainer.GetBean(lv);
        JSONNode node = JSON.Parse(cb.Reward);
        JSONArray arr = node.AsArray;
        //奖励物品
        if (arr.Count == 1)
        {
            rewardBG.SetActive(true);
            rewardBG1.SetActive(false);
            if (arr[0][0].AsInt == 0 || arr[0][0].AsInt == 1)
            {
                GetReward(arr, sp, lable);
            }
            else if (arr[0][0].AsInt == 2)
            {
                GetRewardCard(arr, sp, lable);
            }
        }
        else if (arr.Count == 2)
        {
            rewardBG.SetActive(true);
            rewardBG1.SetActive(true);
            if (arr[0][0].AsInt == 0 && arr[1][0].AsInt == 1)
            {
                GetReward(arr, sp, lable, sp2, lable2);
            }
            else if (arr[0][0].AsInt == 0 && arr[1][0].AsInt == 2)
            {
                GetRewardCard(arr, sp, lable, sp2, lable2);
            }
        }
    }

    /// <summary>
    /// Two currency rewards. Any Button on the second icon is disabled, so it opens no card
    /// preview.
    /// </summary>
    public void GetReward(JSONArray jsonArr, Image sp, Text lable, Image sp2, Text lable2)
    {
        sp.sprite = UITool.获得奖励图标((奖励类型)jsonArr[0][0].AsInt);
        sp.SetNativeSize();
        lable.text = "x " + jsonArr[0][1];

        sp2.sprite = UITool.获得奖励图标((奖励类型)jsonArr[1][0].AsInt);
        sp2.SetNativeSize();
        lable2.text = "x " + jsonArr[1][1];
        if (sp2.GetComponent<Button>() != null)
        {
            sp2.GetComponent<Button>().enabled = false;
        }
    }


    public void GetReward(JSONArray jsonArr, Image sp, Text lable)
    {
        sp.sprite = UITool.获得奖励图标((奖励类型)jsonArr[0][0].AsInt);
        sp.SetNativeSize();
        lable.text = "x " + jsonArr[0][1];
    }

    /// <summary>
    /// Currency in the first slot and a card in the second. The card's rarity, looked up from the
    /// card id in the second entry's third field, chooses the generic rarity icon. The icon's
    /// Button is enabled and wired to ShowCard.
    /// </summary>
    public void GetRewardCard(JSONArray jsonArr, Image sp, Text lable, Image sp2, Text lable2)
    {
        sp.sprite = UITool.获得奖励图标((奖励类型)jsonArr[0][0].AsInt);
        sp.SetNativeSize();
        lable.text = "x " + jsonArr[0][1];
        dCard card = DBtools.GetCardMod(jsonArr[1][2].AsInt);
        CardInfo dID = UITool.GetCardInfo(card);

        switch (dID.GetCardRarity())
        {
            case 卡牌稀有度.普通:
                sp2.sprite = UITool.获得奖励图标(奖励类型.卡牌);
                break;
            case 卡牌稀有度.稀有:
                sp2.sprite = UITool.获得奖励图标(奖励类型.随机稀有卡牌);
                break;
            case 卡牌稀有度.史诗:
                sp2.sprite = UITool.获得奖励图标(奖励类型.随机史诗卡牌);
                break;
            case 卡牌稀有度.传说:
                sp2.sprite = UITool.获得奖励图标(奖励类型.随机传说卡牌);
                break;
            default:
                break;
        }
        sp2.SetNativeSize();
        lable2.text = "x " + jsonArr[1][1];
        if (sp2.GetComponent<Button>() != null)
        {
            sp2.GetComponent<Button>().enabled = true;
            sp2.GetComponent<Button>().onClick.RemoveListener(ShowCard);
            sp2.GetComponent<Button>().onClick.AddListener(ShowCard);
        }
    }

    /// <summary>
    /// A single card reward. The rarity found from the card id chooses the icon, the amount comes
    /// from the first entry, and the icon's Button is wired to ShowCard.
    /// </summary>
    public void GetRewardCard(JSONArray jsonArr, Image sp, Text lable)
    {
        dCard card = DBtools.GetCardMod(jsonArr[0][2].AsInt);
        CardInfo dID = UITool.GetCardInfo(card);

        switch (dID.GetCardRarity())
        {
            case 卡牌稀有度.普通:
                sp.sprite = UITool.获得奖励图标(奖励类型.卡牌);
                break;
            case 卡牌稀有度.稀有:
                sp.sprite = UITool.获得奖励图标(奖励类型.随机稀有卡牌);
                break;
            case 卡牌稀有度.史诗:
                sp.sprite = UITool.获得奖励图标(奖励类型.随机史诗卡牌);
                break;
            case 卡牌稀有度.传说:
                sp.sprite = UITool.获得奖励图标(奖励类型.随机传说卡牌);
                break;
            default:
                break;
        }
        sp.SetNativeSize();
        lable.text = "x " + jsonArr[0][1];
        if (sp.GetComponent<Button>() != null)
        {
            sp.GetComponent<Button>().enabled = true;
            sp.GetComponent<Button>().onClick.RemoveListener(ShowCard);
            sp.GetComponent<Button>().onClick.AddListener(ShowCard);
        }
    }

    /// <summary>
    /// Opens the card preview for the card in the second reward entry of the player's current
    /// training level. The card view is created once under cardCon and reused on later calls.
    /// </summary>
    private void ShowCard()
    {
        T_funMatchBean cb = SrcFactory.t_funMatchContainer.GetBean(Player.PlayerData.YuLeLevel);
        JSONNode node = JSON.Parse(cb.Reward);
        JSONArray arr = node.AsArray;
        卡牌介绍窗口.SetActive(true);
        if (card == null)
        {
            card = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), cardCon.transform);
        }
        card.transform.localPosition = Vector2.zero;
        card.transform.localScale = Vector3.one;
        var commonCard = card.GetComponent<UICardCommonForm>();
        commonCard.Refresh(arr[arr.Count - 1][2].AsInt);
        cardWindowText.text = string.Format(LanguageTool.GetTextByKey("进阶奖励卡牌提示"), commonCard.NameText.text);

    }

    /// <summary>
    /// 进阶给奖励
    /// </summary>
    public void ShowCard(int index)
    {
        T_funMatchBean cb = SrcFactory.t_funMatchContainer.GetBean(Player.PlayerData.YuLeLevel);
        JSONNode node = JSON.Parse(cb.Reward);
        JSONArray arr = node.AsArray;
        卡牌介绍窗口.SetActive(true);
        if (card2 == null)
        {
            card2 = GameObject.Instantiate(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"));
        }
        card2.transform.parent = cardCon;
        card2.transform.localPosition = Vector2.zero;
        card2.transform.localScale = Vector3.one;
        var commonCard = card2.GetComponent<UICardCommonForm>();
        if (index == 1)
        {
            commonCard.Refresh(arr[0][2].AsInt);
            cardWindowText.text = string.Format(LanguageTool.GetTextByKey("进阶奖励卡牌提示"), commonCard.NameText.text);
        }
        if (index == 2)
        {
            commonCard.Refresh(arr[1][2].AsInt);
            cardWindowText.text = string.Format(LanguageTool.GetTextByKey("进阶奖励卡牌提示"), commonCard.NameText.text);
        }
    }

    /// <summary>
    /// Level-up window with one card. Only slot one is shown, and a card view is created under it
    /// once and refreshed on each call for the given card id.
    /// </summary>
    private void LvUpReWardsCard(int type, string levelText)
    {
        lvUpWindow.SetActive(true);
        lvUpWindowText.text = string.Format(LanguageTool.GetTextByKey("进阶奖励提示"), levelText);

        one.gameObject.SetActive(true);
        two.gameObject.SetActive(false);
        three.gameObject.SetActive(false);

        if (lvUpcard1 == null)
        {
            lvUpcard1 = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), one);
        }
        lvUpcard1.transform.localPosition = Vector2.zero;
        lvUpcard1.transform.localScale = Vector3.one;
        var commonCard1 = lvUpcard1.GetComponent<UICardCommonForm>();
        commonCard1.Refresh(type);
    }

    /// <summary>
    /// Restores the saved deck index for this account and falls back to 0 when it is past the
    /// player's deck count. The widget pool is then grown to the deck count and each widget is
    /// bound to its deck.
    /// </summary>
    private void RefreshDeckCard()
    {
        Player.当前套牌编号 = PlayerPrefs.GetInt(ClientSetting.Account + "DeckIndex", 0);
        if (Player.当前套牌编号 >= Player.PlayerData.DeckList.Count)
        {
            Player.当前套牌编号 = 0;
        }
        int deckCount = DeckList.Count;
        if (Player.PlayerData.DeckList.Count > deckCount)             //增加套牌
        {
            // Adds only the missing widgets, each scaled to 0.6. For example, going from 2 widgets
            // to 4 decks adds 2.
            for (int i = 0; i < Player.PlayerData.DeckList.Count - deckCount; i++)
            {
                GameObject go = GameObject.Instantiate(PrefabPvpDeck);
                go.transform.SetParent(GroupDeckContent.transform);
                go.transform.localScale = 0.6f * Vector3.one;
                BattleDeck deck = go.GetComponent<BattleDeck>();
                DeckList.Add(deck);
            }
        }
        for (int i = 0; i < DeckList.Count; i++)
        {
            BattleDeck deck = DeckList[i];
            if (i < Player.PlayerData.DeckList.Count)
            {
                deck.deck = Player.PlayerData.DeckList[i];
                deck.套牌编号 = i;
                // The saved deck is marked selected before its widget is refreshed.
                if (i == Player.当前套牌编号)
                {
                    deck.选择当前卡组();
                }
                deck.Refresh(deck.deck, deck.套牌编号, 选卡类型.实例选择);
            }
            else
            {
                deck.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Button entry point, keyed by league name. An unlocked league opens its form or panel. A
    /// locked one shows its requirement and returns, so the later checks are skipped.
    /// </summary>
    public void OnClick(string 点击赛事类型)
    {
        if (点击赛事类型 == "世界联赛" && isUnlockWorld)
        {
            GameMain.Instance.ShowPVPWorldForm(true);
        }
        else if (点击赛事类型 == "世界联赛" && !isUnlockWorld)
        {
            T_functionBean cb = SrcFactory.t_functionContainer.GetBean(8);
            MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("世界联赛解锁提示"), cb.Value));
            return;
        }
        if (点击赛事类型 == "冠军周赛" && isUnlockWeek)
        {
            GameMain.Instance.ShowPVPWeekForm(true);
        }
        else if (点击赛事类型 == "冠军周赛" && !isUnlockWeek)
        {
            T_functionBean cb = SrcFactory.t_functionContainer.GetBean(25);
            MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("冠军周赛解锁提示"), Player.获取段位名称(cb.Value)));
            return;
        }
        if (点击赛事类型 == "历练之地" && isUnlockLLZD)
        {
            OnLLZDClicked();
        }
        else if (点击赛事类型 == "历练之地" && !isUnlockLLZD)
        {
            T_functionBean cb = SrcFactory.t_functionContainer.GetBean(34);
            MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("历练之路解锁提示"), cb.Value, Player.GetPVEPassCount(PVEType.常规关卡, true), cb.Value));
            return;
        }
    }

    /// <summary>
    /// Returns the first function row of Type 24 whose Value equals the next training level, or
    /// null when none matches.
    /// </summary>
    T_functionBean GetNextUnlockFunc()
    {
        T_functionBean cb = null;
        List<T_functionBean> beanList = SrcFactory.t_functionContainer.GetList;
        for (int i = 0; i < beanList.Count; i++)
        {
            if (beanList[i].Type == 24 && beanList[i].Value == Player.PlayerData.YuLeLevel + 1)
            {
                return beanList[i];
            }
        }
        return cb;
    }

    /// <summary>
    /// Opening the panel fills it with the rewards for the player's previous rank.
    /// </summary>
    void showAwardPanel(bool isShow)
    {
        m_awardPanel.SetActive(isShow);
        if (isShow)
        {
            updateRankAward(Player.玩家数据.上次段位);
        }
    }

    /// <summary>
    /// Closes the panel first and sends the claim request (121203) only while the server reports a
    /// last season's rank to claim (PVPSystem.isCanGetRankAward).
    /// </summary>
    void getRankAward()
    {
        showAwardPanel(false);
        if (GameCenter.pvpSystem.isCanGetRankAward())
        {
            ReqJifenScoreRewardMessage msg = new ReqJifenScoreRewardMessage();
            Selrifen.NetWorker.Networker.Instance.SendMessage(msg, msg.GetId());
        }
    }

    /// <summary>
    /// True only for a previous rank above zero and a claim cycle that is not the current one.
    /// </summary>
    bool canGetAward()
    {
        return 0 < Player.玩家数据.上次段位 && !(领取周期 == 当前周期);
    }

    /// <summary>
    /// An unknown rank returns without touching the panel. Otherwise the first two reward entries
    /// fill the "num" and "Icon" children of the two reward items.
    /// </summary>
    void updateRankAward(int rank)
    {
        T_arenaRankBean arRank = SrcFactory.t_arenaRankContainer.GetBean(rank);
        if (arRank == null)
        {
            return;
        }
        JSONNode node = JSONNode.Parse(arRank.Reward);
        JSONArray arr = node.AsArray;
        m_getAwardItem1.transform.Find("num").GetComponent<Text>().text = arr[0][1].AsInt.ToString();
        m_getAwardItem1.transform.Find("Icon").GetComponent<Image>().sprite = UITool.获得奖励图标((奖励类型)arr[0][0].AsInt);
        m_getAwardItem2.transform.Find("num").GetComponent<Text>().text = arr[1][1].AsInt.ToString();
        m_getAwardItem2.transform.Find("Icon").GetComponent<Image>().sprite = UITool.获得奖励图标((奖励类型)arr[1][0].AsInt);
    }

    /// <summary>
    /// The ranked league is refused only when its open-time reply has arrived and says it is
    /// closed. Other leagues are always accepted.
    /// </summary>
    public void selectPVPType(匹配类型枚举 type)
    {
        if (type == 匹配类型枚举.积分赛 && 积分赛开放时间 != null && !积分赛开放时间.为PVP开启时间)
        {
            MessageBox.ShowMessage("提示", "积分赛未开放");
            return;
        }

        当前窗口 = type;
        m_selectPVPName.text = LanguageTool.GetTextByKey(type.ToString());
        showCardUI();
    }

    /// <summary>
    /// Activates the sliding deck panel if needed, plays its tween forward, shows its bg_2
    /// background, and sets the league title.
    /// </summary>
    void showCardUI()
    {
        if (!posAnima.gameObject.activeSelf)
            posAnima.gameObject.SetActive(true);
        posAnima.PlayForward();
        posAnima.transform.Find("bg_2").gameObject.SetActive(true);
        m_selectPVPName.text = LanguageTool.GetTextByKey(当前窗口.ToString());
    }

    /// <summary>
    /// Reverses the deck panel tween and hides bg_2. The panel object itself stays active.
    /// </summary>
    void hideCardUI()
    {
        posAnima.PlayReverse();
        posAnima.transform.Find("bg_2").gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the entertainment win count and the always-open label.
    /// </summary>
    public void 娱乐赛()
    {
        娱乐赛获胜.text = string.Format("{0}" + LanguageTool.GetTextByKey("场"), Player.PlayerData.YuLeWinTime);
        娱乐赛_倒计时标题.text = LanguageTool.GetTextByKey("全天开放");
    }

    /// <summary>
    /// Activates the result panel and passes the value to its effect.
    /// </summary>
    public void ShowPvpResult(int value)
    {
        PvpResult.gameObject.SetActive(true);
        PvpResult.PlayEffect(value);
    }

    /// <summary>
    /// Chooses the star row from the rank's Star_max. A max of 0 hides both rows, 3 uses the first
    /// row and 5 the second, and any other max leaves the rows as they were. Stars are lit up to
    /// the Star value; for example Star 2 of 3 lights star1 and star2 and hides star3.
    /// </summary>
    private void refreshStar(int playerRank)
    {
        T_arenaRankBean arBest = SrcFactory.t_arenaRankContainer.GetBean(playerRank);
        if (arBest.Star_max == 0)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(false);
        }
        else if (arBest.Star_max == 3)
        {
            m_starPanel1.SetActive(true);
            m_starPanel2.SetActive(false);
            for (int i = 1; i <= 3; i++)
            {
                GameObject star = m_starPanel1.transform.Find("star" + i).gameObject;
                if (i <= arBest.Star)
                {
                    star.SetActive(true);
                }
                else
                {
                    star.SetActive(false);
                }
            }
        }
        else if (arBest.Star_max == 5)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(true);
            for (int i = 1; i <= 5; i++)
            {
                GameObject star = m_starPanel2.transform.Find("star" + i).gameObject;
                if (i <= arBest.Star)
                {
                    star.SetActive(true);
                }
                else
                {
                    star.SetActive(false);
                }
            }
        }
    }

    // 刷新段位等
    public void 刷新玩家段位()
    {
        // Fills the rank panel: win counts, best rank name, current rank from the integral score,
        // the score bar, the rank frame, two reward icons and the stars. The result panel is
        // initialised with the same rank.
        娱乐赛获胜.text = string.Format("{0}" + LanguageTool.GetTextByKey("场"), Player.PlayerData.YuLeWinTime);
        累计获胜.text = string.Format("{0}" + LanguageTool.GetTextByKey("场"), Player.玩家数据.段位获胜场次);

        T_arenaRankBean arBest = SrcFactory.t_arenaRankContainer.GetBean(Player.PlayerData.PVP_DanBest);
        历史最佳.text = LanguageTool.GetTextByKey(arBest.Rank);
        //当前积分段位
        int rank = Player.获取玩家段位(Player.PlayerData.PVP_DanIntegral);
        T_arenaRankBean arRank = SrcFactory.t_arenaRankContainer.GetBean(rank);
        TextPlayerRankStar.text = rank.ToString();
        TextPlayerRank.text = LanguageTool.GetTextByKey(arRank.Rank);
        PvpResult.InfoInit(rank);
        // Progress within a rank runs from the previous rank's score cap to this rank's cap. With
        // caps 1000 and 1200 and a score of 1150, curscore is 150 of 200. Scores past the cap are
        // clamped to the full span.
        int RankScoreMax=Player.获取段位分数上限(rank);
        int RankScoreMin=Player.获取段位分数上限(rank-1);
        int curscore=Player.PlayerData.PVP_DanIntegral-RankScoreMin;
        int ScoreSpan=RankScoreMax-RankScoreMin;
        if(curscore>ScoreSpan)
        {
            curscore=ScoreSpan;
        }
        PvpResult.textRankScore.text=TextRankScore.text=curscore+"/ "+ScoreSpan;
        RectTransform tr= PvpResult.imageRankScoreProgress.rectTransform;
        // The multiply and divide use integer arithmetic before the 18 is added. For 150 of 200
        // this gives 150*342/200 = 256, plus 18 = 274. Both progress bars get the same width.
        float sizedelta=curscore*342/ScoreSpan+18;
        Vector2 size = ImageRankScoreProgress.rectTransform.sizeDelta;
        Vector2 newSize=new Vector2(sizedelta,size.y);
        ImageRankScoreProgress.rectTransform.sizeDelta =newSize ;
        tr.sizeDelta=newSize;
        段位图标.sprite = UITool.获取段位框(rank);
        //奖励展示
        JSONNode node = JSONNode.Parse(arRank.Reward);
        JSONArray arr = node.AsArray;
        m_awardName1.text = "X"+arr[0][1];
        m_awardIcon1.sprite = UITool.获得奖励图标((奖励类型)arr[0][0].AsInt);

        m_awardName2.text = "X" + arr[1][1];
        m_awardIcon2.sprite = UITool.获得奖励图标((奖励类型)arr[1][0].AsInt);
        refreshStar(rank);
    }

    // 用于从别的页面切换到pvp界面的展示
    public void 打开页面()
    {
        GoPvp.SetActive(true);
    }

    /// <summary>
    /// Hides the PVP view and clears the static in-PVP flag.
    /// </summary>
    public void 关闭页面()
    {
        GoPvp.SetActive(false);
        在PVP中 = false;
    }

    /// <summary>
    /// Starts entertainment matchmaking. It rejects presses within two seconds of the last accepted
    /// one and rejects a deck index past the deck count. It then saves the deck index, advances the
    /// tutorial, records the press time, sends the match request with the deck's GroupId, and shows
    /// the loading indicator.
    /// </summary>
    public void 开始匹配_OnClick()
    {
        if ((DateTime.Now - dtLastMatchTime).TotalSeconds < 2)
        {
            MessageBox.ShowMessage("提示", "操作频繁");
            return;
        }
        if (Player.当前套牌编号 >= Player.PlayerData.DeckList.Count)
        {
            MessageBox.ShowMessage("提示", "卡组异常");
            return;
        }
        //保存选择的套牌编号
        PlayerPrefs.SetInt(ClientSetting.Account + "DeckIndex", Player.当前套牌编号);
        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击匹配, 0);
        }
        dtLastMatchTime = DateTime.Now;
        GameCenter.pvpSystem.MatchPvp(FightType.PVP娱乐赛, Player.PlayerData.DeckList[Player.当前套牌编号].GroupId);
        MessageTipControl.Instance.BeginLoading();
    }

    /// <summary>
    /// Hides the match window and sends the cancel message to the game server with a payload of 0.
    /// </summary>
    public void 放弃PVP_OnClick()
    {
        GoMatch.SetActive(false);
        Network.Instance.GSLink.SendMsg<int>(MsgType.C2S_放弃匹配, 0);
    }

    /// <summary>
    /// Coroutine that updates the estimated-wait label once per second while pvp_state is 匹配中. When
    /// the remaining time reaches zero or less it shows the timeout text and stops.
    /// </summary>
    IEnumerator UpdateMatchTime()
    {
        while (pvp_state == PVP_Match_State.匹配中)
        {
            _匹配倒计时 = (int)(_dtMatchTime - DateTime.Now).TotalSeconds;
            if (_匹配倒计时 > 0)
            {
                TextPvp2.text = string.Format(LanguageTool.GetTextByKey("匹配预计时间"), "<color=#fff45c>" + _匹配倒计时 + "</color>");
            }
            else
            {
                TextPvp2.text = LanguageTool.GetTextByKey("匹配对手超时");
                break;
            }
            yield return new WaitForSeconds(1);
        }

    }

    /// <summary>
    /// The index follows the child order of PvpDeck components under the deck container. Every
    /// other deck is deselected, and the choice is saved per account.
    /// </summary>
    public void SelectDeck(int index)
    {
        PvpDeck[] pvpDeckList = GroupDeckContent.GetComponentsInChildren<PvpDeck>();
        for (int i = 0; i < pvpDeckList.Length; i++)
        {
            if (i != index)
            {
                pvpDeckList[i].未被选中();
            }
            else
            {
                pvpDeckList[i].被选中();
            }
        }
        Player.当前套牌编号 = index;
        PlayerPrefs.SetInt(ClientSetting.Account + "DeckIndex", Player.当前套牌编号);
    }

    /// <summary>
    /// 消息处理_查询PVP开放时间结果 
    /// </summary>
    public void 消息处理_查询PVP开放时间结果(MemoryStream ms) {
        MessageTipControl.Instance.EndLoading();
        // Reply is a protobuf message. The UTC open time is converted to local, and the close time
        // is the open time plus the duration in minutes; for example, opening at 20:00 for 90
        // minutes closes at 21:30.
        积分赛开放时间 = Serializer.Deserialize<消息_PVP开放时间>(ms);
        _openTime = 积分赛开放时间.最近开放UTC时间.ToLocalTime();
        _closeTime = _openTime.AddMinutes(积分赛开放时间.开放持续分钟);
        // While the league is open, the countdown runs to the close time and the separate timer
        // text is hidden.
        if (积分赛开放时间.为PVP开启时间) {
            _countdown = _closeTime - DateTime.Now;
            积分赛_倒计时标题.text = "<color=#9af9a7ff>" + LanguageTool.GetTextByKey("已开启") + "</color>";

            积分赛_倒计时标题.transform.localPosition = Vector2.zero;
            积分赛_比赛倒计时.gameObject.SetActive(false);
        } else {
            // When it is closed, the next opening is recomputed first, so the countdown runs to a
            // future start.
            积分赛开放时间.重算下次开放时间();
            _openTime = 积分赛开放时间.最近开放UTC时间.ToLocalTime();
            _closeTime = _openTime.AddMinutes(积分赛开放时间.开放持续分钟);
            _countdown = _openTime - DateTime.Now;
            积分赛_倒计时标题.text = "<color=#fd979dff>" + LanguageTool.GetTextByKey("积分赛开启倒计时") + "</color>";
            PVPWorldLvText.text = "<color=#fd979dff>" + LanguageTool.GetTextByKey("积分赛开启倒计时") + "</color>";
            积分赛_比赛倒计时.gameObject.SetActive(true);
        }
        // Keeps the countdown as seconds in pointRaceTime.
        pointRaceTime = _countdown.TotalSeconds;
    }

    /// <summary>
    /// 消息处理_查询娱乐赛开放时间结果 
    /// </summary>
    public void 消息处理_查询娱乐赛开放时间结果(MemoryStream ms) {
        MessageTipControl.Instance.EndLoading();
        娱乐赛开放时间 = Serializer.Deserialize<消息_PVP开放时间>(ms);
        _openTime = 娱乐赛开放时间.最近开放UTC时间.ToLocalTime();
        _closeTime = _openTime.AddMinutes(娱乐赛开放时间.开放持续分钟);
        娱乐赛_倒计时标题.text = LanguageTool.GetTextByKey("全天开放");
        娱乐赛_比赛倒计时.gameObject.SetActive(false);
        pleasureRaceTime = _countdown.TotalSeconds;

    }

    /// <summary>
    /// 消息处理_娱乐赛结果 
    /// </summary>
    public void 消息处理_娱乐赛结果(MemoryStream ms) {

    }

    /// <summary>
    /// Single-reward popup. The amount goes through Player.显示金币加成文本. A null or empty title falls
    /// back to the default congratulations key, and a null or empty message clears the message
    /// text.
    /// </summary>
    public void ShowBonus(奖励类型 type, int count, string titleText = "", string msgText = "")
    {
        goBonus.SetActive(true);
        bonusImage.sprite = UITool.获得奖励图标(type);

        bonusText.text = Player.显示金币加成文本(count);
        if (titleText == null || titleText == string.Empty)
            goBonus.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey("恭喜您获得了如下奖励");
        else
            goBonus.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey(titleText);
        if (msgText == null || msgText == string.Empty)
            goBonus.transform.Find("ImageWindow/msgText").GetComponent<Text>().text = string.Empty;
        else
            goBonus.transform.Find("ImageWindow/msgText").GetComponent<Text>().text = LanguageTool.GetTextByKey(msgText);
    }

    /// <summary>
    /// Training level-up popup. It is activated only after icon, amount and title are set.
    /// </summary>
    public void FunlvUpShowBonus(奖励类型 type, int count, string titleText = "", string msgText = "")
    {
        funLvUpBonusImage.sprite = UITool.获得奖励图标(type);
        funLvUpBonusText.text = Player.显示金币加成文本(count);
        if (titleText == null || titleText == string.Empty)
            funLvUpBonus.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey("恭喜您获得了如下奖励");
        else
            funLvUpBonus.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey(titleText);
        funLvUpBonus.SetActive(true);
    }

    /// <summary>
    /// Two-reward popup. Each amount is formatted through Player.显示金币加成文本.
    /// </summary>
    public void ShowDoubleBouns(奖励类型 type, int count, 奖励类型 type1, int count1, string titleText = "")
    {
        goBonusDouble.SetActive(true);
        bonusDoubleImage.sprite = UITool.获得奖励图标(type);
        bonusDoubleText.text = Player.显示金币加成文本(count);

        bonusDoubleImage1.sprite = UITool.获得奖励图标(type1);
        bonusDoubleText1.text = Player.显示金币加成文本(count1);
        if (titleText == null || titleText == string.Empty)
            goBonusDouble.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey("恭喜您获得了如下奖励");
        else
            goBonusDouble.transform.Find("ImageWindow/TextBonusLabel1").GetComponent<Text>().text = LanguageTool.GetTextByKey(titleText);

    }

    /// <summary>
    /// Handler for the training level-up event. The level argument is the level just finished, so
    /// the display name is built for level + 1. Two currency rewards open the double popup.
    /// Currency plus a card opens the card window and a single popup. One reward opens a single
    /// popup, and no rewards open nothing. The training panel is always refreshed afterwards.
    /// </summary>
    private void 消息处理_历练奖励领取结果(int level, List<Reward> reward)
    {
        T_funMatchBean funMatch = SrcFactory.t_funMatchContainer.GetBean(level + 1);
        string DBLv = string.Format("Lv{0} - {1}", level + 1, LanguageTool.GetTextByKey(funMatch.Name));
        if (reward.Count > 0)
        {
            if (reward.Count == 2)
            {
                if (reward[0].RewardType == 0 || reward[0].RewardType == 1)
                {
                    if (reward[1].RewardType == 0 || reward[1].RewardType == 1)
                    {
                        string 描述文本2 = string.Format(LanguageTool.GetTextByKey("进阶奖励提示"), DBLv);
                        ShowDoubleBouns((奖励类型)reward[0].RewardType, reward[0].RewardNumber, (奖励类型)reward[1].RewardType, reward[1].RewardNumber, 描述文本2);
                    }
                }
                // The two checks are separate, but the second needs the second reward to be type 2
                // and the first needs type 0 or 1, so at most one of them runs.
                if (reward[0].RewardType == 0 || reward[0].RewardType == 1)
                {
                    if (reward[1].RewardType == 2)
                    {
                        LvUpReWardsCard(reward[1].RewardId, DBLv);
                        string 描述文本3 = string.Format(LanguageTool.GetTextByKey("进阶奖励提示"), DBLv);
                        FunlvUpShowBonus((奖励类型)reward[0].RewardType, reward[0].RewardNumber, 描述文本3);
                    }
                }

            }
            else if (reward.Count == 1)
            {
                string 描述文本1 = string.Format(LanguageTool.GetTextByKey("进阶奖励提示"), DBLv);
                FunlvUpShowBonus((奖励类型)reward[0].RewardType, reward[0].RewardNumber, 描述文本1);
            }

        }
        RefrushInfo();
    }

    /// <summary>
    /// Hides the hub and the match window before a battle. Each reference is checked because either
    /// may be unassigned.
    /// </summary>
    public void 进入战斗前()
    {
        if (GoPvp != null)
        {
            GoPvp.SetActive(false);
        }
        if (GoMatch != null)
        {
            GoMatch.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the same three handlers Awake added, so the event manager holds no reference to this
    /// component once it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIPVPRefresh, Refresh);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIPVPYuLeRefresh, RefrushInfo);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int, List<Reward>>(UIEventDefine.UIPVPYuLeUp, 消息处理_历练奖励领取结果);
    }

    private static PvpControl _instance = null;

    /// <summary>
    /// Match states. pvp_state starts at 匹配中, which is the state UpdateMatchTime loops on.
    /// </summary>
    private enum PVP_Match_State {
        等待选牌,
        匹配中,
        未找到对手,
        等待对方就绪,
        等待对方超时
    }
}
