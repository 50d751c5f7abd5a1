// Stand-in for the game server: one battle as the server referees it. It runs the project's own rules engine
// (BattleState) headless, fed with exactly what it sends the client (seeds, the deck order, both sides' plays),
// so its state, and so the result, is the one the client plays out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LocalServer
{
    // BattleState with every presentation hook left empty; 游戏结束 only notes the winner
    public class RefereeState : BattleState
    {
        public int 获胜方 = -1;
        public 游戏结束原因 结束原因;

        public RefereeState()
        {
            玩家状态[0] = new playBattleData(0);
            玩家状态[1] = new playBattleData(1);
        }

        public override void 游戏结束(int 获胜方, 游戏结束原因 res = 游戏结束原因.玩家生命为0)
        {
            this.获胜方 = 获胜方;
            结束原因 = res;
            当前阶段 = 游戏阶段.战斗结束阶段;
        }

        public override void 等待玩家加入阶段处理(float deltaTime) { }
        public override void 战斗开始阶段处理() { }
        public override void 换牌阶段处理() { }
        public override void 换牌阶段结束处理() { }
        public override void 回合开始阶段处理() { }
        public override void 部署阶段处理() { }
        public override void 己方结束阶段处理() { }
        public override void 单位阶段结束处理() { }
        public override void 对垒结束阶段处理() { }
        public override void 战斗结束阶段处理() { }
        public override void 换牌阶段摸牌后同步状态(int index) { }
        public override void 换牌录像处理(playBattleData 换卡玩家, int CardGuid) { }
        public override void 玩家受伤表现(int dam, int pindex, float 结算延迟, string 类型) { }
        public override void 单位受伤表现(int dam, 战场单位 target, float 结算延迟) { }
        public override void 单位行动表现(战场单位 atker, 攻击动作枚举 动作, float 延迟时间 = 0) { }
        public override void 更新单位显示(战场单位 ut, float 结算延迟) { }
        public override void 拳头相撞动画() { }
        public override void 客户端更新手牌费用(playBattleData p, 手牌 item) { }
        public override void 客户端中心提示(string text, params object[] ps) { }
        public override void 客户端获得卡牌表现(int pINDEX, 手牌 card, float 延迟, 获得卡牌表现枚举 表现方式) { }
        public override void 客户端恢复法力表现(int index, int 剩余法力) { }
        public override void 客户端表现烧卡(int v, int item) { }
        public override void 客户端提示使用法术(dCard 相关卡牌, playBattleData owenPlayer, int 触发坐标X, int 触发坐标Y, float 提示时间) { }
        public override void 客户端表现对目标特效(int index, string 目标格特效ID, int 触发坐标X, int 触发坐标Y, int x, int y, float 结算延迟) { }
        public override void 心灵操控表现(战场单位 ut, int x, int y, float 结算延迟) { }
        public override void 客户端表现特效(int 触发坐标X, int 触发坐标Y, int index, string 触发特效ID) { }
        public override void 客户端表现结算效应(int 触发坐标X, int 触发坐标Y, int index, string 说明, int 说明参数, float 持续时间, dCard 相关卡牌, List<Vect> 影响区域 = null, 异能提示类型 type = 异能提示类型.烧卡) { }
        public override void 客户端表现暴露卡牌(int seeguid, playBattleData p, float delay) { }
        public override void 客户端提示单位静止异能(int x, int y, string key, float 结算延迟, params object[] ps) { }
        public override void 客户端表现冰封格子(int x, int y, float v) { }
        public override void 治疗单位表现(战场单位 target, int heal, float 动画时间) { }
        public override void 死亡处理表现(战场单位 ut) { }
    }

    public class Fight
    {
        static long nextFightId = 1;

        public long FightId = nextFightId++;
        public int FightType;
        public Account Player, Rival;
        public BoxerInfo[] Boxers = new BoxerInfo[2];
        public RefereeState State = new RefereeState();
        public RandomFactory Random;
        public Action<Account, bool> OnEnd;
        public bool Mulligan = true, WaitFinish, Ended;
        public long RoundSeed;
        public DateTime StepStart;
        // what each side has sent of the phase (the mulligan, the round's plays, the combat played out)
        public List<int>[] Changes = new List<int>[2];
        public List<Deploy>[] Deploys = new List<Deploy>[2];
        public bool[] Finished = new bool[2];

        // the boxer index of a player: 0 the player, 1 the rival
        public int Side(Account a)
        {
            return a == Rival ? 1 : 0;
        }

        // to both players (the AI has no link)
        public void Send(Selrifen.NetWorker.Message msg)
        {
            Player.Session?.Send(msg);
            Rival?.Session?.Send(msg);
        }

        // the battle's rules read the shared random source through GameCenter.battleSystem; each fight keeps its own
        public void Run(Action step)
        {
            if (GameCenter.battleSystem == null)
            {
                GameCenter.battleSystem = new BattleSystem();
            }
            // the rules also count each card's damage into the client's own player record; here it is a blank one
            if (global::Player.玩家数据 == null)
            {
                global::Player.玩家数据 = new 玩家存档数据();
            }
            GameCenter.battleSystem.randomFactory = Random;
            step();
            Random = GameCenter.battleSystem.randomFactory;
        }

        public void Seed(long seed)
        {
            RoundSeed = seed;
            Random = new RandomFactory(seed);
        }

        // the deploy list in the order it was made: the last entry for a card counts (X 0-5 plays it, 100 burns it, 101 takes it back)
        public static List<Deploy> Plays(List<Deploy> deploys, out Deploy burn)
        {
            List<Deploy> list = new List<Deploy>();
            burn = null;
            foreach (Deploy d in deploys ?? new List<Deploy>())
            {
                list.RemoveAll(x => x.Guid == d.Guid);
                if (d.X == 100)
                {
                    burn = d;
                }
                else if (d.X < 100)
                {
                    list.Add(d);
                }
            }
            return list;
        }

        // what the client's deploy phase leaves in the state: the burned card (+1 mana) and the plays (their cost)
        public void Apply(playBattleData p, List<Deploy> plays, Deploy burn)
        {
            p.本轮部署方案.Clear();
            p.本轮烧卡 = null;
            if (burn != null && p.CardInHand.ContainsKey(burn.Guid))
            {
                p.剩余法力 += 1;
                p.本轮烧卡 = p.CardInHand[burn.Guid];
                State.失去卡牌(p, burn.Guid);
            }
            foreach (Deploy d in plays)
            {
                if (p.CardInHand.ContainsKey(d.Guid))
                {
                    p.本轮部署方案.Add(new 卡牌使用方案(d.CardId, d.Guid, d.Round, d.X, d.Y, d.Fighter == FighterType.玩家单位));
                    p.剩余法力 -= p.CardInHand[d.Guid].实际费用;
                }
            }
        }

        // the AI side plays plainly: its units, dearest first, while its mana lasts, on its empty cells from the front
        public List<Deploy> AiPlays(playBattleData p)
        {
            List<Deploy> plays = new List<Deploy>();
            int mana = p.剩余法力;
            int[] columns = p.Index == 0 ? new[] { 2, 1, 0 } : new[] { 3, 4, 5 };
            List<int[]> cells = new List<int[]>();
            foreach (int x in columns)
            {
                for (int y = 0; y < 3; y++)
                {
                    if (State.当前部署[x, y] == null && State.格子状态[x, y] == 格子状态枚举.正常)
                    {
                        cells.Add(new[] { x, y });
                    }
                }
            }
            foreach (手牌 card in p.CardInHand.Values.Where(c => c.模板 != null && c.模板.类型 == 卡牌类型.单位).OrderByDescending(c => c.实际费用).ThenBy(c => c.GUID))
            {
                if (cells.Count == 0)
                {
                    break;
                }
                if (card.实际费用 > mana)
                {
                    continue;
                }
                mana -= card.实际费用;
                plays.Add(new Deploy() { CardId = card.ID, Guid = card.GUID, Round = State.回合数, X = cells[0][0], Y = cells[0][1], Fighter = FighterType.玩家单位 });
                cells.RemoveAt(0);
            }
            return plays;
        }

        // the combat, step by step as the client's frames run it, to its end or to the end of the game
        public void Combat()
        {
            State.当前阶段 = 游戏阶段.对垒开始阶段;
            State.阶段经过时间 = 0;
            for (int i = 0; i < 100000 && (State.当前阶段 == 游戏阶段.对垒开始阶段 || State.当前阶段 == 游戏阶段.对垒动画阶段); i++)
            {
                State.经过时间(100, 0, 10);
            }
        }
    }
}
