/*
 * Drives the weekly PVP screen from the state held in `GameCenter.weekPVPSystem`: open flag, win
 * count, forbidden races and `OpenTime` in seconds. Awake registers the refresh event and the
 * rank-reward message handler, and OnDestroy removes both. Opening the screen sets a back action,
 * and OnDisable hands it back to `PvpControl`. Reward and race popups run as coroutines that reuse
 * one window. Each coroutine waits until the window or canvas is hidden, so successive popups
 * appear one after another as the player dismisses them. Deck, rank and award rows are
 * instantiated from prefabs and kept in lists that are reused on later refreshes.
 */
using DG.Tweening;
using RalsaRa;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class weekTour : MonoBehaviour
{
    public GameObject 周赛界面;
    public Text 倒计时;
    public Text 开放时间;
    public Text 胜利次数;
    public Button 挑战按钮;
    public Image[] 种族标记;
    public Animator 周赛开启动画;
    /// <summary>
    /// Set to false when a rank reward arrives while `GameMainSystem.战斗前页面` is not None, meaning
    /// the reward is held back. Set to true when it is paid out at once.
    /// </summary>
    public static bool 是否领取周赛奖励 = true;

    public Text 描述内容;
    public Image Icon;

    public GameObject 周赛奖励Canvas;
    /// <summary>
    /// The instance whose Awake ran last; used by the static members below.
    /// </summary>
    public static weekTour me;

    /// <summary>
    /// Grows to the player's deck count and never shrinks; surplus views are hidden instead of
    /// destroyed.
    /// </summary>
    List<BattleDeck> DeckList = new List<BattleDeck>();
    /// <summary>
    /// Holds the last rank-reward message so `周赛发奖` can pay it out later.
    /// </summary>
    public 消息_周赛排名奖励 周赛奖励缓存;

    public Text 周赛排行榜提示;
    public Button m_closeBtn;

    public GameObject PrefabBattleDeck;
    public static bool 周赛开放=false;
    public static bool 排行榜显示= false;

    private DateTime 结束时间;
    private DateTime 下轮开启时间;

    /// <summary>
    /// Also replaces any inspector values of `卡牌奖励` and `PrefabBattleDeck`. Unity runs Awake before
    /// OnEnable, so the prefab is loaded before `RefreshDeck` instantiates it.
    /// </summary>
    void Awake()
    {
        me = this;
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIWeekPVPRefresh, 刷新界面);
        Network.注册消息(MsgType.S2C_周赛排名奖励, 消息处理_周赛排名奖励);
        挑战按钮.onClick.AddListener(挑战);
        if (m_closeBtn != null)
        {
            m_closeBtn.onClick.AddListener(()=> 
            {
                GameMain.Instance.ShowPVPWeekForm(false);
            });
        }
        卡牌奖励 = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), 奖励窗口.transform.Find("ImageWindow/card")).GetComponent<UICardCommonForm>();
        PrefabBattleDeck = CustomResources.GetPrefabByName("PrefabBattleDeck");
    }
    void OnEnable()
    {
        RefreshDeck();
    }
    void RefreshDeck()
    {
        // Example: 2 pooled views and 5 player decks creates 3 new views. `num` is captured first,
        // so the loop bound stays fixed while the list grows.
        int num = DeckList.Count;
        if (Player.PlayerData.DeckList.Count > num)
        {
            for (int i = 0; i < Player.PlayerData.DeckList.Count - num; i++)
            {
                GameObject tempObj = Instantiate(PrefabBattleDeck);
                tempObj.transform.SetParent(DeckSelectContent.transform);
                tempObj.transform.localScale = Vector3.one * 0.6f;
                BattleDeck tempList = tempObj.GetComponent<BattleDeck>();
                DeckList.Add(tempList);
            }
        }
        for (int i = 0; i < DeckList.Count; i++)
        {
            var deckItem = DeckList[i];
            if (i < Player.PlayerData.DeckList.Count)
            {
                deckItem.deck = Player.PlayerData.DeckList[i];
                deckItem.套牌编号 = i;
                // Marks the view of the deck that `挑战` will use to match.
                if (i == Player.当前套牌编号)
                {
                    deckItem.选择当前卡组();
                }
                deckItem.Refresh(deckItem.deck, deckItem.套牌编号, 选卡类型.实例选择);
            }
            else
            {
                deckItem.gameObject.SetActive(false);
            }
        }
    }
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIWeekPVPRefresh, 刷新界面);
        Network.注销消息(MsgType.S2C_周赛排名奖励);
    }
    void Start()
    {
        初始化排名奖励();
    }

    /// <summary>
    /// `m1` is the open flag. `m2` is minutes until the round ends when open, or until the next
    /// round when closed. The refresh goes through `me` rather than this instance.
    /// </summary>
    void 消息处理_周赛开放状态(MemoryStream data)
    {
        var msg = Serializer.Deserialize<ProtoMsg<bool, double>>(data);
        周赛开放 = msg.m1;
        if (周赛开放)
        {
            结束时间 = DateTime.Now.AddMinutes(msg.m2);
            Debug.Log("本轮结束时间" + 结束时间);
        }
        else
        {
            下轮开启时间 = DateTime.Now.AddMinutes(msg.m2);
            Debug.Log("下轮开启时间" + 下轮开启时间);
        }
        if (me != null)
        {
            me.刷新界面();
        }
    }
    /// <summary>
    /// Requests the current win count, enters weekly PVP mode and redraws the screen. The back
    /// action it installs also hides the reward canvas.
    /// </summary>
    public void Open()
    {
        GameCenter.weekPVPSystem.RequestWinTimes();
        GameCenter.pvpSystem.EnterPVP(FightType.PVP周赛);
        周赛界面.SetActive(true);
        UITool.当前页面 = 当前页面类型.周赛;
        Launcher.SetBackAction(() => {
            GameMain.Instance.ShowPVPWeekForm(false);
            周赛奖励Canvas.SetActive(false);
        });
        刷新界面();
    }
    void OnDisable()
    {
        Launcher.SetBackAction(PvpControl.Instance.OnBackClicked);
    }
    void 刷新界面()
    {
        // The animator bool is written only when it differs from the system's open state.
        if (周赛开启动画.GetBool("open") != GameCenter.weekPVPSystem.IsOpen)
        {
            周赛开启动画.SetBool("open", GameCenter.weekPVPSystem.IsOpen);
        }
        刷新可用种族标志();
        // While closed the button is greyed with `UITool.DisColor` and stops taking clicks.
        挑战按钮.image.material = GameCenter.weekPVPSystem.IsOpen ? null : UITool.DisColor;
        挑战按钮.enabled = GameCenter.weekPVPSystem.IsOpen;
        胜利次数.text = LanguageTool.GetTextByKey("周赛胜场数显示", GameCenter.weekPVPSystem.WinCount.ToString());
        if (GameCenter.weekPVPSystem.IsOpen)
        {
            开放时间.text = string.Empty;
        }
        else
        {
            // `Update` rewrites `倒计时` every frame anyway; only the schedule text is rebuilt here.
            倒计时.text = string.Empty;
            刷新开放时间提示();
        }
    }

    private void 刷新可用种族标志()
    {
        foreach (Image image in 种族标记)
        {
            image.gameObject.SetActive(false);
        }
        // The enum's integer value is used as the index into `种族标记`, so the array needs an entry
        // at each value other than none and 无.
        foreach (种族枚举 item in Enum.GetValues(typeof(种族枚举)))
        {
            if (item == 种族枚举.none || item == 种族枚举.无)
                continue;
            种族标记[(int)item].sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + (int)item + "_L");
            种族标记[(int)item].gameObject.SetActive(true);
            bool 可用 = !GameCenter.weekPVPSystem.Forbidden.Contains((int)item);
            Color c = 种族标记[(int)item].color;
            // Forbidden races keep their mark active but at alpha 0, so they are invisible while
            // still holding their place in the layout.
            c.a = 可用 ? 1 : 0;
            种族标记[(int)item].color = c;

        }
    }

    /// <summary>
    /// Groups the configured open hours by weekday and merges consecutive hours into ranges, where
    /// each hour counts as a one-hour slot. Example: hours 20, 21, 23 give "20:00~22:00
    /// ,23:00~24:00". At 21, next equals 21 and nothing is written. At 23, next is 22, which closes
    /// the range and opens a new one.
    /// </summary>
    void 刷新开放时间提示()
    {
        Dictionary<DayOfWeek, List<int>> dic = new Dictionary<DayOfWeek, List<int>>();
        foreach (var item in GameDatas.clientGameData.周赛开放时间设定.开放时间)
        {
            if (!dic.ContainsKey(item.开放日))
            {
                dic.Add(item.开放日, new List<int>());
            }
            dic[item.开放日].Add(item.开放UTC小时);
        }
        开放时间.text = LanguageTool.GetTextByKey("周赛开放时间为") + Environment.NewLine;
        foreach (var kv in dic)
        {
            kv.Value.Sort();
            开放时间.text += LanguageTool.GetTextByKey(kv.Key.ToString()) + ":";

            List<int> temp = new List<int>();
            for (int i = 0; i < kv.Value.Count; i++)
            {
                var hour = kv.Value[i];
                if (temp.Count == 0)
                {
                    开放时间.text += hour + ":00~";
                }
                else
                {
                    int next = (temp[temp.Count - 1] + 1);
                    if (next != hour)
                    {
                        temp.Clear();
                        开放时间.text += next + ":00 ,";
                        开放时间.text += hour + ":00~";
                    }
                }
                temp.Add(hour);
            }
            // `temp` is never empty here, because a day's list is only created when an hour is
            // added to it.
            int end = (temp[temp.Count - 1] + 1);

            开放时间.text += end + ":00";
        }
    }
    /// <summary>
    /// Shows the reward canvas and window and hides every optional element, so each popup starts
    /// blank.
    /// </summary>
    void 初始化奖励窗口()
    {
        周赛奖励Canvas.SetActive(true);
        奖励窗口.SetActive(true);
        胜利显示.SetActive(false);
        粉尘奖励ICON.transform.parent.gameObject.SetActive(false);
        金币奖励ICON.transform.parent.gameObject.SetActive(false);
        奖品数量.text = string.Empty;
        卡牌奖励.transform.parent.gameObject.SetActive(false);
        种族复活.gameObject.SetActive(false);
        淘汰种族1.gameObject.SetActive(false);
        淘汰种族2.gameObject.SetActive(false);
    }
    void 消息处理_周赛战斗结果(MemoryStream data)
    {
        var msg = Serializer.Deserialize<消息_周赛战斗结果>(data);
        周赛战斗结果缓存 = msg;
    }
    /// <summary>
    /// On a loss, each newly forbidden race is hidden by setting its mark's alpha to 0; the colour
    /// of mark 0 is used as the base. A revived race (`Relive` &gt;= 0) is taken out of `Forbidden`
    /// and set back to alpha 1.
    /// </summary>
    public void 周赛战斗结算()
    {
        if (GameCenter.weekPVPSystem.IsWin)
        {
            Player.RefreshCardsWinRecord();
            StartCoroutine(获胜奖励提示());
        }
        else
        {
            var colorBackUp = 种族标记[0].color;
            foreach (var item in GameCenter.weekPVPSystem.NewForbidden)
            {
                GameCenter.weekPVPSystem.Forbidden.Add(item);
                colorBackUp.a = 0;
                种族标记[item].color = colorBackUp;
            }
            StartCoroutine(淘汰种族提示(GameCenter.weekPVPSystem.NewForbidden));
            if (GameCenter.weekPVPSystem.Relive >= 0)
            {
                GameCenter.weekPVPSystem.Forbidden.Remove(GameCenter.weekPVPSystem.Relive);
                colorBackUp.a = 1;
                种族标记[GameCenter.weekPVPSystem.Relive].color = colorBackUp;
                StartCoroutine(复活种族提示(GameCenter.weekPVPSystem.Relive));
            }
        }
        周赛战斗结果缓存 = null;
    }
    void 消息处理_周赛排名奖励(MemoryStream data)
    {
        var msg = Serializer.Deserialize<消息_周赛排名奖励>(data);
        周赛奖励缓存 = msg;

        // A best rank of 0 means none is recorded yet. Otherwise a lower number is better.
        // Example: best 5 and new 3 gives 3.
        if (Player.玩家数据.周赛最佳名次 == 0 || Player.玩家数据.周赛最佳名次 > msg.名次)
        {
            Player.玩家数据.周赛最佳名次 = msg.名次;
        }
        switch (msg.名次)
        {
            case 1:
                ++Player.玩家数据.周赛冠军次数;
                break;
            case 2:
                ++Player.玩家数据.周赛亚军次数;
                break;
            case 3:
                ++Player.玩家数据.周赛季军次数;
                break;
            default:
                break;
        }

        // When the player reached battle from another page, payout is deferred and `周赛发奖` must be
        // called later. It uses the cached message.
        if (GameMainSystem.战斗前页面 != 战斗前页面类型.None)
        {
            是否领取周赛奖励 = false;
        }
        else
        {
            是否领取周赛奖励 = true;
            周赛发奖();
        }
    }
    public void 周赛发奖()
    {
        // Starting a new week: all race bans are lifted and this week's wins are stored as the
        // previous week's.
        GameCenter.weekPVPSystem.Forbidden.Clear();
        Player.玩家数据.上周赛获胜次数 = GameCenter.weekPVPSystem.WinCount;
        if (周赛界面.activeSelf)
        {
            刷新界面();
        }
        StartCoroutine(排名奖励提示(周赛奖励缓存));
    }
    /// <summary>
    /// Gold is granted while its popup is shown. Dust and each card then wait until the canvas has
    /// been closed, and each gets its own popup. The currency or card is granted as that popup
    /// appears.
    /// </summary>
    IEnumerator 排名奖励提示(消息_周赛排名奖励 msg)
    {
        初始化奖励窗口();
        奖励说明.text=string.Format(LanguageTool.GetTextByKey("周赛获得排名{0}奖励"),msg.名次);
        if (msg.金币 > 0)
        {
            金币奖励ICON.transform.parent.gameObject.SetActive(true);
            奖品数量.text = Player.显示金币加成文本(msg.金币);
            Player.增加金币(msg.金币);
        }
        if (msg.粉尘 > 0)
        {
            while (周赛奖励Canvas.activeSelf)
            {
                yield return 0;
            }
            初始化奖励窗口();
            粉尘奖励ICON.transform.parent.gameObject.SetActive(true);
            奖品数量.text =  Player.显示粉尘文本(msg.粉尘);
            Player.增加粉尘(msg.粉尘);
        }
        if (msg.卡 != null)
        {
            foreach (var cardId in msg.卡)
            {
                while (周赛奖励Canvas.activeSelf)
                {
                    yield return 0;
                }
                初始化奖励窗口();
                卡牌奖励.transform.parent.gameObject.SetActive(true);
                卡牌奖励.Refresh(cardId, 0);
                Player.获得卡牌(cardId, 1);
            }
        }
    }
    IEnumerator 获胜奖励提示()
    {
        初始化奖励窗口();
        胜利显示.SetActive(true);
        奖励说明.text = LanguageTool.GetTextByKey("周赛获胜");

        // Only the first entry of `WinReward` is displayed.
        胜利增加金币.text = Player.显示金币加成文本(GameCenter.weekPVPSystem.WinReward[0].RewardNumber);
        当前勋章数量.text = string.Format(LanguageTool.GetTextByKey("当前勋章数"),GameCenter.weekPVPSystem.WinCount);
        while (周赛奖励Canvas.activeSelf)
        {
            yield return 0;
        }
        // The tween and the updated win count run only after the player closes the win popup.
        胜利次数增加动画.Play(true);
        胜利次数.text = LanguageTool.GetTextByKey("周赛胜场数显示", GameCenter.weekPVPSystem.WinCount.ToString());
    }
    IEnumerator 复活种族提示(int 复活种族)
    {
        while (周赛奖励Canvas.activeSelf)
        {
            yield return 0;
        }
        初始化奖励窗口();
        奖励说明.text = LanguageTool.GetTextByKey("周赛种族复活");
        种族复活.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + 复活种族 + "_L");
        种族复活.gameObject.SetActive(true);
    }
    IEnumerator 淘汰种族提示(List<int> 淘汰种族)
    {
        // Waits on the window rather than the canvas. It then shows `淘汰种族[0]` and `[1]`, so the
        // list needs at least two entries.
        while (奖励窗口.activeInHierarchy)
        {
            yield return 0;
        }
        初始化奖励窗口();
        奖励说明.text = LanguageTool.GetTextByKey("周赛种族被淘汰");
        淘汰种族1.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + 淘汰种族[0] + "_L");
        淘汰种族1.gameObject.SetActive(true);
        淘汰种族2.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + 淘汰种族[1] + "_L");
        淘汰种族2.gameObject.SetActive(true);
    }
    void 挑战()
    {
        // Matches with the deck at `Player.当前套牌编号`. The loading indicator started here is ended in
        // `消息处理_匹配周赛结果`.
        GameCenter.pvpSystem.MatchPvp(FightType.PVP周赛,Player.PlayerData.DeckList[Player.当前套牌编号].GroupId);
        MessageTipControl.Instance.BeginLoading();
    }
    public GameObject 活动界面;
    public GameObject 奖励窗口;
    public Text 奖励说明;
    public Image 粉尘奖励ICON;
    public Image 金币奖励ICON;
    public Text 奖品数量;
    public UICardCommonForm 卡牌奖励;
    public Image 种族复活;
    public Image 淘汰种族1;
    public Image 淘汰种族2;
    
    public 消息_周赛战斗结果 周赛战斗结果缓存;
    public TweenScale 胜利次数增加动画;
    public GameObject 胜利显示;
    public Text 胜利增加金币;
    public Text 当前勋章数量;
    public GameObject 匹配中信息窗口;
    public Text 匹配中信息;
    public Text 匹配倒计时;

    void 消息处理_匹配周赛结果(MemoryStream data)
    {
        MessageTipControl.Instance.EndLoading();
        var msg = Serializer.Deserialize<匹配周赛结果>(data);
        // 成功 records the weekly match as the pre-battle page and hides the screens. 成功进入匹配 shows
        // the searching window and starts its countdown. Any other result is reported by its enum
        // name.
        switch (msg)
        {
            case 匹配周赛结果.成功:
                GameMainSystem.战斗前页面 = 战斗前页面类型.周赛;
                活动界面.SetActive(false);
                周赛界面.SetActive(false);
                匹配中信息窗口.SetActive(false);
                break;
            case 匹配周赛结果.成功进入匹配:
                匹配中信息.text = LanguageTool.GetTextByKey("搜索对手...");
                匹配中信息窗口.SetActive(true);
                StartCoroutine(UpdateMatchTime());
                break;
            default:
                匹配中信息窗口.SetActive(false);
                MessageBox.ShowMessage("提示", "匹配周赛结果_" + msg);
                break;
        }
    }
    IEnumerator UpdateMatchTime()
    {
        // The deadline is the configured limit in seconds from now.
        DateTime dtMatchTime = DateTime.Now.AddSeconds(GameDatas.clientGameData.周赛匹配时间上限);
        while (匹配中信息窗口.activeSelf)
        {

            // The cast truncates, so the first value shown may be one below the limit. The loop
            // ends when the window is hidden or, after writing the timeout text, when time runs
            // out.
            var t = (int)(dtMatchTime - DateTime.Now).TotalSeconds;
            if (t > 0)
            {
                匹配倒计时.text = string.Format(LanguageTool.GetTextByKey("匹配预计时间"), ("<color=#fff45c>" + t + "</color>"));
            }
            else
            {
                匹配倒计时.text = LanguageTool.GetTextByKey("匹配对手超时");
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }
    /// <summary>
    /// Depends on `me`, so an instance must already have run Awake.
    /// </summary>
    internal static void 返回活动界面()
    {
        me.周赛界面.SetActive(true);
        me.刷新界面();
    }
    public void 放弃匹配_OnClick()
    {
        Network.Instance.GSLink.SendMsg(MsgType.C2S_放弃周赛匹配, 0);
        MessageTipControl.Instance.BeginLoading();
    }
    public GameObject PrefabRankItem;
    public Transform RankContent;
    public Transform DeckSelectContent;
    public Transform AwardContent;
    public GameObject PrefabAwardItem;
    List<RankTourItem> RankList = new List<RankTourItem>();
    public void 显示周赛排行榜(List<排行榜单位> record)
    {
        // When `UITool` rejects showing the leaderboard, every row is hidden and a hint text takes
        // its place.
        if (!UITool.计算是否可显示周赛排行榜())
        {
            for (int i = 0; i < RankList.Count; i++)
            {
                RankList[i].gameObject.SetActive(false);
            }
            周赛排行榜提示.enabled = true;
            周赛排行榜提示.text = LanguageTool.GetTextByKey("周赛榜单提示");
            return;
        }
        周赛排行榜提示.enabled = false;
        for (int i = 0; i < record.Count; i++)
        {
            // Adds at most one row per entry, so the pool ends at least as large as `record`.
            // Ranks are 1-based, and surplus rows are hidden below.
            if (RankList.Count < record.Count)
            {
                GameObject tempObj = Instantiate(PrefabRankItem);
                tempObj.transform.SetParent(RankContent);
                tempObj.transform.localScale = Vector2.one;
                RankTourItem pInfo = tempObj.GetComponent<RankTourItem>();
                RankList.Add(pInfo);
            }

            RankList[i].Refresh(record[i].名称, record[i].分数, i + 1);
            RankList[i].gameObject.SetActive(true);
        }
        for (int i = record.Count; i < RankList.Count; i++)
        {
            RankList[i].gameObject.SetActive(false);
        }
    }
    void Update()
    {
        if (GameCenter.weekPVPSystem.IsOpen)
        {
            // `OpenTime` is read as whole seconds.
            var ts = new TimeSpan(0, 0, (int)GameCenter.weekPVPSystem.OpenTime);
            // Only two or more full hours use h:m:s. Below that, total minutes are shown, so 5400
            // s displays as "90:0". Seconds are not zero-padded.
            if (ts.Hours > 1)
            {
                倒计时.text = string.Format(LanguageTool.GetTextByKey("本轮倒计时") + "{3}{0}:{1}:{2}", ts.Hours, ts.Minutes, ts.Seconds, Environment.NewLine);
            }
            else
            {
                倒计时.text = string.Format(LanguageTool.GetTextByKey("本轮倒计时") + "{2}{0}:{1}", (int)ts.TotalMinutes, ts.Seconds, Environment.NewLine);
            }
        }
        else
        {
            var ts = new TimeSpan(0, 0, (int)GameCenter.weekPVPSystem.OpenTime);
            // Over 24 hours or negative counts as not an open day, and the weekly schedule text is
            // shown instead. Otherwise `ts.Hours` stays under 24, so h:m:s is complete.
            if (ts.TotalHours > 24 || ts.TotalHours < 0)
            {
                开放时间.enabled = true;
                倒计时.text = LanguageTool.GetTextByKey("未到周赛开放日");
            }
            else
            {
                开放时间.enabled = false;
                倒计时.text = string.Format(LanguageTool.GetTextByKey("下轮倒计时") + "{3}{0}:{1}:{2}", ts.Hours, ts.Minutes, ts.Seconds, Environment.NewLine);
            }
        }
    }

    //选牌组
    public void ShowDeckList()
    {
        GameMain.Instance.ShowDeckList(DeckSelectContent);
    }

    /// <summary>
    /// Rebuilds the award rows from the novice or the regular tier table, depending on the account.
    /// Each row receives the previous tier's `最低名次` as its starting rank. Example: tiers ending at
    /// 1, 3 and 10 receive 0, 1 and 3.
    /// </summary>
    public void 初始化排名奖励()
    {
        int lastRank = 0;
        int cnt=Player.玩家数据.新手账号 ? GameDatas.clientGameData.周赛新手排名奖励配置.Length : GameDatas.clientGameData.周赛排名奖励配置.Length;
        for (int i = 0; i < tempObjs.Count; i++)
        {
            Destroy(tempObjs[i]);
        }
        tempObjs.Clear();
        for (int i = 0; i < cnt; i++)
        {
            GameObject tempObj = Instantiate(PrefabAwardItem);
            tempObj.transform.SetParent(AwardContent);
            tempObj.transform.localScale = Vector2.one;
            周赛排名奖励 item = Player.玩家数据.新手账号 ? GameDatas.clientGameData.周赛新手排名奖励配置[i] : GameDatas.clientGameData.周赛排名奖励配置[i];
            tempObj.GetComponent<weekAwardItem>().Refresh(item, lastRank);
            lastRank = item.最低名次;
            tempObjs.Add(tempObj);
        }
    }

    /// <summary>
    /// Rows created by `初始化排名奖励`, destroyed on its next call.
    /// </summary>
    private List<GameObject> tempObjs = new List<GameObject>();
    public void OpenLadder()
    {
        Network.Instance.GSLink.SendMsg(MsgType.C2S_查询周赛排行榜, 0);
    }
    private static UnityEngine.Events.UnityAction xm;

}
