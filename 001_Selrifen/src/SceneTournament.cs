/*
 * Drives the tournament screen: it switches the list, event, rule and bonus panels under one
 * canvas, shows the vault (金库) event's open state and today's wins and losses, and handles server
 * replies for matchmaking, battle results and full-streak card grants. Control enters through
 * ShowTournamentList, then ShowTournament when a Tournament entry is clicked.
 * StartTournamentOnClick requests a match, and 消息处理_金库匹配结果 advances the private match state that
 * the UpdateMatchTime coroutine checks every second. The match button and the win/loss texts are
 * written by 按钮状态, RefreshTreasuryUI and the battle-result handler, so whichever runs last decides
 * what is shown. A full-streak card is stored when its message arrives and is shown only after the
 * result popup is closed through HideBonus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using ProtoBuf;

public class SceneTournament : MonoBehaviour
{
    /// <summary>
    /// Match progress. Only 匹配中 keeps UpdateMatchTime looping, and 放弃匹配_OnClick sends a cancel only
    /// in that state.
    /// </summary>
    private enum Tournament_Match_State
    {
        等待选牌,
        匹配中,
        未找到对手,
        等待对方就绪,
        等待对方超时,
        切换服务器,
        系统错误,
    }
    /// <summary>
    /// Static, so it keeps its value between screens. ShowTournament sets it, and ShowRule uses its
    /// name to build the rule text key.
    /// </summary>
    public static 赛事类型 当前赛事 = 0;
    public Canvas canvas;
    public Image imageTournamentList;
    public Image imageTournament;
    public Image imageRule;
    public Canvas canvasTournamentBonus;
    public Button buttonMatch;
    public Material bwMaterial;
    public Text textCountdown;
    public Text countDownTitle;
    public Text textName;

    //赛事-金库
    public Text textWin;
    public Text textLose;
    public Text textRule;
    public Tournament 金库活动;

    public GameObject gobonus;
    public Image AwardIcon;
    public Text titleText;
    public Text InfoText;
    public Text AwardNum;

    /// <summary>
    /// Set when the full-streak reward message arrives and cleared once ShowCard has shown the
    /// card.
    /// </summary>
    private bool _获得金库全胜;
    /// <summary>
    /// Card id from the full-streak reward. ShowCard puts 1024 in its place while it is still 0.
    /// </summary>
    private int _GetCardID;

    //匹配中
    Tournament_Match_State state = Tournament_Match_State.匹配中;
    public GameObject goMatch;
    public Text textPVP;
    public Text textPVP2;
    public Text textPVPButton;
    /// <summary>
    /// Deadline for the current search: the time of the reply plus 金库匹配时间上限 seconds.
    /// </summary>
    DateTime dtMatchTime;

    //本周排行
    public GameObject RankFace;
    public Transform RankContent;
    public Text MyNameText;
    public Text MyRankText;
    /// <summary>
    /// Pool of rank rows. 显示金库排行榜 grows it on demand and hides spare rows; it never destroys them.
    /// </summary>
    List<RankTourItem> RankList = new List<RankTourItem>();
    public GameObject PrefabRankItem;

    public List<Text> listText = new List<Text>();

    //倒计时同步服务器
    bool isSync = false;
    DateTime dtSyncTime;
    DateTime _refreshTime;//数据刷新时间
    TimeSpan ts;
    /// <summary>
    /// Assigned in Awake; Tournament.OnClick reaches this scene object through Instance.
    /// </summary>
    private static SceneTournament _instance;

    /// <summary>
    /// Localized countdown titles loaded in Start. UpdateTreasuryTime picks one depending on
    /// whether the vault is open.
    /// </summary>
    private string _未开放倒计时;
    private string _开放中倒计时;

    public GameObject GetCardPrefab;
    /// <summary>
    /// Last battle result as read from the server message.
    /// </summary>
    private bool _金库是否获胜;
    public static bool _是否在金库页面;

    private List<BattleDeck> Decks = new List<BattleDeck>();
    public Transform DeckSelectTram;

    /// <summary>
    /// Event entry animations. RefreshOpenState plays idle and sets the shader flag _active to 1
    /// only when the matching unlock condition holds.
    /// </summary>
    public Spine.Unity.SkeletonGraphic m_starOceanSG;
    public Spine.Unity.SkeletonGraphic m_treasurySG;
    public Spine.Unity.SkeletonGraphic m_boxTourSG;

    #region 单例模式
    public static SceneTournament Instance
    {
        get
        {
            return _instance ?? (_instance = new SceneTournament());
        }
    }

    void Awake()
    {
        _instance = this;
    }
    #endregion

    void Start()
    {
        // Everything starts hidden; ShowTournamentList is what opens the screen.
        canvas.gameObject.SetActive(false);
        imageTournamentList.gameObject.SetActive(false);
        imageTournament.gameObject.SetActive(false);

        _开放中倒计时 = LanguageTool.GetTextByKey("活动结束倒计时");
        _未开放倒计时 = LanguageTool.GetTextByKey("活动开放倒计时");

        // Paired with the unregister in OnDestroy, so the handler is removed together with this
        // object.
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UITreasuryPVPRefresh, RefreshTreasuryUI);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UITreasuryPVPRefresh, RefreshTreasuryUI);
    }

    void RefreshOpenState()
    {
        // Unlock conditions 10, 24 and 9 each choose between a looping idle with _active set to 1,
        // or an emptied track with _active set to 0, for their animation. BoxTour then refreshes
        // its own open state.
        if(Player.判断是否满足解锁条件(10))
        {
            m_starOceanSG.AnimationState.SetAnimation(0, "idle", true);
            m_starOceanSG.material.SetFloat("_active", 1);
        }
        else
        {
            // An empty animation with zero mix time clears track 0 at once and leaves the graphic
            // still.
            m_starOceanSG.AnimationState.SetEmptyAnimation(0, 0);
            m_starOceanSG.material.SetFloat("_active", 0);
        }

        if(Player.判断是否满足解锁条件(24))
        {
            m_treasurySG.AnimationState.SetAnimation(0, "idle", true);
            m_treasurySG.material.SetFloat("_active", 1);
        }
        else
        {
            m_treasurySG.AnimationState.SetEmptyAnimation(0, 0);
            m_treasurySG.material.SetFloat("_active", 0);
        }

        if(Player.判断是否满足解锁条件(9))
        {
            m_boxTourSG.AnimationState.SetAnimation(0, "idle", true);
            m_boxTourSG.material.SetFloat("_active", 1);
        }
        else
        {
            m_boxTourSG.AnimationState.SetEmptyAnimation(0, 0);
            m_boxTourSG.material.SetFloat("_active", 0);
        }

        BoxTour.me.RefreshIsOpen();

    }

    void Update()
    {
        // Rewrites the countdown every frame from the vault system's next open time.
        UpdateTreasuryTime();
    }

    //金库
    public void 金库状态刷新()
    {
        // Acts only while 金库活动 reports 未到开放时间. It then either asks the server for the open time or
        // writes the time left, and in both cases greys out the match button. Example: 1 day 3
        // hours left fills 倒计时天数 with 1 and 3; 2 h 5 m 9 s left shows 02:05:09.
        _refreshTime = DateTime.Now;
        if (金库活动.GetState() == Tournament.赛事状态.未到开放时间)
        {
            ts = 金库活动.StartTime - DateTime.Now;
            // A negative minutes part can only occur once StartTime lies in the past. The client
            // then marks a sync and asks the server for the open time.
            if (ts.Minutes < 0)
            {
                //向服务器同步开放时间
                isSync = true;
                dtSyncTime = DateTime.Now;
                Network.Instance.GSLink.SendMsg<int>(RalsaRa.MsgType.C2S_查询金库开放时间, 0);
            }
            else
            {
                if (ts.Days > 0)
                {
                    textCountdown.text = LanguageTool.GetTextByKey("倒计时天数", ts.Days, ts.Hours);
                }
                else
                {
                    textCountdown.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
                }
                countDownTitle.text = _未开放倒计时;//"活动开放倒计时";
            }
            按钮状态(false);
        }
    }
    //显示排行榜
    public void 显示金库排行榜(List<排行榜单位> record)
    {
        // Rows are reused. A prefab row is created only while the pool is shorter than the record
        // list, row i gets rank i + 1, and leftover rows are hidden. Example: with 5 rows pooled
        // and 3 records, rows 0–2 show ranks 1–3 and rows 3–4 are hidden.
        for (int i = 0; i < record.Count; i++)
        {
            if (RankList.Count < record.Count)
            {
                GameObject go = Instantiate(PrefabRankItem);
                go.transform.SetParent(RankContent);
                // Reparenting keeps the world scale, so the local scale is reset to keep the
                // prefab's size.
                go.transform.localScale = Vector2.one;
                RankTourItem item = go.GetComponent<RankTourItem>();
                RankList.Add(item);
            }
            RankList[i].Refresh(record[i].名称, record[i].分数, i + 1);
            RankList[i].gameObject.SetActive(true);
        }
        for (int i = record.Count; i < RankList.Count; ++i)
        {
            RankList[i].gameObject.SetActive(false);
        }
    }

    //显示与隐藏 赛事列表
    public void ShowTournamentList()
    {
        // Returns to the list view, enters vault PVP mode through the pvp system, refreshes the
        // entry animations and makes the back key close the list.
        isSync = false;
        imageRule.gameObject.SetActive(false);
        imageTournament.gameObject.SetActive(false);
        imageTournamentList.gameObject.SetActive(true);
        canvas.gameObject.SetActive(true);
        dtSyncTime = DateTime.Now;

        GameCenter.pvpSystem.EnterPVP(FightType.PVP金库);

        RefreshOpenState();

        Launcher.SetBackAction(HideTournamentList);

        Singleton<EventManager>.Instance.UnRegisterType(UIEventDefine.CloseMainForm);
    }

    /// <summary>
    /// 选择赛事
    /// </summary>
    /// <param name="类型"></param>
    public void ShowTournament(赛事类型 类型)
    {
        // The star-ocean event goes to its own systems and never shows imageTournament; every
        // other event continues to the vault panel setup.
        当前赛事 = 类型;
        imageRule.gameObject.SetActive(false);
        imageTournamentList.gameObject.SetActive(false);
        if (类型 == 赛事类型.远征星海)
        {
            PveTournament.Instance.GetAward();
            GameCenter.oceanStarSystem.SendRefreshStarOcean();
            return;
        }
        GameCenter.treasurePVPSystem.RequestWinTimes();

        textName.text = LanguageTool.GetTextByKey(当前赛事.ToString());
        textCountdown.text = string.Empty;
        DateTime dtNow = DateTime.Now;
        // RefreshDeck enables the button from unlock condition 2; the check below can grey it out
        // again, so these two steps must stay in this order.
        RefreshDeck();

        if(GameCenter.treasurePVPSystem.FailCount >= GameDatas.clientGameData.金库失败次数每日上限)
        {
            按钮状态(false);
        }

		imageTournament.gameObject.SetActive(true);
		canvas.gameObject.SetActive(true);
	}

	public void RefreshDeck()
    {
        // Restores the deck index that StartTournamentOnClick saved for this account and resets an
        // out-of-range value to 0. Example: a saved 4 with only 3 decks becomes deck 0. DeckList
        // must hold at least one deck, because index 0 is read in every case.
        Player.当前套牌编号 = PlayerPrefs.GetInt(ClientSetting.Account + "DeckIndex", 0);
        if (Player.当前套牌编号 >= Player.PlayerData.DeckList.Count || Player.当前套牌编号 < 0)
        {
            Player.当前套牌编号 = 0;
        }
        套牌 deck = Player.PlayerData.DeckList[Player.当前套牌编号];
        按钮状态(Player.判断是否满足解锁条件(2));
    }

    public void HideTournament()
    {
        // Returns from an event to the list. ShowTournamentList repeats the whole list setup,
        // including entering PVP mode.
        imageTournamentList.gameObject.SetActive(true);
        imageTournament.gameObject.SetActive(false);
        ShowTournamentList();
    }

    public void HideTournamentList()
    {
        // Clears the back action so the back key no longer targets this screen, hides the canvas
        // and the bonus canvas, and restores the main UI animation when GameMain exists.
        Launcher.SetBackAction(null);
        canvas.gameObject.SetActive(false);

        if (GameMain.Instance != null)
            GameMain.Instance.ShowMainUIAnima(true);

        canvasTournamentBonus.gameObject.SetActive(false);
    }

    public void ShowRule()
    {
        // The key is the current event's name plus 规则, for example 金库争夺规则 for the vault event.
        textRule.text = LanguageTool.GetTextByKey(当前赛事.ToString() + "规则");
        imageTournamentList.gameObject.SetActive(false);
        imageRule.gameObject.SetActive(true);
        imageTournament.gameObject.SetActive(false);
    }
    public void HideRule()
    {
        imageTournamentList.gameObject.SetActive(false);
        imageRule.gameObject.SetActive(false);
        imageTournament.gameObject.SetActive(true);
    }

    //消息
    public void 消息处理_金库开放时间(MemoryStream ms)
    {
    }

    public void 消息处理_获得金库全胜奖励(MemoryStream ms)
    {
        // Reads one int card id from the protobuf stream, credits the card and the streak count
        // locally, and keeps the id for ShowCard.
        _获得金库全胜 = true;
        Player.玩家数据.金库全胜次数++;
        int card_id = Serializer.Deserialize<int>(ms);
        Player.获得卡牌(card_id, 1);
        _GetCardID = card_id;
    }

    public void 判断是否金库全胜()
    {
        // The decision rests on the vault system's IsCompleteVictory flag, not on _获得金库全胜.
        if (GameCenter.treasurePVPSystem.IsCompleteVictory)
        {
            ShowCard();
        }
    }

    public void 消息处理_金库匹配结果(MemoryStream ms)
    {
        // Ends the loading indicator that StartTournamentOnClick started before acting on the
        // result.
        MessageTipControl.Instance.EndLoading();
        匹配金库结果 结果 = Serializer.Deserialize<匹配金库结果>(ms);
        switch (结果)
        {
            case 匹配金库结果.成功:
                textPVP.text = LanguageTool.GetTextByKey("进入赛场");
                textPVP2.text = string.Empty;
                // On success the pre-battle page is recorded as the vault page, the screen closes
                // and the match popup is hidden.
                GameMainSystem.战斗前页面 = 战斗前页面类型.金库;
                state = Tournament_Match_State.等待对方就绪;
                HideTournamentList();
                goMatch.SetActive(false);
                break;
            case 匹配金库结果.超时:
                state = Tournament_Match_State.未找到对手;
                textPVP.text = LanguageTool.GetTextByKey("未找到对手");
                textPVP2.text = string.Empty;
                break;
            case 匹配金库结果.胜利次数到上限:
                state = Tournament_Match_State.等待选牌;
                textPVP.text = LanguageTool.GetTextByKey("已被淘汰");
                textPVP2.text = string.Empty;
                // On this result the button is greyed out with bwMaterial and stays disabled until
                // something resets its state.
                buttonMatch.interactable = false;
                buttonMatch.image.material = bwMaterial;
                break;
            case 匹配金库结果.成功进入匹配:
                state = Tournament_Match_State.匹配中;
                textPVP.text = LanguageTool.GetTextByKey("搜索对手...");
                // This deadline drives the countdown in UpdateMatchTime, which ticks once per
                // second.
                dtMatchTime = DateTime.Now.AddSeconds(GameDatas.clientGameData.金库匹配时间上限);
                goMatch.SetActive(true);
                // The coroutine runs until state leaves 匹配中 or the deadline passes.
                StartCoroutine("UpdateMatchTime");
                break;
            case 匹配金库结果.匹配取消:
                UnityEngine.Debug.Log("匹配金库结果_" + 结果);
                break;
            default:
                // Any other result is shown as raw text in a message box.
                MessageBox.ShowMessage("提示", "匹配金库结果_"+结果, MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                break;
        }
    }

    public void 消息处理_金库战斗结果(MemoryStream ms)
    {
        // Reads a single bool. A win refreshes card records, adds one to today's wins and grants
        // 金库胜利奖励金币数量 gold. A loss adds one to today's losses and reports how many remain. Example:
        // with a limit of 3 and 2 losses, num is 1 and 金库失败 is filled with 1; with 3 losses, num
        // is 0, 金库失败完毕 shows and the button is greyed out.
        _金库是否获胜 = Serializer.Deserialize<bool>(ms);
        titleText.text = LanguageTool.GetTextByKey("战斗结果");
        if (_金库是否获胜)
        {
            Player.RefreshCardsWinRecord();
            Player.玩家数据.本日金库获胜次数++;
            Player.增加金币(GameDatas.clientGameData.金库胜利奖励金币数量);
            textWin.text = Player.玩家数据.本日金库获胜次数.ToString();//金库赢
            String text = Player.显示金币加成文本(GameDatas.clientGameData.金库胜利奖励金币数量);
            AwardNum.text = text;
            InfoText.text = LanguageTool.GetTextByKey("恭喜您获得了以下奖励");
            AwardNum.gameObject.SetActive(true);
        }
        else
        {
            _金库是否获胜 = false;
            Player.玩家数据.本日金库失败数++;
            AwardNum.gameObject.SetActive(false);
            int num = GameDatas.clientGameData.金库失败次数每日上限 - Player.玩家数据.本日金库失败数;
            if (num > 0)
            {
                InfoText.text = UITool.添加换行符(String.Format(LanguageTool.GetTextByKey("金库失败"), num));
            }
            else
            {
                InfoText.text = UITool.添加换行符(LanguageTool.GetTextByKey("金库失败完毕"));
                buttonMatch.interactable = false;
                buttonMatch.image.material = bwMaterial;
            }
            textLose.text = num.ToString();
        }
        // The result popup stays up until HideBonus, which then checks for a full-streak card.
        gobonus.SetActive(true);
    }

    public void ShowCard()
    {
        if (_GetCardID == 0)
        {
            _GetCardID = 1024;
        }
        // Shows the card on the bonus canvas and hides both the main game canvas and this screen's
        // canvas; HideTournamentList hides the bonus canvas later.
        this.canvasTournamentBonus.gameObject.SetActive(true);
        var card = Instantiate(GetCardPrefab);
        GameMain.Instance.GameMainCanvasObj.SetActive(false);
        card.transform.SetParent(this.canvasTournamentBonus.transform);
        card.transform.localScale = Vector3.one;
        card.transform.localPosition = Vector3.zero;
        GetCard cardScript = card.GetComponent<GetCard>();
        canvas.gameObject.SetActive(false);
        dCard cardMod = DBtools.GetCardMod(_GetCardID);
        cardScript.初始化(CustomResources.GetSpriteByName("Shop/3"), cardMod, true, 0);
        _获得金库全胜 = false;

    }

    /// <summary>
    /// 显示卡组列表
    /// </summary>
    public void ShowDeckList()
    {
        GameMain.Instance.ShowDeckList(DeckSelectTram, null);
    }

    public void StartTournamentOnClick()
    {
        // The deck index is saved first, so RefreshDeck restores it even when a check below
        // rejects the match. The checks run in this order: fewer than 30 cards, wins at 金库胜利次数上限,
        // losses at 金库失败次数每日上限. Only when all pass is the match requested and loading shown.
        PlayerPrefs.SetInt(ClientSetting.Account + "DeckIndex", Player.当前套牌编号);
        if (Player.PlayerData.DeckList[Player.当前套牌编号].Deck.Count < CardSystem.DeckMaxNum)
        {
            MessageBox.ShowMessage("提示", "卡牌不足无法挑战", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }

        if(GameCenter.treasurePVPSystem.WinCount >= GameDatas.clientGameData.金库胜利次数上限)
        {
            MessageBox.ShowMessage("提示", "金库登顶", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }

        if(GameCenter.treasurePVPSystem.FailCount >= GameDatas.clientGameData.金库失败次数每日上限)
        {
            MessageBox.ShowMessage("提示", "今日可失败次数已用完", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }

        GameCenter.pvpSystem.MatchPvp(FightType.PVP金库, Player.PlayerData.DeckList[Player.当前套牌编号].GroupId);
        MessageTipControl.Instance.BeginLoading();
    }

    IEnumerator UpdateMatchTime()
    {
        while (state == Tournament_Match_State.匹配中)
        {
            // Whole seconds left, cut toward zero; a deadline 9.7 s away shows 9. At 0 or below
            // the timeout text is shown and the loop ends.
            int remainTime = (int)(dtMatchTime - DateTime.Now).TotalSeconds;
            if (remainTime > 0)
            {
                textPVP2.text = string.Format(LanguageTool.GetTextByKey("匹配预计时间"), "<color=#fff45c>" + remainTime + "</color>");
            }
            else
            {
                textPVP2.text = LanguageTool.GetTextByKey("匹配对手超时");
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }
    public void 放弃匹配_OnClick()
    {
        // The cancel is sent only during 匹配中, but the popup is hidden in every state.
        if (state == Tournament_Match_State.匹配中)
        {
            Network.Instance.GSLink.SendMsg<int>(RalsaRa.MsgType.C2S_放弃金库匹配, 0);
        }
        goMatch.SetActive(false);
    }

    public void HideBonus()
    {
        gobonus.SetActive(false);
        imageTournament.gameObject.SetActive(true);
        // Runs after the result popup closes, so the card reward appears only once the results are
        // dismissed.
        判断是否金库全胜();
    }

    public void 金库结算()
    {
        canvas.gameObject.SetActive(true);
    }

    public void 隐藏赛事界面()
    {
        if(canvas.gameObject.activeInHierarchy)
        {
            canvas.gameObject.SetActive(false);
        }
    }

    #region 按钮状态

    public void 按钮状态(bool b)
    {
        // One flag sets the button's colour, its interactivity and both counters; when disabled
        // they show a white dash. The loss text is the allowance left, so a limit of 3 with 1 loss
        // shows 2. The counters come from Player.玩家数据, while RefreshTreasuryUI reads the vault
        // system's.
        buttonMatch.image.material = b ? null : bwMaterial;
        buttonMatch.interactable = b;
        textWin.text = b ? Player.玩家数据.本日金库获胜次数.ToString() : "<color=#ffffff>-</color>";
        textLose.text = b ? (GameDatas.clientGameData.金库失败次数每日上限 - Player.玩家数据.本日金库失败数).ToString() : "<color=#ffffff>-</color>";
    }

    public void RefreshTreasuryUI()
    {
        // Active only when the vault system reports open and unlock condition 24 holds. The next
        // open time and the open-minutes setting then go to 金库活动 so it rebuilds StartTime and
        // EndTime.
        bool isActive = GameCenter.treasurePVPSystem.IsOpen && Player.判断是否满足解锁条件(24);
        buttonMatch.image.material = isActive ? null : bwMaterial;
        buttonMatch.interactable = isActive;
        textWin.text = isActive ? GameCenter.treasurePVPSystem.WinCount.ToString() : "<color=#ffffff>-</color>";
        textLose.text = isActive ? (GameDatas.clientGameData.金库失败次数每日上限 - GameCenter.treasurePVPSystem.FailCount).ToString() : "<color=#ffffff>-</color>";

        金库活动.Refresh((int)GameCenter.treasurePVPSystem.NewbieOpenTime, GameDatas.clientGameData.金库开放时间设定.开放分钟数, GameCenter.treasurePVPSystem.IsOpen);
    }

    /// <summary>
    /// 刷新金库倒计时
    /// </summary>
    public void UpdateTreasuryTime()
    {
        // Both branches format the same NewbieOpenTime; only the title switches between the
        // closing and the opening countdown.
        if (GameCenter.treasurePVPSystem.IsOpen)
        {
            textCountdown.text = UITool.dateWeekTime((int)GameCenter.treasurePVPSystem.NewbieOpenTime);
            countDownTitle.text = _开放中倒计时;
        }
        else
        {
            textCountdown.text = UITool.dateWeekTime((int)GameCenter.treasurePVPSystem.NewbieOpenTime);
            countDownTitle.text = _未开放倒计时;
        }
    }
    #endregion 
}
