// Stand-in for the game server: battles (the referee and relay), the PVE campaign and its experience, vitality and the
// tutorial.
//
// One entry starts a battle of any FightType against an AI opponent that the server plays (the modes call it too), or
// against a second player (a friend's challenge):
//
//   Fight StartBattle(Session s, Account a, int fightType, List<int> deck, BoxerInfo enemy, List<int> enemyDeck, Action<Account, bool> onEnd, Account rival = null)
//
//   deck       the player's cards (any order; the server shuffles)
//   enemy      the opponent as ResBoxerInfo shows it (ShowInfo, Race1/2, Rank; BoxerId, Ai, CardNum are set here)
//   enemyDeck  the opponent's cards
//   onEnd      runs once, right after ResFightResult went out (the game's own end, a surrender): onEnd(a, won); send the
//              mode's reward message from it
//   rival      the player of the opponent's side (boxer 2), or null for the server's AI
//
// It sends 105101 enter, 105102 players, 105103 the round-0 snapshot, then serves the mulligan (105204 -> 105107), each
// round (105110 start, 105106 deploy, 105201 -> 105112 + 105105 both sides' plays, 105203 finish) and the result (105104).
// Between two players each phase waits for both sides, and both get the same messages (the rival's snapshot has Index 1).
// A player whose link dropped gets 105109 with the main screen's state; its new battle screen's 105205 brings 105101, 105102,
// the round as the server's state holds it (105103) and the step (105108).
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class Account
    {
        public Fight Fight;
    }

    public partial class GameServer
    {
        const int 初始生命 = 25;

        void HandleBattle(Session s, Account a, Message m)
        {
            switch (m)
            {
                case ReqChallengeBattleMessage r: ChallengeBattle(s, a, r); break;
                case ReqChangeCardMessage r: ChangeCard(s, a, r.Changes); break;
                // answered on the server's next tick, as a server loop answers it, never within the client's frame that sent it
                case ReqDeployMessage r: Later(() => Deploy(s, a, r.Deploys)); break;
                case ReqPlayFinishMessage _: PlayFinish(s, a); break;
                case ReqSurrenderMessage _:
                    if (a.Fight != null && !a.Fight.Ended)
                    {
                        EndFight(a.Fight, 1 - a.Fight.Side(a), BattleState.游戏结束原因.玩家投降);
                    }
                    break;
                case ReqSaveFightLogMessage _: break;
                case ReqFightLoadFinishMessage _: Rejoin(s, a); break;
            }
        }

        // half a second on, under the state lock, as the server's next tick; a fault is logged
        void Later(Action act)
        {
            System.Threading.Tasks.Task.Delay(500).ContinueWith(_ => { lock (stateLock) { act(); } })
                .ContinueWith(t => Log("!! " + t.Exception), System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
        }

        // back into the running fight after a dropped link (105109 -> 105205): the players, the round as the server's state
        // holds it (105103, from this side), and the step with its time and whether this side has done it (105108)
        void Rejoin(Session s, Account a)
        {
            Fight f = a.Fight;
            if (f == null || f.Ended)
            {
                return;
            }
            int side = f.Side(a);
            游戏阶段 step = f.Mulligan ? 游戏阶段.换牌阶段 : f.WaitFinish ? 游戏阶段.对垒动画阶段 : 游戏阶段.部署阶段;
            bool done = f.Mulligan ? f.Changes[side] != null : f.WaitFinish ? f.Finished[side] : f.Deploys[side] != null;
            s.Send(new ResEnterFightMessage() { FightId = f.FightId, FightType = f.FightType, ChangeCard = 0 });
            s.Send(new ResBoxerInfoMessage() { Boxer1 = f.Boxers[0], Boxer2 = f.Boxers[1] });
            s.Send(RoundSnapshot(f, side, step));
            s.Send(new ResFightStepMessage() { FightStep = (int)step, DurationTime = (long)(DateTime.Now - f.StepStart).TotalMilliseconds, StepFinished = done ? 1 : 0 });
        }

        // the round as the server's state holds it, seen from a side (Index) at a step, as BattleSystem.InitDeployInfo sets it:
        // both sides, the units with their life and buffs (a unit's triggered effects go by name, which the message's int list
        // cannot carry), and the frozen cells
        static ResRoundInfoMessage RoundSnapshot(Fight f, int side, 游戏阶段 step)
        {
            ResRoundInfoMessage round = new ResRoundInfoMessage() { Seed = f.RoundSeed, Round = f.State.回合数, Index = side, FightStep = (int)step, Fighters = new List<BaseFighter>(), Areas = new List<int>() };
            round.Boxer1 = RoundOf(f.State.玩家状态[0]);
            round.Boxer2 = RoundOf(f.State.玩家状态[1]);
            for (int x = 0; x < 6; x++)
            {
                for (int y = 0; y < 3; y++)
                {
                    if (f.State.当前部署[x, y] != null)
                    {
                        战场单位原数据 u = f.State.当前部署[x, y].get();
                        round.Fighters.Add(new BaseFighter() { Id = u.ID, Hp = u.生命, X = x, Y = y, Buffs = u.Buff.Select(b => new HashMapBean() { Key = b.Key, Value = b.Value }).ToList() });
                    }
                    if (f.State.格子状态[x, y] == 格子状态枚举.冰封)
                    {
                        round.Areas.Add(x * 3 + y);
                    }
                }
            }
            return round;
        }

        // one side in a round snapshot: its hand, its deck and the library still to draw (in a fixed draw order, the deck past
        // the cards drawn, as the client's BattleSystem.InitDeployInfo counts them), life and mana
        static BoxerRoundInfo RoundOf(playBattleData p)
        {
            return new BoxerRoundInfo()
            {
                CardsInHand = p.CardInHand.Values.Select(c => new Card() { Id = c.ID, Guid = c.GUID, Visible = c.暴露 ? 1 : 0, ReviseCost = c.费用修正, ReviseCostForever = c.永久费用修正 }).ToList(),
                Cards = new List<int>(p.Deck),
                CardsInLib = p.随机抓牌 ? new List<int>(p.CardInLib) : p.Deck.Skip(p.固定抓牌顺序).ToList(),
                Hp = p.生命,
                Mana = p.剩余法力
            };
        }

        public Fight StartBattle(Session s, Account a, int fightType, List<int> deck, BoxerInfo enemy, List<int> enemyDeck, Action<Account, bool> onEnd, Account rival = null)
        {
            Fight f = new Fight() { FightType = fightType, Player = a, Rival = rival, OnEnd = onEnd };
            a.Fight = f;
            f.Boxers[0] = new BoxerInfo() { BoxerId = a.PlayerId, ShowInfo = a.Show(), CardNum = 4, Rank = a.MaxGrade, Race1 = -1, Race2 = -1 };
            enemy.BoxerId = rival != null ? rival.PlayerId : 0;
            enemy.Ai = rival != null ? 0 : 1;
            if (rival != null)
            {
                rival.Fight = f;
            }
            enemy.CardNum = 4;
            f.Boxers[1] = enemy;
            SetRaces(f.Boxers[0], deck);
            List<int>[] decks = { deck.OrderBy(x => Rand.Next()).ToList(), enemyDeck.OrderBy(x => Rand.Next()).ToList() };
            long seed = Rand.Next();
            f.Send(new ResEnterFightMessage() { FightId = f.FightId, FightType = fightType, ChangeCard = 0 });
            ResBoxerInfoMessage boxers = new ResBoxerInfoMessage() { Boxer1 = f.Boxers[0], Boxer2 = f.Boxers[1] };
            ResRoundInfoMessage round = new ResRoundInfoMessage() { Seed = seed, Round = 0, Index = 0, FightStep = (int)游戏阶段.战斗开始阶段, Fighters = new List<BaseFighter>(), Areas = new List<int>() };
            round.Boxer1 = new BoxerRoundInfo() { CardsInHand = new List<Card>(), Cards = decks[0], CardsInLib = new List<int>(decks[0]), Hp = 初始生命, Mana = 0 };
            round.Boxer2 = new BoxerRoundInfo() { CardsInHand = new List<Card>(), Cards = decks[1], CardsInLib = new List<int>(decks[1]), Hp = 初始生命, Mana = 0 };
            // the players and the snapshot follow once the battle screen has loaded (its cells are set up a frame after it is made)
            Later(() =>
            {
                f.Send(boxers);
                s.Send(round);
                round.Index = 1;
                rival?.Session?.Send(round);
            });
            // what the client's BattleSystem.InitPlayerInfo/InitDeployInfo and its battle-start phase do to the state
            f.Seed(seed);
            f.StepStart = DateTime.Now;
            for (int i = 0; i < 2; i++)
            {
                playBattleData p = f.State.玩家状态[i];
                p.名称 = f.Boxers[i].ShowInfo.Name;
                p.playerID = f.Boxers[i].BoxerId;
                p.是AI = f.Boxers[i].Ai != 0;
                p.随机抓牌 = f.Boxers[i].Random != 0;
                p.初始手牌数 = f.Boxers[i].CardNum;
                p.生命 = 初始生命;
                p.Deck = new List<int>(decks[i]);
                p.CardInLib = new List<int>(decks[i]);
                p.固定抓牌顺序 = 0;
            }
            f.Run(f.State.回合开始补给);
            return f;
        }

        // a deck's two races: the ones it holds most cards of
        static void SetRaces(BoxerInfo b, List<int> deck)
        {
            List<int> races = deck.Select(DBtools.GetCardMod).Where(c => c != null && c.种族 != 种族枚举.无)
                .GroupBy(c => (int)c.种族).OrderByDescending(g => g.Count()).Select(g => g.Key).ToList();
            b.Race1 = races.Count > 0 ? races[0] : -1;
            b.Race2 = races.Count > 1 ? races[1] : -1;
        }

        // each side's changes; once both are in (the AI changes none), both sides change in order, as the client does
        void ChangeCard(Session s, Account a, List<int> changes)
        {
            Fight f = a.Fight;
            if (f == null || f.Ended || !f.Mulligan || f.Changes[f.Side(a)] != null)
            {
                return;
            }
            f.Changes[f.Side(a)] = changes ?? new List<int>();
            if (f.Rival != null && f.Changes[1 - f.Side(a)] == null)
            {
                return;
            }
            f.Mulligan = false;
            List<int> changes2 = f.Changes[1] ?? new List<int>();
            f.Run(() =>
            {
                f.State.执行换卡(f.Changes[0], f.State.玩家状态[0]);
                f.State.执行换卡(changes2, f.State.玩家状态[1]);
            });
            f.Send(new ResChangeCardInfoMessage() { Changes1 = f.Changes[0], Changes2 = changes2, BoxerId = a.PlayerId });
            StartRound(f);
        }

        void StartRound(Fight f)
        {
            f.Seed(Rand.Next());
            f.Run(f.State.OnStartRound);
            f.Send(new ResStartRoundMessage() { Seed = f.RoundSeed });
            if (f.State.获胜方 >= 0)
            {
                EndFight(f, f.State.获胜方, f.State.结束原因);
                return;
            }
            f.Send(new ResStartDeployMessage());
            f.StepStart = DateTime.Now;
        }

        // each side's plays are acknowledged at once; once both sides' are in (the AI plays when the player's come), both
        // sides get both
        void Deploy(Session s, Account a, List<Deploy> deploys)
        {
            Fight f = a.Fight;
            if (f == null || f.Ended || f.Mulligan || f.WaitFinish || f.State.当前阶段 != 游戏阶段.部署阶段 || f.Deploys[f.Side(a)] != null)
            {
                return;
            }
            Deploy burn1, burn2;
            List<Deploy> accepted = Fight.Plays(deploys, out burn1);
            if (burn1 != null)
            {
                accepted.Add(burn1);
            }
            f.Deploys[f.Side(a)] = accepted;
            s.Send(new ResDeployedMessage() { Error = 0, Deploys = accepted });
            if (f.Rival != null && f.Deploys[1 - f.Side(a)] == null)
            {
                return;
            }
            List<Deploy> accepted1 = f.Deploys[0], accepted2 = f.Deploys[1] ?? f.AiPlays(f.State.玩家状态[1]);
            List<Deploy> plays1 = Fight.Plays(accepted1, out burn1), plays2 = Fight.Plays(accepted2, out burn2);
            f.Deploys = new List<Deploy>[2];
            f.Seed(Rand.Next());
            RecordDeploy(f.Player, new[] { accepted1, accepted2 }, f.RoundSeed);
            f.Send(new ResDeployInfoMessage()
            {
                Seed = f.RoundSeed,
                Round = f.State.回合数,
                Deploys1 = accepted1,
                Deploys2 = accepted2,
                ManaCard1 = burn1 != null ? new Card() { Id = burn1.CardId, Guid = burn1.Guid } : new Card(),
                ManaCard2 = burn2 != null ? new Card() { Id = burn2.CardId, Guid = burn2.Guid } : new Card()
            });
            f.Run(() =>
            {
                f.Apply(f.State.玩家状态[0], plays1, burn1);
                f.Apply(f.State.玩家状态[1], plays2, burn2);
                f.Combat();
            });
            if (f.State.获胜方 >= 0)
            {
                EndFight(f, f.State.获胜方, f.State.结束原因);
                return;
            }
            f.WaitFinish = true;
            f.StepStart = DateTime.Now;
        }

        // the next round starts once both sides have played the combat out
        void PlayFinish(Session s, Account a)
        {
            Fight f = a.Fight;
            if (f == null || f.Ended || !f.WaitFinish || f.Finished[f.Side(a)])
            {
                return;
            }
            f.Finished[f.Side(a)] = true;
            if (f.Rival != null && !f.Finished[1 - f.Side(a)])
            {
                return;
            }
            f.WaitFinish = false;
            f.Finished = new bool[2];
            StartRound(f);
        }

        // winner: the boxer index (0 the player, 1 the AI or the rival)
        void EndFight(Fight f, int winner, BattleState.游戏结束原因 reason)
        {
            f.Ended = true;
            f.State.结束原因 = reason;
            Account a = f.Player;
            f.Send(new ResFightResultMessage()
            {
                Vectory = f.Boxers[winner].BoxerId,
                Reason = (int)reason,
                Hp1 = f.State.玩家状态[0].生命,
                Hp2 = f.State.玩家状态[1].生命
            });
            if (a.Fight == f)
            {
                a.Fight = null;
            }
            if (f.Rival != null && f.Rival.Fight == f)
            {
                f.Rival.Fight = null;
            }
            if (f.Rival != null)
            {
                Count(f.Rival, 任务枚举.完成战斗);
                if (winner == 1)
                {
                    Count(f.Rival, 任务枚举.获得胜利);
                }
            }
            Count(a, 任务枚举.完成战斗);
            if (winner == 0)
            {
                Count(a, 任务枚举.获得胜利);
            }
            f.OnEnd?.Invoke(a, winner == 0);
        }

        // PVE: the barrier's cost in vitality while it has fewer than 3 wins, its enemies' cards as the AI deck
        void ChallengeBattle(Session s, Account a, ReqChallengeBattleMessage r)
        {
            T_pveBean pve = SrcFactory.t_pveContainer.GetBean(r.BarrierId);
            BattleInfo battle;
            a.Battles.TryGetValue(r.BattleId, out battle);
            BarrierInfo barrier = battle?.Barriers.FirstOrDefault(b => b.BarrierId == r.BarrierId);
            List<int> deck = DeckOf(a, r.CardGroupId);
            int cost = barrier != null && barrier.Success < 3 ? pve.Cost : 0;
            int result = battle == null ? 1 : pve == null || barrier == null ? 2 : a.Vitality < cost ? 3 : deck == null || deck.Count == 0 ? 4 : 0;
            s.Send(new ResChallengeBattleMessage() { BattleId = r.BattleId, BarrierId = r.BarrierId, CardGroupId = r.CardGroupId, Result = result });
            if (result != 0)
            {
                return;
            }
            if (cost > 0)
            {
                a.Vitality -= cost;
                s.Send(new ResVitalityChangeMessage() { Vitality = a.Vitality, RecoverVitalityTime = a.VitalityTime, ChangeNumber = -cost, Reason = 0 });
            }
            battle.Enter = 1;
            List<int> enemyCards = Tables.Ints(pve.Enemy_display);
            List<int> enemyDeck = Enumerable.Range(0, 30).Select(i => enemyCards[i % enemyCards.Count]).ToList();
            BoxerInfo enemy = new BoxerInfo() { ShowInfo = new ShowInfo() { Name = pve.Name, Head = pve.Picture, Country = -1 } };
            SetRaces(enemy, enemyDeck);
            StartBattle(s, a, (int)FightType.PVE战役, deck, enemy, enemyDeck, (x, won) => ChallengeBattleResult(x, r.BattleId, pve, barrier, won));
        }

        // experience as the client's BattleUI_Sys.ShowExp counts it (S2C_经验结算): the level's t_exp Exp raises it by one,
        // the last level keeps its Exp, and each gain adds the level's Spirit to the vitality
        void AddExp(Account a, int exp)
        {
            List<T_expBean> levels = SrcFactory.t_expContainer.GetList;
            T_expBean level = levels.Find(x => x.Lv == a.Level) ?? levels[levels.Count - 1];
            a.Exp += exp;
            if (a.Level >= levels[levels.Count - 1].Lv)
            {
                a.Level = level.Lv;
                a.Exp = level.Exp;
            }
            else if (a.Exp >= level.Exp)
            {
                a.Level++;
                a.Exp -= level.Exp;
                UnlockHeads(a);
            }
            a.Vitality += level.Spirit;
            if (a.GsLink != null)
            {
                GsSend(a.GsLink, RalsaRa.MsgType.S2C_经验结算, exp);
            }
        }

        // the cards of one of the account's decks, null when it has no such deck
        List<int> DeckOf(Account a, long groupId)
        {
            return a.Decks.Find(g => g.GroupId == groupId)?.Cards;
        }

        // the N-th win (N <= 3) of a barrier pays t_pve Gold_rewardN and Card_rewardN
        void ChallengeBattleResult(Account a, int battleId, T_pveBean pve, BarrierInfo barrier, bool won)
        {
            barrier.ChallengeTimes++;
            List<Reward> rewards = new List<Reward>();
            if (won)
            {
                barrier.Success++;
                int[] gold = { pve.Gold_reward1, pve.Gold_reward2, pve.Gold_reward3 };
                string[] cards = { pve.Card_reward1, pve.Card_reward2, pve.Card_reward3 };
                if (barrier.Success <= 3)
                {
                    if (gold[barrier.Success - 1] > 0)
                    {
                        rewards.Add(new Reward() { RewardType = (int)奖励类型.金币, RewardNumber = gold[barrier.Success - 1] });
                    }
                    foreach (int id in Tables.Ints(cards[barrier.Success - 1]))
                    {
                        rewards.Add(new Reward() { RewardType = (int)奖励类型.卡牌, RewardNumber = 1, RewardId = id });
                    }
                }
                foreach (Reward reward in rewards)
                {
                    Add(a, reward);
                }
                // the campaign's battles achievement, as WarMap shows it, and the experience of a small, middle or big barrier
                Progress(a, (int)TaskSubdivideType.RoadOfTruthBattle + battleId - 1, 1);
                MiscGameData d = GameDatas.clientGameData;
                AddExp(a, new[] { d.小关卡胜利获得经验, d.中关卡胜利获得经验, d.大关卡胜利获得经验 }[pve.Type]);
                OpenBarriers(a, battleId);
            }
            a.Session?.Send(new ResChallengeBattleResultMessage() { BattleId = battleId, BarrierId = barrier.BarrierId, Winner = won ? 0 : 1, Result = 0, Rewards = rewards });
            a.Session?.Send(Battles(a));
        }
    }
}
