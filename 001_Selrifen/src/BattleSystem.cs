using System;
using System.Collections.Generic;

/// <summary>
/// The battle's link between the server messages, the rules engine (State) and the battle screen (uiSys).
/// State is built in Initialization, after GameCenter.battleSystem is set, because BattleStateClient reads it.
/// </summary>
public class BattleSystem
{
    public static bool IsOpenLogUp;

    public BattleStateClient State;
    public BattleUI_Sys uiSys;
    public RandomFactory randomFactory = new RandomFactory(0);
    public FightType fightType;
    public long FightId;
    public List<int> msgType = new List<int>();
    public int 本机玩家编号;
    public playBattleData 本地玩家数据;
    public playBattleData 敌对玩家数据;
    public bool isBattleBreak;

    public void Initialization()
    {
        UnInitialization();
    }

    public void UnInitialization()
    {
        State = new BattleStateClient();
        msgType.Clear();
        isBattleBreak = false;
        设置本机玩家(0);
    }

    public void Update()
    {
        if (State.当前阶段 == 游戏阶段.部署阶段)
        {
            Singleton<EventManager>.Instance.Broadcast<float>(UIEventDefine.UIDeployRemainingTime, State.部署剩余时间);
        }
    }

    void 设置本机玩家(int index)
    {
        本机玩家编号 = index;
        本地玩家数据 = State.玩家状态[index];
        敌对玩家数据 = State.玩家状态[1 - index];
    }

    public void OnEnterFight()
    {
        GameMain.Instance.进入战场();
    }

    public void OnReconnectFight(ResReconnectFightMessage msg)
    {
        UnInitialization();
        isBattleBreak = true;
        GameMain.Instance.进入战场();
    }

    public void InitPlayerInfo(ResBoxerInfoMessage msg)
    {
        BoxerInfo[] boxers = { msg.Boxer1, msg.Boxer2 };
        for (int i = 0; i < 2; i++)
        {
            BoxerInfo b = boxers[i];
            playBattleData p = State.玩家状态[i];
            p.名称 = b.ShowInfo.Name;
            p.头像 = b.ShowInfo.Head;
            p.国旗 = b.ShowInfo.Country;
            p.段位 = b.Rank;
            p.套牌种族1 = (种族枚举)b.Race1;
            p.套牌种族2 = (种族枚举)b.Race2;
            p.是AI = b.Ai != 0;
            p.playerID = b.BoxerId;
            p.随机抓牌 = b.Random != 0;
            p.初始手牌数 = b.CardNum;
            p.流星拳赛 = msg.LiuXing != 0;
        }
        设置本机玩家(msg.Boxer2.BoxerId == Player.PlayerData.PlayerId ? 1 : 0);
        State.Logdebug("玩家信息  本机玩家编号 == ", 本机玩家编号);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBattleInitInfo);
    }

    /// <summary>
    /// A whole snapshot: battle start, reconnect, tutorial and every replay round. Areas are the frozen
    /// cells as X * 3 + Y.
    /// </summary>
    public void InitDeployInfo(ResRoundInfoMessage msg)
    {
        设置本机玩家(msg.Index);
        uiSys.清空战场();
        State.回合数 = msg.Round;
        State.当前阶段 = (游戏阶段)msg.FightStep;
        State.阶段经过时间 = 0;
        randomFactory = new RandomFactory(msg.Seed);
        BoxerRoundInfo[] rounds = { msg.Boxer1, msg.Boxer2 };
        List<手牌>[] hands = { new List<手牌>(), new List<手牌>() };
        int 流水号 = 0;
        for (int i = 0; i < 2; i++)
        {
            playBattleData p = State.玩家状态[i];
            p.生命 = rounds[i].Hp;
            p.剩余法力 = rounds[i].Mana;
            p.本轮法力 = rounds[i].Mana;
            p.Deck = new List<int>(rounds[i].Cards);
            p.CardInLib = new List<int>(rounds[i].CardsInLib);
            p.固定抓牌顺序 = Math.Max(0, p.Deck.Count - p.CardInLib.Count);
            p.本轮部署方案.Clear();
            p.本轮烧卡 = null;
            foreach (Card c in rounds[i].CardsInHand)
            {
                hands[i].Add(new 手牌 { ID = c.Id, GUID = c.Guid, 暴露 = c.Visible != 0, 费用修正 = c.ReviseCost, 永久费用修正 = c.ReviseCostForever });
                流水号 = Math.Max(流水号, c.Guid + 1);
            }
        }
        // every card drawn so far took a number, played or not
        State.卡牌流水号 = Math.Max(流水号, State.玩家状态[0].固定抓牌顺序 + State.玩家状态[1].固定抓牌顺序);
        State.冰封格数 = 0;
        State.双方冰封格数 = new int[2];
        for (int x = 0; x < 6; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                State.格子状态[x, y] = 格子状态枚举.正常;
            }
        }
        if (msg.Areas != null)
        {
            foreach (int a in msg.Areas)
            {
                State.格子状态[a / 3, a % 3] = 格子状态枚举.冰封;
                State.冰封格数++;
                State.双方冰封格数[a / 9]++;
                State.客户端表现冰封格子(a / 3, a % 3, 0);
            }
        }
        uiSys.本轮最大法力 = 本地玩家数据.剩余法力;
        uiSys.初始化手牌(hands[本机玩家编号], hands[1 - 本机玩家编号]);
        uiSys.重生产单位(msg.Fighters);
        State.Logdebug("战场信息  回合数 == ", State.回合数, " 阶段 == ", State.当前阶段);
    }

    public void StartDeploy()
    {
        State.当前阶段 = 游戏阶段.部署阶段;
        uiSys.WaitMask.SetActive(false);
        uiSys.倒计时提示 = false;
        uiSys.EndTurnButton.gameObject.SetActive(true);
        uiSys.Timer.gameObject.SetActive(fightType != FightType.PVE战役 && fightType != FightType.PVE星海
            && !Singleton<BattleGuideController>.Instance.IsBattleGuide);
    }

    public void OnChangeCardInfo(ResChangeCardInfoMessage msg)
    {
        List<int>[] changes = { msg.Changes1, msg.Changes2 };
        for (int i = 0; i < 2; i++)
        {
            if (!State.玩家状态[i].换牌结束)
            {
                State.OnChangeCards(changes[i], i);
            }
        }
    }

    public void OnResDeploye(ResDeployedMessage msg)
    {
        uiSys.OnResDeploye(msg);
    }

    public void 收到部署记录(ResDeployInfoMessage msg)
    {
        Vect 烧卡1 = msg.ManaCard1 != null && msg.ManaCard1.Id > 0 ? new Vect(msg.ManaCard1.Guid, msg.ManaCard1.Id) : null;
        Vect 烧卡2 = msg.ManaCard2 != null && msg.ManaCard2.Id > 0 ? new Vect(msg.ManaCard2.Guid, msg.ManaCard2.Id) : null;
        回合部署记录 记录 = new 回合部署记录();
        记录.回合数 = msg.Round;
        记录.种子 = msg.Seed;
        记录.玩家1卡使用 = 转换部署(msg.Deploys1, ref 烧卡1);
        记录.玩家2卡使用 = 转换部署(msg.Deploys2, ref 烧卡2);
        记录.玩家1烧卡 = 烧卡1;
        记录.玩家2烧卡 = 烧卡2;
        State.收到部署记录(记录);
    }

    // The deploy list in order: X 0-5 plays a card, 100 burns it (Vect X = guid, Y = card id), 101 takes it back.
    static List<卡牌使用方案> 转换部署(List<Deploy> deploys, ref Vect 烧卡)
    {
        List<卡牌使用方案> list = new List<卡牌使用方案>();
        if (deploys == null)
        {
            return list;
        }
        foreach (Deploy d in deploys)
        {
            list.RemoveAll(x => x.卡牌guID == d.Guid);
            if (d.X == 100)
            {
                烧卡 = new Vect(d.Guid, d.CardId);
            }
            else if (d.X < 100)
            {
                list.Add(new 卡牌使用方案(d.CardId, d.Guid, d.Round, d.X, d.Y, d.Fighter == FighterType.玩家单位));
            }
        }
        return list;
    }

    public void 回合开始阶段处理()
    {
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIDeployState);
    }

    public void 部署阶段结束()
    {
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIDeployEndState);
    }

    public void 提示对方烧卡(Vect burn)
    {
        if (burn != null && 敌对玩家数据.CardInHand.ContainsKey(burn.X))
        {
            敌对玩家数据.剩余法力 += 1;
            敌对玩家数据.本轮烧卡 = 敌对玩家数据.CardInHand[burn.X];
            敌对玩家数据.CardInHand.Remove(burn.X);
        }
        Singleton<EventManager>.Instance.Broadcast<Vect>(UIEventDefine.UIOtherBurnCard, burn);
    }

    // a play of a card that the opponent never drew (the tutorial's scripted enemy) first puts that card in its hand
    public void 发现对方部署(List<卡牌使用方案> list)
    {
        foreach (卡牌使用方案 x in list ?? new List<卡牌使用方案>())
        {
            if (!敌对玩家数据.CardInHand.ContainsKey(x.卡牌guID))
            {
                State.烧卡后返还卡牌(敌对玩家数据, x.卡牌ID, x.卡牌guID, BattleState.获得卡牌表现枚举.直接出现);
            }
        }
        uiSys.发现对方部署(list);
    }

    /// <summary>
    /// The server's record of this player's plays wins: plays it lacks are taken back, plays only it has are made.
    /// </summary>
    public void 检测本方部署(List<卡牌使用方案> list)
    {
        foreach (卡牌使用方案 x in 本地玩家数据.本轮部署方案.ToArray())
        {
            if (!list.Exists(y => y.卡牌guID == x.卡牌guID))
            {
                uiSys.确认取消部署(x.卡牌guID);
            }
        }
        foreach (卡牌使用方案 y in list)
        {
            if (!本地玩家数据.本轮部署方案.Exists(x => x.卡牌guID == y.卡牌guID) && 本地玩家数据.CardInHand.ContainsKey(y.卡牌guID))
            {
                Deploy d = new Deploy();
                d.CardId = y.卡牌ID;
                d.Guid = y.卡牌guID;
                d.Round = y.使用回合;
                d.X = y.位置X;
                d.Y = y.位置Y;
                d.Fighter = y.单位类型 ? FighterType.玩家单位 : FighterType.法术或诡计;
                uiSys.确认使用卡牌(d);
            }
        }
    }

    /// <summary>
    /// Vectory is the winner's BoxerId. A game lost on life is decided in the combat: that fight animation, running or
    /// with its deploy record come and waiting to be played, plays on to its own end; otherwise (surrender, dropped link,
    /// round cap) the end phase starts at once.
    /// </summary>
    public void FightResult(ResFightResultMessage msg)
    {
        uiSys.结束原因 = (BattleState.游戏结束原因)msg.Reason;
        uiSys.已获胜 = msg.Vectory == 本地玩家数据.playerID;
        uiSys.已失败 = !uiSys.已获胜;
        bool 对垒中 = State.当前阶段 == 游戏阶段.对垒开始阶段 || State.当前阶段 == 游戏阶段.对垒动画阶段
            || State.收到最后回合数 == State.回合数 && (State.当前阶段 == 游戏阶段.部署阶段 || State.当前阶段 == 游戏阶段.己方结束部署等待对手阶段);
        if (!对垒中 || uiSys.结束原因 != BattleState.游戏结束原因.玩家生命为0 && uiSys.结束原因 != BattleState.游戏结束原因.平局随机胜负)
        {
            State.当前阶段 = 游戏阶段.战斗结束阶段;
        }
    }
}
