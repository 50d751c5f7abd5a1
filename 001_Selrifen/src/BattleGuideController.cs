/*
 * Runs a scripted tutorial battle locally by building the same message objects the battle system
 * consumes and feeding them in step by step. SetGuideStageBean must come first: it loads a guide
 * config row by id, fills the opening player info and sets the step to BattleStart. 初始战场部署 then
 * turns the row's JSON array fields into the starting round state and the enemy's per-round plays.
 * OnUpdate runs a state machine over `type` while 有消息 is true and hands each prepared message to
 * GameCenter.battleSystem. UasCard and ClickEndTrunBu set the next step from player input, and
 * SetSuspend freezes OnUpdate and advances the pause list.
 */
using RalsaRaDate = RalsaRa;
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// One scripted enemy play: a card id and the board cell it goes to.
/// </summary>
public class EnemyV
{
    /// <summary>
    /// Card id; RoundDeckRecord plays no card for an entry whose id is zero or negative.
    /// </summary>
    public int id;
    /// <summary>
    /// Board cell; (-1, -1) when the config entry gave only a card id.
    /// </summary>
    public Vect v;

    public EnemyV() {

    }

    public EnemyV(int k,Vect v)
    {
        id = k;
        this.v = v;
    }
}
public class BattleGuideController : Singleton<BattleGuideController>
{
    /// <summary>
    /// Config row for the running guide; null until SetGuideStageBean finds one. Its string fields
    /// hold JSON arrays that are re-parsed on each use.
    /// </summary>
    private T_guideStageBean guideBean;
    /// <summary>
    /// Current step of the OnUpdate state machine; every step except None hands something to the
    /// battle system.
    /// </summary>
    public 战斗指引流程 type = 战斗指引流程.None;
    /// <summary>
    /// Invoked by SetSuspend only when suspending.
    /// </summary>
    private Callback _callBack;
    /// <summary>
    /// While true, OnUpdate returns at once, so battle time and queued steps are frozen.
    /// </summary>
    public bool IsSuspend = false;
    /// <summary>
    /// Entry of the config's Pause_unit array at pauseIndex.
    /// </summary>
    public int AttackID = 0;
    public int ManaInitValue = 0;
    //初始战场信息
    private ResBoxerInfoMessage pcd = new ResBoxerInfoMessage();
    private ResRoundInfoMessage battleState = new ResRoundInfoMessage();
    public bool IsBattleGuide = false;

    //记录首次我方使用的卡牌
    Deploy my卡牌使用方案 = new Deploy();
    //记录下敌方本回合使用的卡牌
    public Map<int, List<EnemyV>> EnemyVect = new Map<int, List<EnemyV>>();
    //记录本回合的部署方案
    ResDeployInfoMessage 记录 = new ResDeployInfoMessage();

    int cardGuid = 0;
    public bool 有消息 = true;
    /// <summary>
    /// Position in Pause_unit; reset to 0 by SetGuideStageBean.
    /// </summary>
    private int pauseIndex = 0;
    public void SetSuspend(bool suspend)
    {
        // The index advances on every call, resume included. Example: Pause_unit "[5,7]" gives
        // AttackID 5 at setup, 7 after the first call, and stays 7 once the index passes the end.
        // A one-entry array never changes AttackID.
        pauseIndex++;
        if (JSON.Parse(guideBean.Pause_unit).AsArray.Count > 1 && pauseIndex < JSON.Parse(guideBean.Pause_unit).AsArray.Count)
        {
            AttackID = JSON.Parse(guideBean.Pause_unit).AsArray[pauseIndex].AsInt;
        }
        IsSuspend = suspend;
        // The callback fires only on suspend, after IsSuspend is already set.
        if (suspend && _callBack != null)
        {
            _callBack();
        }
    }
    /// <summary>
    /// 输入指引表述的Id
    /// </summary>
    /// <param name="id"></param>
    public void SetGuideStageBean(string id, Callback call = null)
    {
        // Clears the per-guide pause state and callback before the lookup. A missing config logs
        // and returns, leaving IsBattleGuide and type as they were.
        pauseIndex = 0;
        _callBack = call;
        guideBean = null;
        guideBean = SrcFactory.t_guideStageContainer.GetBean(id);
        if (guideBean == null)
        {
            FLogger.LogError(LanguageTool.GetTextByKey("未找到当前战斗指引配置"));
            return;
        }
        IsBattleGuide = true;
        //先初始化初始信息
        //先确定玩家基本信息
        #region //初始化玩家信息
        {
            //初始化玩家信息
            JSONArray array = JSON.Parse(guideBean.Initial_hand).AsArray;
            // Boxer1 is the local player, named from Player data. CardNum is 1 when the first
            // Initial_hand entry is positive, otherwise 0.
            pcd.Boxer1 = new BoxerInfo();
            pcd.Boxer1.BoxerId = Player.PlayerData.PlayerId;
            pcd.Boxer1.ShowInfo = new ShowInfo();
            pcd.Boxer1.ShowInfo.Name = Player.名称;
            if (array[0].AsInt > 0)
            {
                pcd.Boxer1.CardNum = 1;
            }
            else
            {
                pcd.Boxer1.CardNum = 0;
            }
            pcd.Boxer1.ShowInfo.Country = 0;
            pcd.Boxer1.ShowInfo.Head = 1;
            pcd.Boxer1.Ai = 0;
            pcd.Boxer1.Rank = 0;
            pcd.Boxer1.Random = 0;
            array = JSON.Parse(guideBean.Initial_hand_enemy).AsArray;
            // Boxer2 is the scripted opponent, with Ai 1 against the player's 0. Its name is the
            // localized text of Enemy_name.
            pcd.Boxer2 = new BoxerInfo();
            pcd.Boxer2.ShowInfo = new ShowInfo();
            pcd.Boxer2.ShowInfo.Name = LanguageTool.GetTextByKey(guideBean.Enemy_name);
            if (array.Count > 0 && array[0].AsInt > 0)
            {
                pcd.Boxer2.CardNum = 1;
            }
            else
            {
                pcd.Boxer2.CardNum = 0;
            }
            pcd.Boxer2.ShowInfo.Country = -1;
            pcd.Boxer2.ShowInfo.Head = 1;
            pcd.Boxer2.Ai = 1;
            pcd.Boxer2.Rank = 0;
            pcd.Boxer2.Random = 0;
            pcd.LiuXing = 0;
        }
        #endregion
        // Makes the next OnUpdate pass pcd to InitPlayerInfo. AttackID starts from Pause_unit[0].
        type = 战斗指引流程.BattleStart;
        AttackID = JSON.Parse(guideBean.Pause_unit).AsArray[pauseIndex].AsInt;
    }
    #region //初始战场信息配置
    /// <summary>
    /// Builds battleState, which OnUpdate hands over at the InitDeck step, so this must run after
    /// SetGuideStageBean. Initial_hand_our entries are [cardId, x, y] and become fighters with the
    /// card's base life, e.g. [[101,2,3]] gives fighter 101 at X 2, Y 3.
    /// </summary>
    public void 初始战场部署()
    {
        if (guideBean == null)
        {
            FLogger.LogError(LanguageTool.GetTextByKey("未找到当前战斗指引配置"));
            return;
        }
        battleState.Fighters = new List<BaseFighter>();
        JSONArray array;
        if (guideBean.Initial_hand_our != null)
        {
            array = JSON.Parse(guideBean.Initial_hand_our).AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    CardInfo card = UITool.GetCardInfo(DBtools.GetCardMod(array[i][0].AsInt)); ;
                    BaseFighter fighter = new BaseFighter();
                    fighter.Id = array[i][0].AsInt;
                    fighter.Hp = card.生命;
                    fighter.X = array[i][1].AsInt;
                    fighter.Y = array[i][2].AsInt;
                    battleState.Fighters.Add(fighter);
                }
            }
        }

        battleState.Boxer1 = new BoxerRoundInfo();
        battleState.Boxer1.CardsInHand = new List<Card>();
        battleState.Boxer1.Cards = new List<int>();
        // The hand's Guid is the array index and zero entries are skipped, so [11,0,12] yields
        // cards with Guid 0 and 2.
        array = JSON.Parse(guideBean.Initial_hand).AsArray;
        if (array != null)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i].AsInt > 0)
                {
                    Card card = new Card();
                    card.Id = array[i].AsInt;
                    card.Guid = i;
                    battleState.Boxer1.CardsInHand.Add(card);
                }
            }
        }

        if (guideBean.Our_card != null)
        {
            array = JSON.Parse(guideBean.Our_card).AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    battleState.Boxer1.Cards.Add(array[i].AsInt);
                }
            }
        }
        // CardsInLib shares the same List instance as Cards, so a later change to either list
        // shows in both.
        battleState.Boxer1.CardsInLib = battleState.Boxer1.Cards;

        battleState.Boxer2 = new BoxerRoundInfo();
        battleState.Boxer2.CardsInHand = new List<Card>();
        battleState.Boxer2.Cards = new List<int>();
        array = JSON.Parse(guideBean.Initial_hand_enemy).AsArray;
        if (array != null)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i].AsInt > 0)
                {
                    Card card = new Card();
                    card.Id = array[i].AsInt;
                    card.Guid = i;
                    battleState.Boxer2.CardsInHand.Add(card);
                }

            }
        }
        // Each Sequence_enemy element is one round's play, keyed by its index (round minus one).
        // [id] means no cell and [id,x,y] gives one. Example: [[0],[21,1,4]] stores key 0 → (0,
        // (-1,-1)) and key 1 → (21, (1,4)), and adds only 21 to Boxer2.Cards.
        EnemyVect.Clear();
        if (guideBean.Sequence_enemy != null)
        {
            array = JSON.Parse(guideBean.Sequence_enemy).AsArray;
            if (array != null)
            {
                List<EnemyV> list = null;
                EnemyV x = null;
                for (int i = 0; i < array.Count; i++)
                {
                    // Each element is serialized and parsed again to get it as a JSONArray.
                    JSONArray _DeployArray = JSON.Parse(array[i].ToString()).AsArray;
                     list = new List<EnemyV>();

                    if (_DeployArray.Count == 1)
                    {
                        Vect v = new Vect(-1, -1);
                        if(_DeployArray[0].AsInt > 0)
                        battleState.Boxer2.Cards.Add(_DeployArray[0].AsInt);
                        x = new EnemyV(_DeployArray[0].AsInt, v);
                    }
                    else
                    {
                        if (_DeployArray[0].AsInt > 0)
                            battleState.Boxer2.Cards.Add(_DeployArray[0].AsInt);

                        Vect v = new Vect(_DeployArray[1].AsInt,_DeployArray[2].AsInt);
                        x = new EnemyV(_DeployArray[0].AsInt, v);
                    }
                    list.Add(x);
                    EnemyVect.Add(i, list);
                }
            }
        }
        battleState.Boxer2.CardsInLib = battleState.Boxer2.Cards;

        // Same fixed seed as RoundDeckRecord uses, so every round runs on one seed.
        battleState.Seed = Convert.ToInt64("1958290069");
        battleState.Boxer1.Hp = guideBean.Initial_life_our;
        battleState.Boxer1.Mana = guideBean.Initial_power;
        // The UI's per-round mana maximum is set to the same starting power both boxers get.
        GameCenter.battleSystem.uiSys.本轮最大法力 = guideBean.Initial_power;
        battleState.Boxer2.Hp = guideBean.Initial_life_enemy;
        battleState.Boxer2.Mana = guideBean.Initial_power;
        ManaInitValue = guideBean.Initial_power;

        battleState.Index = 0;
        // Round is at least 1, or the battle system's current round if that is higher.
        battleState.Round = GameCenter.battleSystem.State.回合数>1? GameCenter.battleSystem.State.回合数:1;
        GameCenter.battleSystem.State.存在换牌阶段 = false;
        battleState.Areas = null;
        battleState.FightStep = 30;
        // Lets OnUpdate's loop run.
        有消息 = true;
    }
    #endregion
    /// <summary>
    /// Stores the player's deploy; the next OnUpdate confirms it in the UI and starts deployment.
    /// </summary>
    public void UasCard(Deploy 方案)
    {
        my卡牌使用方案 = 方案;
        type = 战斗指引流程.UsaCards;
        有消息 = true;
    }
    public void 确认取消部署(卡牌使用方案 部署方案, bool 对手使用 = false)
    {
    }
    /// <summary>
    /// Queues the end-of-deploy step; OnUpdate then sets the waiting phase and builds this round's
    /// record.
    /// </summary>
    public void ClickEndTrunBu()
    {
        type = 战斗指引流程.EndDeck;
        有消息 = true;
    }
    /// <summary>
    /// Builds the round record from the player's stored deploy plus the enemy's scripted play.
    /// Round N reads EnemyVect key N-1 and only while N does not exceed the number of scripted
    /// rounds. Example: round 2 with two entries uses key 1.
    /// </summary>
    public void RoundDeckRecord()
    {
        记录 = new ResDeployInfoMessage();
        记录.Round = GameCenter.battleSystem.State.回合数;
        记录.Seed = Convert.ToInt64("1958290069");
        记录.Deploys1 = new List<Deploy>();
        记录.Deploys1.Add(my卡牌使用方案);
        记录.ManaCard1 = new Card();
        记录.ManaCard1.Id = 0;
        记录.ManaCard2 = new Card();
        记录.ManaCard2.Id = 0;
        cardGuid++;
        // Past the last scripted round, or when the entry's id is not positive, Deploys2 stays
        // unset.
        if (GameCenter.battleSystem.State.回合数 <= EnemyVect.Count)
        {
            List<EnemyV> list = EnemyVect[GameCenter.battleSystem.State.回合数 - 1];
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].id > 0)
                    {
                        Deploy cardInfo = new Deploy();
                        cardInfo.CardId = list[i].id;
                        // Takes the battle system's running card serial and advances it.
                        cardInfo.Guid = GameCenter.battleSystem.State.卡牌流水号++;
                        cardInfo.Round = 记录.Round;
                        cardInfo.Fighter = 1;
                        cardInfo.X = list[i].v.X;
                        cardInfo.Y = list[i].v.Y;
                        // The list is created per entry, so it holds only the last positive entry.
                        // 初始战场部署 stores one entry per round.
                        记录.Deploys2 = new List<Deploy>();
                        记录.Deploys2.Add(cardInfo);
                    }
                }
            }
        }
        // OnUpdate's loop is still running when this is set, so the record is delivered in the
        // same frame.
        type = 战斗指引流程.EndDeckPhase;
    }

    protected override void OnInitialize()
    {
    }

    protected override void OnUninitialize()
    {
    }

    /// <summary>
    /// Per-frame driver. It advances battle time, syncs the mana UI and stops during the
    /// room-closed phase. It then drains queued steps, and a step that sets 有消息 true chains into
    /// the next step in the same frame.
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        if(IsSuspend)
        {
            return;
        }
        // Math.Min(1f, 0) is 0, so the first two arguments are both the frame's deltaTime.
        GameCenter.battleSystem.State.经过时间((Time.deltaTime + Math.Min(1f, 0)), Time.deltaTime, 3);
        // The mana UI is redrawn only when either player's remaining mana differs from the cached
        // pair, and the cache is updated first.
        if (GameCenter.battleSystem.uiSys.oldmana[0] != GameCenter.battleSystem.State.玩家状态[0].剩余法力 ||
            GameCenter.battleSystem.uiSys.oldmana[1] != GameCenter.battleSystem.State.玩家状态[1].剩余法力)
        {
            GameCenter.battleSystem.uiSys.oldmana[1] = GameCenter.battleSystem.State.玩家状态[1].剩余法力;
            GameCenter.battleSystem.uiSys.oldmana[0] = GameCenter.battleSystem.State.玩家状态[0].剩余法力;
            GameCenter.battleSystem.uiSys.更新法力UI(true);
        }
        if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.房间关闭阶段)
        {
            return;
        }
        // The "opponent thinking" hint shows only while in the waiting-for-opponent phase.
        GameCenter.battleSystem.uiSys.对方思考中提示.SetActive(GameCenter.battleSystem.State.当前阶段 == 游戏阶段.己方结束部署等待对手阶段);
        DateTime dt = DateTime.Now;
        if ((DateTime.Now - dt).TotalSeconds > 0.5)
        {
            Debug.LogError(DateTime.Now - dt);
        }
        while (有消息)
        {
            // Each pass hides the wait mask.
            GameCenter.battleSystem.uiSys.WaitMask.SetActive(false);
            switch (type)
            {
                case 战斗指引流程.None:
                    return;
                // Sends the opening player info, hides loading and chains straight into InitDeck.
                case 战斗指引流程.BattleStart:
                    //这里要给一的倒计时的弹窗
                    GameCenter.battleSystem.InitPlayerInfo(pcd);
                    GameCenter.battleSystem.uiSys.LoadingUI.SetActive(false);
                    type = 战斗指引流程.InitDeck;
                    有消息 = true;
                    break;
                // Applies the stored player deploy and starts deployment, then waits for the next
                // input.
                case 战斗指引流程.UsaCards:
                    GameCenter.battleSystem.uiSys.确认使用卡牌(my卡牌使用方案, false);
                    GameCenter.battleSystem.StartDeploy();
                    有消息 = false;
                    break;
                case 战斗指引流程.EndDeckPhase:
                    GameCenter.battleSystem.收到部署记录(记录);
                    有消息 = false;
                    break;
                // Sends the starting round state and fires the guide condition for round 1 start.
                // The machine then goes idle.
                case 战斗指引流程.InitDeck:
                    GameCenter.battleSystem.InitDeployInfo(battleState);
                    if (UIGuideManagerForm.Instance != null)
                    { UIGuideManagerForm.Instance.DoGuide(ConditionType.第N回合开始, 1); }
                    type = 战斗指引流程.None;
                    有消息 = false;
                    break;
                // Returns to menu if players are still awaited, marks the win, and moves to the
                // battle-end phase only for surrender or disconnect.
                case 战斗指引流程.BattleVictory:
                    if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.等待玩家加入阶段)
                    {
                        GameCenter.battleSystem.uiSys.返回菜单();
                    }
                    GameCenter.battleSystem.uiSys.已获胜 = true;
                    if (GameCenter.battleSystem.uiSys.结束原因 == BattleState.游戏结束原因.玩家投降
                      || GameCenter.battleSystem.uiSys.结束原因 == BattleState.游戏结束原因.对方掉线)
                    {
                        GameCenter.battleSystem.State.当前阶段 = 游戏阶段.战斗结束阶段;
                    }
                    有消息 = false;
                    break;
                // 有消息 stays true here, and RoundDeckRecord switches to EndDeckPhase, so the record
                // is delivered on the next loop pass.
                case 战斗指引流程.EndDeck:
                    GameCenter.battleSystem.State.当前阶段 = 游戏阶段.己方结束部署等待对手阶段;
                    GameCenter.battleSystem.uiSys.EndTurnButton.gameObject.SetActive(false);
                    RoundDeckRecord();
                    break;
            }

        }
        // Logs the frame's step processing time when it exceeds half a second.
        if ((DateTime.Now - dt).TotalSeconds > 0.5)
        {
            Debug.LogError(DateTime.Now - dt);
        }
    }


    protected override void OnLateUpdate(float deltaTime)
    {
    }

    protected override void OnFixedUpdate(float fixedDeltaTime)
    {
    }
}
