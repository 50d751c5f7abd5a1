/*
 * Drives the magic box tournament panel: entry through Open, sign-up with free or paid entry,
 * matchmaking, win/loss counters, box rewards and the open-hours countdown. Server results arrive
 * through EventManager events registered in Awake (removed in OnDestroy) and through the static
 * handlers, which reach the live panel via the static me. Most paths end in 刷新, which reads
 * GameCenter.magicBoxSystem and redraws counters, animators, buttons and prompts. The 动画中 flag is
 * set by the two timed coroutines and makes the sign-up, view-box, match and back buttons ignore
 * clicks while it is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using ProtoBuf;
using System.Linq;
using System;
using System.Text;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class BoxTour : MonoBehaviour
{
    public GameObject 魔盒界面整体;
    public GameObject 每场奖励界面;
    public Text 每场奖品数量;
    public GameObject 活动界面;

    public GameObject 总奖励界面;
    public Text 奖励文本;
    public Text 奖品数量;
    public GameObject 金币奖品;
    public GameObject 粉尘奖品;
    public GameObject 活力奖品;
    public GameObject 卡牌奖品;
    public UICardCommonForm 奖励卡牌;
    public BoxDeckbd 组牌界面;

    public Image 魔盒BG;
    public Text textPrompt;
    public Text 胜场;
    public Text 负场;
    public Text 消耗活力;

    bool 有宝箱打开;
    bool 动画中;

    public Animator 星盘动画;
    public Animator 魔盒动画;
    private bool 未初始化动画 = true;
    public Text 失败提示内容;
    public GameObject 失败提示;

    public Text 倒计时;

    public Button 开始匹配按钮;

    public GameObject 匹配中信息窗口;
    public Text 匹配中信息;
    public Text 匹配倒计时;

    public Button 报名按钮;
    public GameObject m_freeText;
    public Button 查看魔盒按钮;

    public GameObject ruleObj;
    public Text BoxTourOpenTime;//开启时间

    public GameObject m_inputPowerPanel;
    public Button m_inputPowerBtn;
    public Toggle m_diamondTog;
    public Toggle m_goldTog;

    public static BoxTour me;
    static bool 比赛开启;
    static DateTime 比赛结束时刻;

    void Awake()
    {
        me = this;
        报名按钮.onClick.AddListener(报名限制赛);
        查看魔盒按钮.onClick.AddListener(() => 
        {
            if (动画中) return;
            组牌界面.Open();
        });
        开始匹配按钮.onClick.AddListener(匹配按钮click);
        m_inputPowerBtn.onClick.AddListener(确定报名);
        
        消耗活力.text = GameDatas.clientGameData.流星拳赛相关.参赛所需活力.ToString();

        InitBoxOpenTime();
        奖励卡牌 = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), 卡牌奖品.transform).GetComponent<UICardCommonForm>();


        // Each boxcost Cost is a JSON array of [rewardType, amount] pairs, so a toggle label reads
        // amount + reward name + "+" + amount + reward name for the first two pairs. Row 1 goes on
        // the diamond toggle and row 2 on the gold toggle.
        string joinCost = SrcFactory.t_boxcostContainer.GetBean(1).Cost;
        SimpleJSON.JSONNode search = SimpleJSON.JSON.Parse(joinCost);
        m_diamondTog.transform.Find("Label").GetComponent<Text>().text = search[0][1] + getAwardString(search[0][0]) + "+" + search[1][1] + getAwardString(search[1][0]);

        string joinCost2 = SrcFactory.t_boxcostContainer.GetBean(2).Cost;
        SimpleJSON.JSONNode search2 = SimpleJSON.JSON.Parse(joinCost2);
        m_goldTog.transform.Find("Label").GetComponent<Text>().text = search2[0][1] + getAwardString(search2[0][0]) + "+" + search2[1][1] + getAwardString(search2[1][0]);

        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIMagicBoxRefresh, 刷新);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIMagicBoxFail, ShowFail);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIMagicBoxJoin, JoinMagicBoxAniamtion);
        Singleton<EventManager>.Instance.RegisterEventHandle<int, int, int>(UIEventDefine.UIMagicBoxVictory, 消息处理_限制赛宝箱);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIMagicBoxRefresh, 刷新);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIMagicBoxFail, ShowFail);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIMagicBoxJoin, JoinMagicBoxAniamtion);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int, int, int>(UIEventDefine.UIMagicBoxVictory, 消息处理_限制赛宝箱);
    }

    /// <summary>
    /// Turns a numeric reward type string into the 奖励类型 enum and uses the enum member name as the
    /// language key.
    /// </summary>
    private string getAwardString(string award)
    {
        奖励类型 rType = (奖励类型)Convert.ToInt32(award);
        return LanguageTool.GetTextByKey(rType.ToString());
    }

    void OnEnable()
    {
        InitBoxOpenTime();
        RefreshIsOpen();
    }

    /// <summary>
    /// Function 9 gates the feature. When it is unlocked, the open-time text is shown; otherwise
    /// the prompt text is shown instead.
    /// </summary>
    public void RefreshIsOpen()
    {
        T_functionBean functionBean_6 = SrcFactory.t_functionContainer.GetBean(9);
        if (Player.判断是否满足解锁条件(9))
        {
            BoxTourOpenTime.enabled = true;
            textPrompt.enabled = false;
        }
        else
        {
            BoxTourOpenTime.enabled = false;
            textPrompt.enabled = true;
        }
    }

    /// <summary>
    /// With no free entries left, opens the currency choice panel, whose button calls 确定报名.
    /// Otherwise it signs up directly.
    /// </summary>
    public void 报名限制赛()
    {
        if (动画中) return;
        if (GameCenter.magicBoxSystem.IsJoined) return;
        if (GameCenter.magicBoxSystem.FreeTimes <= 0)
        {
            m_inputPowerPanel.SetActive(true);
        }
        else
        {
            确定报名();
        }

    }

    /// <summary>
    /// For a paid entry, the first cost pair is checked against diamonds or gold, depending on the
    /// toggle, and the second pair against vitality, before the request is sent. The request type
    /// is 3 for diamond and 0 otherwise; a free entry sends the same value based on the toggle.
    /// </summary>
    private void 确定报名()
    {
        if (GameCenter.magicBoxSystem.IsJoined)
        {
            MessageBox.ShowMessage("提示", "你已经参加魔盒对决中", MessageBoxButtonChoice.Ok);
            return;
        }
        //免费报名
        if (GameCenter.magicBoxSystem.FreeTimes <= 0)
        {
            if (m_diamondTog.isOn)
            {
                string joinCost = SrcFactory.t_boxcostContainer.GetBean(1).Cost;
                SimpleJSON.JSONNode search = SimpleJSON.JSON.Parse(joinCost);
                if (Convert.ToInt32(search[0][1]) > Player.PlayerData.Diamonds)
                {
                    MessageBox.ShowMessage("提示", "钻石不足无法报名魔盒对决", MessageBoxButtonChoice.Ok);
                    return;
                }
                if (Convert.ToInt32(search[1][1]) > Player.PlayerData.Vitality)
                {
                    MessageBox.ShowMessage("提示", "活力不足无法报名魔盒对决", MessageBoxButtonChoice.Ok);
                    return;
                }
            }
            else
            {
                string joinCost = SrcFactory.t_boxcostContainer.GetBean(2).Cost;
                SimpleJSON.JSONNode search = SimpleJSON.JSON.Parse(joinCost);
                if (Convert.ToInt32(search[0][1]) > Player.PlayerData.Gold)
                {
                    MessageBox.ShowMessage("提示", "金币不足无法报名魔盒对决", MessageBoxButtonChoice.Ok);
                    return;
                }
                if (Convert.ToInt32(search[1][1]) > Player.PlayerData.Vitality)
                {
                    MessageBox.ShowMessage("提示", "活力不足无法报名魔盒对决", MessageBoxButtonChoice.Ok);
                    return;
                }
            }
        }
        int type = m_diamondTog.isOn ? 3 : 0;
        GameCenter.magicBoxSystem.RequestJoinMagicBox(type);
    }

    /// <summary>
    /// Runs on the join event. For a paid entry it deducts every cost pair locally, re-reading the
    /// toggle at that moment to pick boxcost row 1 or 2.
    /// </summary>
    private void JoinMagicBoxAniamtion()
    {
        if (GameCenter.magicBoxSystem.FreeTimes <= 0)
        {
            SimpleJSON.JSONNode cost = SimpleJSON.JSON.Parse(SrcFactory.t_boxcostContainer.GetBean(m_diamondTog.isOn ? 1 : 2).Cost);
            for (int i = 0; i < cost.Count; i++)
            {
                CurrencyUtil.UsePlayerCurrent(cost[i][0].AsInt, cost[i][1].AsInt);
            }
        }
        StartCoroutine(等待报名反馈());
    }

    /// <summary>
    /// Blocks input for 3.3 s while the join animations play. It then shows the post-sign-up
    /// message, whose OK opens the deck view.
    /// </summary>
    IEnumerator 等待报名反馈()
    {
        刷新();
        魔盒动画.SetTrigger("报名");
        星盘动画.Play("win_00", 0);
        动画中 = true;
        yield return new WaitForSeconds(3.3f);
        MessageBox.ShowMessage("提示", "限制赛_报名成功后说明", MessageBoxButtonChoice.Ok, 组牌界面.Open);
        动画中 = false;
    }

    /// <summary>
    /// Refreshes only when an instance exists and its panel is showing.
    /// </summary>
    public static void 拳赛结束(MemoryStream ms)
    {
        if (me != null && me.魔盒界面整体.activeSelf)
        {
            me.刷新();
        }
    }

    /// <summary>
    /// Hides all four reward displays, then shows the one that matches the type. Any type other
    /// than gold, dust or vitality is shown as a card using rewardId. Setting 有宝箱打开 is what makes
    /// the next 刷新 start the reward popup.
    /// </summary>
    void 消息处理_限制赛宝箱(int rewardType, int rewardId, int rewardNumber)
    {
        奖励类型 awardType = (奖励类型)rewardType;
        卡牌奖品.SetActive(false);
        粉尘奖品.SetActive(false);
        活力奖品.SetActive(false);
        金币奖品.SetActive(false);

        switch (awardType)
        {
            case 奖励类型.金币:
                奖励文本.text = string.Format(LanguageTool.GetTextByKey("宝箱中奖励金币{0}"), Player.显示金币加成文本(rewardNumber));
                奖品数量.text = "x" + rewardNumber;
                金币奖品.SetActive(true);
                break;
            case 奖励类型.粉尘:
                奖励文本.text = string.Format(LanguageTool.GetTextByKey("宝箱中奖励粉尘{0}"), Player.显示粉尘文本(rewardNumber, 1));
                奖品数量.text = "x" + rewardNumber;
                粉尘奖品.SetActive(true);
                break;
            case 奖励类型.体力:
                奖励文本.text = string.Format(LanguageTool.GetTextByKey("宝箱中奖励体力{0}"), rewardNumber);
                奖品数量.text = "x" + rewardNumber;
                活力奖品.SetActive(true);
                break;
            default:
                奖励文本.text = string.Format(LanguageTool.GetTextByKey("宝箱中奖励卡牌"));
                奖励卡牌.Refresh(rewardId, 0);
                卡牌奖品.SetActive(true);
                奖品数量.text = string.Empty;
                break;
        }
        有宝箱打开 = true;
    }

    /// <summary>
    /// The flag is cleared before waiting, so a 刷新 during the 2.5 s wait does not start a second
    /// popup. Reaching the maximum win count counts a full run, resets the box data and redraws.
    /// </summary>
    IEnumerator 打开宝箱奖励界面()
    {
        有宝箱打开 = false;
        动画中 = true;
        yield return new WaitForSeconds(2.5f);
        总奖励界面.SetActive(true);
        动画中 = false;
        if (GameCenter.magicBoxSystem.WinTimes >= GameDatas.clientGameData.流星拳赛相关.最大胜利次数)
        {
            Player.玩家数据.限制赛全胜次数++;
            GameCenter.magicBoxSystem.InitMagicBoxData();
            刷新();
        }
    }

    /// <summary>
    /// The stream holds one bool. A win adds the configured gold and raises the win counter; a loss
    /// raises the loss counter and shows the failure prompt with the current FailTimes.
    /// </summary>
    void 消息处理_战斗结果(MemoryStream ms)
    {
        bool 是获胜 = Serializer.Deserialize<bool>(ms);


        if (是获胜)
        {
            Player.RefreshCardsWinRecord();
            int 金币 = GameDatas.clientGameData.流星拳赛相关.每次胜利奖励金币;
            Player.增加金币(金币);
            Player.玩家数据.本次限制赛获胜次数 += 1;
            每场奖品数量.text = Player.显示金币加成文本(金币);
            每场奖励界面.SetActive(true);
        }
        else
        {
            Player.玩家数据.限制赛失败次数++;
            失败提示.SetActive(true);
            失败提示内容.text = string.Format(LanguageTool.GetTextByKey("魔盒赛前2败提示{0}"), GameCenter.magicBoxSystem.FailTimes);
        }
    }
    void ShowFail()
    {
        失败提示.SetActive(true);
        失败提示内容.text = string.Format(LanguageTool.GetTextByKey("魔盒赛前2败提示{0}"), GameCenter.magicBoxSystem.FailTimes);
    }
    static void 限制赛结束数据处理()
    {
        Player.玩家数据.限制赛参赛中 = false;
        Player.玩家数据.限制赛失败次数 = 0;
        Player.玩家数据.本次限制赛获胜次数 = 0;
        Player.玩家数据.限制赛可开包数 = 0;
        Player.玩家数据.限制赛新卡牌 = new List<int>();
        Player.玩家数据.限制赛套牌 = new List<int>();
    }

    #region 限制赛倒计时相关

    /// <summary>
    /// The stream holds the seconds remaining. 刷新 recomputes 比赛结束时刻 from NewbieOpenTime, so the
    /// value set here holds until the next redraw.
    /// </summary>
    public static void 拳赛开启消息(MemoryStream ms)
    {
        比赛结束时刻 = DateTime.Now.AddSeconds(Serializer.Deserialize<double>(ms));

        if (me != null && me.魔盒界面整体.activeSelf)
        {
            me.刷新();
        }
    }

    #endregion
    /// <summary>
    /// EndLoading closes the spinner that 匹配按钮click opened. 成功 hides the activity and matching
    /// windows. 成功进入匹配 shows the search window and starts its countdown. Any other result hides the
    /// window and shows the result's enum name.
    /// </summary>
    void 消息处理_限制匹配结果(MemoryStream ms)
    {
        MessageTipControl.Instance.EndLoading();
        匹配限制赛结果 匹配限制赛结果1 = Serializer.Deserialize<匹配限制赛结果>(ms);
        switch (匹配限制赛结果1)
        {
            case 匹配限制赛结果.成功:
                GameMainSystem.战斗前页面 = 战斗前页面类型.流星拳赛;
                活动界面.SetActive(false);
                魔盒界面整体.SetActive(false);
                匹配中信息窗口.SetActive(false);
                break;
            case 匹配限制赛结果.成功进入匹配:
                匹配中信息.text = LanguageTool.GetTextByKey("搜索对手");
                匹配中信息窗口.SetActive(true);
                StartCoroutine(UpdateMatchTime());
                break;
            default:
                匹配中信息窗口.SetActive(false);
                MessageBox.ShowMessage("提示", "匹配限制赛结果_" + 匹配限制赛结果1, MessageBoxButtonChoice.Ok);
                break;
        }
    }

    /// <summary>
    /// Ticks once per second while the matching window is active. For example, with a 60 s limit it
    /// counts down from about 59, shows the timeout text once the remainder reaches 0, and stops.
    /// </summary>
    IEnumerator UpdateMatchTime()
    {
        var dtMatchTime = DateTime.Now.AddSeconds(GameDatas.clientGameData.周赛匹配时间上限);
        while (匹配中信息窗口.activeSelf)
        {
            int elapseSeconds = (int)(dtMatchTime - DateTime.Now).TotalSeconds;
            if (elapseSeconds > 0)
            {
                匹配倒计时.text = string.Format(LanguageTool.GetTextByKey("匹配预计时间"), "<color=#fff45c>" + elapseSeconds + "</color>");
            }
            else
            {
                匹配倒计时.text = LanguageTool.GetTextByKey("匹配对手超时");
                break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Runs only while the panel is active in the hierarchy. When the event is open, a negative
    /// NewbieOpenTime shows the next opening countdown; otherwise NewbieOpenTime seconds are
    /// formatted as the remaining event time.
    /// </summary>
    void Update()
    {
        if (!魔盒界面整体.gameObject.activeInHierarchy) return;

        if (GameCenter.magicBoxSystem.IsOpen)
        {
            if (DateTime.Now.AddSeconds(GameCenter.magicBoxSystem.NewbieOpenTime) < DateTime.Now)
            {
                显示开启时段();
            }
            else
            {
                TimeSpan ts = new TimeSpan(0, 0, (int)GameCenter.magicBoxSystem.NewbieOpenTime);
                double diff = ts.TotalSeconds;
                倒计时.text = LanguageTool.GetTextByKey("活动倒计时2参数") + UITool.dateTime((int)diff);
            }
        }
        else
        {
            显示开启时段();
        }
    }

    /// <summary>
    /// EnterPVP runs before the unlock check, so it happens even when the panel is refused. Two
    /// back handlers are registered: one closes the panel, the other hides the rule and failure
    /// popups. Setting 未初始化动画 makes the following 刷新 snap both animators to the current state.
    /// </summary>
    public void Open()
    {
        GameCenter.pvpSystem.EnterPVP(FightType.PVP流星拳赛);

        T_functionBean functionBean_9 = SrcFactory.t_functionContainer.GetBean(9);
        if (!Player.判断是否满足解锁条件(9))
        {
            MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("魔盒解锁卡牌数量达到{0}"), functionBean_9.Value), MessageBoxButtonChoice.Ok);
            return;
        }

        UITool.RegisterCurrentForm(Back);
        UITool.RegisterCurrentForm(() =>
        {
            ruleObj.SetActive(false);
            失败提示.SetActive(false);
        });

        GameCenter.magicBoxSystem.RequestWinTimes();

        魔盒界面整体.SetActive(true);
        未初始化动画 = true;
        刷新();
    }

    public void 刷新()
    {
        比赛开启 = GameCenter.magicBoxSystem.IsOpen;
        比赛结束时刻 = DateTime.Now.AddSeconds(GameCenter.magicBoxSystem.NewbieOpenTime);

        // Wins are shown against the maximum, for example "2/7". Losses are shown as lives left,
        // 允许失败次数 minus FailTimes, for example 3 - 1 = 2 gives "2/3". When not joined, lives show
        // as 0.
        胜场.text = string.Format("{0}/{1}", GameCenter.magicBoxSystem.WinTimes,
            GameDatas.clientGameData.流星拳赛相关.最大胜利次数);
        int 败场 = GameDatas.clientGameData.流星拳赛相关.允许失败次数 - GameCenter.magicBoxSystem.FailTimes;
        if (!GameCenter.magicBoxSystem.IsJoined)
        {
            败场 = 0;
        }

        负场.text = string.Format("{0}/{1}", 败场,
            GameDatas.clientGameData.流星拳赛相关.允许失败次数);
        魔盒动画.SetInteger("生命", 败场);
        星盘动画.SetInteger("胜场", GameCenter.magicBoxSystem.WinTimes);

        if (未初始化动画)
        {
            魔盒动画.ResetTrigger("报名");
            星盘动画.ResetTrigger("重开");

            // The clip index is the number of lives lost and the state is jumped to 0.8 normalized
            // time. For example, 2 lives left plays "lost_01". Win clips are zero-padded, so 3
            // wins plays "win_03".
            魔盒动画.Play("lost_0" + (3 - 败场), 0, 0.8f);
            星盘动画.Play("win_" + GameCenter.magicBoxSystem.WinTimes.ToString().PadLeft(2, '0'), 0, 0.8f);
            未初始化动画 = false;
        }

        // Matching is allowed only when the box holds exactly 20 cards, the event is open, and no
        // new cards are waiting. The opened-box count must also equal 可开包数, and both wins and
        // losses must be below their limits.
        bool canPlay = GameCenter.magicBoxSystem.CardsInBox.Count == 20;
        canPlay &= GameCenter.magicBoxSystem.IsOpen;
        canPlay &= GameCenter.magicBoxSystem.NewCardsInBox.Count == 0;
        canPlay &= GameDatas.clientGameData.流星拳赛相关.可开包数 - GameCenter.magicBoxSystem.OpenBoxCount == 0;
        canPlay &= GameCenter.magicBoxSystem.WinTimes < GameDatas.clientGameData.流星拳赛相关.最大胜利次数;
        canPlay &= GameCenter.magicBoxSystem.FailTimes < GameDatas.clientGameData.流星拳赛相关.允许失败次数;
        开始匹配按钮.enabled = canPlay;
        开始匹配按钮.image.material = canPlay ? null : UITool.DisColor;

        // When open, this writes the in-progress text. When closed, it recomputes NextOpenHour,
        // which 显示开启时段 then uses for the countdown.
        InitBoxOpenTime(GameCenter.magicBoxSystem.IsOpen);
        if (!GameCenter.magicBoxSystem.IsOpen)
        {
            InitBoxOpenTime(false);
            显示开启时段();
        }

        //报名按钮 参加状态
        if (GameCenter.magicBoxSystem.IsJoined)
        {
            报名按钮.gameObject.SetActive(false);
            查看魔盒按钮.gameObject.SetActive(true);
            m_freeText.SetActive(false);
        }
        else
        {
            报名按钮.gameObject.SetActive(true);
            查看魔盒按钮.gameObject.SetActive(false);
            m_freeText.SetActive(GameCenter.magicBoxSystem.FreeTimes > 0);
        }

        // Pending box rewards take priority over the out-of-lives reset. The recursive 刷新 relies
        // on InitMagicBoxData bringing FailTimes below the limit; otherwise this branch would be
        // entered again.
        if (有宝箱打开)
        {
            StartCoroutine(打开宝箱奖励界面());
        }
        else if (GameCenter.magicBoxSystem.FailTimes >= GameDatas.clientGameData.流星拳赛相关.允许失败次数)
        {
            GameCenter.magicBoxSystem.InitMagicBoxData();
            失败提示内容.text = LanguageTool.GetTextByKey("魔盒赛第三败提示");
            刷新();
        }
        else
        {
            失败提示内容.text = string.Format(LanguageTool.GetTextByKey("魔盒赛前2败提示{0}"), GameCenter.magicBoxSystem.FailTimes);
        }
    }

    private DateTime _dateTime;
    public int NextOpenHour;
    public int OpenHours;

    /// <summary>
    /// NextOpenHour is a local hour. If today's slot has already passed, tomorrow's is used. For
    /// example, at 21:30 with NextOpenHour 20, the target is 20:00 the next day, so the countdown
    /// is 81000 s.
    /// </summary>
    private void 显示开启时段()
    {
        _dateTime = DateTime.Today.AddHours(NextOpenHour);
        if (_dateTime < DateTime.Now)//这边使用的早一天的时间
        {
            _dateTime = _dateTime.AddHours(24);
        }
        int abandon = (int)(_dateTime - System.DateTime.Now).TotalSeconds;
        倒计时.text = LanguageTool.GetTextByKey("活动开启倒计时{0}", UITool.dateTime(abandon));
    }

    public void Back()
    {
        if (动画中) return;
        魔盒界面整体.SetActive(false);
    }

    /// <summary>
    /// Starts a PVP match of this tournament type and shows the loading spinner. The spinner is
    /// closed when the match result arrives.
    /// </summary>
    public void 匹配按钮click()
    {
        if (动画中) return;
        if (!GameCenter.magicBoxSystem.IsOpen) return;
        GameCenter.pvpSystem.MatchPvp(FightType.PVP流星拳赛, 0);
        MessageTipControl.Instance.BeginLoading();
    }
    public void 放弃匹配click()
    {
        Network.Instance.GSLink.SendMsg<int>(RalsaRa.MsgType.C2S_放弃限制赛匹配, 0);
    }

    public void 打开组牌界面()
    {
        组牌界面.Open();
    }

    /// <summary>
    /// Hides the panel, shows the tournament list and sets the back action to hide that list again.
    /// </summary>
    public void CloseCanvas()
    {
        魔盒界面整体.gameObject.SetActive(false);
        SceneTournament.Instance.ShowTournamentList();
        Launcher.SetBackAction(SceneTournament.Instance.HideTournamentList);
    }
    /// <summary>
    /// 关闭整个对战活动(发现活动关闭，就不进游戏)
    /// </summary>
    public void CloseBoxTour()
    {
        活动界面.SetActive(false);
        魔盒界面整体.SetActive(false);

    }
    /// <summary>
    /// 初始化检查开启时间
    /// </summary>
    public void InitBoxOpenTime(bool isOpen = false)
    {
        if (isOpen)
        {
            BoxTourOpenTime.text = "<color=#9af9a7ff>" + LanguageTool.GetTextByKey("活动进行中") + "</color>";
            return;
        }

        int UTCHour = DateTime.UtcNow.Hour;
        if (GameDatas.clientGameData.流星拳赛相关.开启UTC时段.Count > 0)
        {
            int firstHour = GameDatas.clientGameData.流星拳赛相关.开启UTC时段.Min();
            NextOpenHour = DateTime.UtcNow.AddHours(firstHour + 24 - UTCHour).ToLocalTime().Hour;
            OpenHours = firstHour;
        }
        for (int i = 0; i < GameDatas.clientGameData.流星拳赛相关.开启UTC时段.Count; i++)
        {
            if (UTCHour == GameDatas.clientGameData.流星拳赛相关.开启UTC时段[i])
            {
                BoxTourOpenTime.text = "<color=#9af9a7ff>" + LanguageTool.GetTextByKey("活动进行中") + "</color>";
                return;
            }

            if (UTCHour < GameDatas.clientGameData.流星拳赛相关.开启UTC时段[i])
            {
                NextOpenHour = DateTime.UtcNow.AddHours((GameDatas.clientGameData.流星拳赛相关.开启UTC时段[i] - UTCHour) > 0 ? GameDatas.clientGameData.流星拳赛相关.开启UTC时段[i] - UTCHour : GameDatas.clientGameData.流星拳赛相关.开启UTC时段[i]).ToLocalTime().Hour;
                OpenHours = GameDatas.clientGameData.流星拳赛相关.开启UTC时段[i];
                break;
            }
        }
        StringBuilder stb = new StringBuilder();
        string time = string.Format("{0}:00-{1}:00", this.NextOpenHour, this.NextOpenHour + 1);
        stb.Append(LanguageTool.GetTextByKey("开放时间")).Append("  ").Append(time);
        BoxTourOpenTime.text = "<color=#fd979dff>" + stb.ToString() + "</color>";
    }
}
