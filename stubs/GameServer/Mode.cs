// Stand-in for the game server: the PVP modes around a battle (ranked, fun match, treasury, star ocean, weekly, magic box) and replays.
// Open windows, unlocks, limits and rewards come from the shipped data (MiscDatas, t_function, t_arenaRank, t_funMatch,
// t_ocean/t_oceanlibrary, t_boxcost); a match finds an AI opponent at once and plays the battle through StartBattle.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class Account
    {
        public DateTime ModeDay;
        public int Season, ZhousaiWeek;
        public long SeasonScore;
        public int YuleRewardTimes, ZhousaiWin, ZhousaiFail, ZhousaiRelive = -1;
        public List<int> ZhousaiForbidden = new List<int>();
        public 消息_周赛排名奖励 ZhousaiRanking;
        public int XinghaiDate, XinghaiLevel = 1, XinghaiWins;
        public List<int> XinghaiForbidden = new List<int>();
        public int MoheOpenTimes, MoheOpening, MoheWin, MoheFail, MoheDraws, MoheNextRace = -1;
        public List<int> MoheCards = new List<int>(), MoheSelect = new List<int>();
        public List<FightRecordInfo> Records = new List<FightRecordInfo>();
        public Dictionary<long, RecordingInfo> Recordings = new Dictionary<long, RecordingInfo>();
        public long RecordingId;
        public bool RecordingOpen;
        public DateTime RoundStart;
    }

    public partial class GameServer
    {
        const int MaxRecords = 20;

        void HandleMode(Session s, Account a, Message m)
        {
            ModeNewDay(a);
            switch (m)
            {
                case ReqEnterPvpMessage r:
                    int change;
                    bool open = IsOpen(a, r.FightType, out change);
                    s.Send(new ResEnterPvpMessage() { FightType = r.FightType, Result = open ? 0 : 1, PlayerState = a.Fight != null ? 1 : 0, EnterTime = change });
                    break;
                case ReqMatchPvpMessage r: MatchPvp(s, a, r.FightType, r.CardGroupId); break;
                case ReqCancelMatchPvpMessage _: s.Send(new ResCancelMatchPvpMessage() { FightType = 0 }); break;
                case ReqZhousaiWinTimesMessage _:
                    s.Send(new ResZhousaiWinTimesMessage() { WinTimes = a.ZhousaiWin, FailTimes = a.ZhousaiFail, Forbidden = new List<int>(a.ZhousaiForbidden) });
                    ZhousaiRankingReward(a);
                    break;
                case ReqJifenScoreRewardMessage _: ScoreReward(s, a); break;
                case ReqEnterXinghaiMessage _: s.Send(Xinghai(a)); break;
                case ReqChallengeXinghaiBarrierMessage r: ChallengeXinghai(s, a, r); break;
                case ReqMoheWinTimesMessage _: s.Send(Mohe(a)); break;
                case ReqMoheOpenMessage r: MoheOpen(s, a, r.OpenType); break;
                case ReqMoheDrawMessage _: MoheDraw(s, a); break;
                case ReqMoheSaveMessage r: MoheSave(s, a, r.RemoveCards, r.AddCards); break;
                case ReqChangeCardMessage r:
                    foreach (int guid in r.Changes ?? new List<int>())
                    {
                        Operate(a, 玩家操作记录类型.换卡, 0, new Deploy() { Guid = guid });
                    }
                    Operate(a, 玩家操作记录类型.换卡结束, 0, new Deploy());
                    NextRound(a);
                    break;
                case ReqPlayFinishMessage _: NextRound(a); break;
                case ReqFightRecordListMessage _: s.Send(new ResFightRecordListMessage() { RecordList = new List<FightRecordInfo>(a.Records) }); break;
                case ReqFightRecordMessage r:
                    RecordingInfo record;
                    a.Recordings.TryGetValue(r.FightId, out record);
                    s.Send(new ResFightRecordMessage() { FightId = r.FightId, Result = record != null ? 0 : 1, Record = record });
                    break;
            }
            if (a.Fight == null)
            {
                a.RecordingOpen = false;
            }
        }

        // the daily counts: rewarded wins, the treasury's run, the star ocean's day (a day's clear opens the next difficulty)
        void ModeNewDay(Account a)
        {
            if (a.ModeDay == day)
            {
                return;
            }
            a.ModeDay = day;
            a.ScoreRewardTimes = 0;
            a.YuleRewardTimes = 0;
            a.JinkuWin = 0;
            a.JinkuFail = 0;
            // the weekly cup's record and its lost races last a week
            int week = System.Globalization.ISOWeek.GetYear(day) * 100 + System.Globalization.ISOWeek.GetWeekOfYear(day);
            if (a.ZhousaiWeek != week)
            {
                a.ZhousaiWeek = week;
                a.ZhousaiWin = 0;
                a.ZhousaiFail = 0;
                a.ZhousaiForbidden.Clear();
            }
            int date = (int)(day - DateTime.UnixEpoch.Date).TotalDays;
            if (a.XinghaiDate != 0 && a.XinghaiWins >= XinghaiBarriers(a).Count)
            {
                a.XinghaiLevel = Math.Min(a.XinghaiLevel + 1, SrcFactory.t_oceanContainer.GetList.Max(o => o.Difficulty));
            }
            a.XinghaiDate = date;
            a.XinghaiWins = 0;
            a.XinghaiForbidden.Clear();
            // a new ranked season (a month of the server's days): the score starts again, the grade reached is claimed with 121203
            int season = day.Year * 12 + day.Month;
            if (a.Season != 0 && a.Season != season)
            {
                a.SeasonScore = a.Score;
                a.Score = 0;
                a.WinStreak = 0;
                a.Session?.Send(new ResJifenScoreResetMessage() { Score = a.Score, HistoryScore = a.SeasonScore, RewardTimes = a.ScoreRewardTimes, MaxGrade = a.MaxGrade });
                a.Session?.Send(ScoreRewardInfo(a));
            }
            a.Season = season;
        }

        // the last season's score, while its reward is still to claim
        static ResJifenScoreRewardInfoMessage ScoreRewardInfo(Account a)
        {
            return new ResJifenScoreRewardInfoMessage() { HistoryScore = a.SeasonScore, RewardTimes = a.ScoreRewardTimes };
        }

        // the last season's grade pays its t_arenaRank reward once
        void ScoreReward(Session s, Account a)
        {
            List<Reward> rewards = a.SeasonScore > 0 ? Tables.Rewards(SrcFactory.t_arenaRankContainer.GetBean(Player.获取玩家段位(a.SeasonScore)).Reward) : new List<Reward>();
            rewards.ForEach(r => Add(a, r));
            s.Send(new ResJifenScoreRewardMessage() { Result = a.SeasonScore > 0 ? 0 : 1, Rewards = rewards });
            a.SeasonScore = 0;
        }

        // ---- open windows and unlocks ----

        // whether a mode is open now (or opened by the GM panel), and the time (server seconds) its window next changes, as ResEnterPvp.EnterTime
        bool IsOpen(Account a, int fightType, out int change)
        {
            MiscGameData d = GameDatas.clientGameData;
            Func<DateTime, bool> openAt;
            switch ((FightType)fightType)
            {
                case FightType.PVP金库: openAt = t => InWindow(d.金库开放时间设定, t); break;
                case FightType.PVP娱乐赛: openAt = d.娱乐赛开放时间设定 == null ? (Func<DateTime, bool>)null : t => InWindow(d.娱乐赛开放时间设定, t); break;
                case FightType.PVP积分赛: openAt = d.PVP开放时间设定 == null ? (Func<DateTime, bool>)null : t => InWindow(d.PVP开放时间设定, t); break;
                case FightType.PVP周赛: openAt = d.周赛开放时间设定 == null ? (Func<DateTime, bool>)null : t => d.周赛开放时间设定.为开放时间(t); break;
                case FightType.PVP流星拳赛: openAt = d.流星拳赛相关 == null ? (Func<DateTime, bool>)null : t => d.流星拳赛相关.开启UTC时段.Contains(t.Hour); break;
                default: openAt = null; break;
            }
            if (openAt == null)
            {
                // open all the time: the countdown runs to the season's end
                change = JifenScore(a).SeasonTime;
                return true;
            }
            DateTime now = DateTime.UtcNow;
            bool open = openAt(now);
            DateTime t0 = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0, DateTimeKind.Utc);
            for (int i = 1; i <= 8 * 24 * 60; i++)
            {
                if (openAt(t0.AddMinutes(i)) != open)
                {
                    change = Now + (int)(t0.AddMinutes(i) - now).TotalSeconds;
                    return open || a.GmOpened.Contains(fightType);
                }
            }
            change = Now;
            return open || a.GmOpened.Contains(fightType);
        }

        static bool InWindow(开放时间设定 w, DateTime t)
        {
            double minutes = (t - DateTime.UnixEpoch).TotalMinutes - w.初次开放UTC时间 / 60.0;
            return (minutes % w.间隔分钟数 + w.间隔分钟数) % w.间隔分钟数 < w.开放分钟数;
        }

        // t_function: the client's Player.判断是否满足解锁条件 for the kinds the modes use
        bool ModeUnlocked(Account a, int functionId)
        {
            T_functionBean f = SrcFactory.t_functionContainer.GetBean(functionId);
            if (f == null)
            {
                return true;
            }
            switch (f.Type)
            {
                case 4: return f.Value <= a.Cards.Values.Sum();
                case 5: return f.Value <= a.Level;
                case 24: return f.Value <= new PlayerDataInfo() { YuLeWinTime = a.YuleWinTimes }.YuLeLevel;
                case 25: return f.Value <= a.MaxGrade;
                case 26: return f.Value <= a.Battles[1].Barriers.Sum(b => Math.Min(b.Success, SrcFactory.t_pveContainer.GetBean(b.BarrierId).Clearance));
                default: return true;
            }
        }

        static int FunctionOf(int fightType)
        {
            switch ((FightType)fightType)
            {
                case FightType.PVP积分赛: return 8;
                case FightType.PVP娱乐赛: return 34;
                case FightType.PVP金库: return 24;
                case FightType.PVP周赛: return 25;
                case FightType.PVP流星拳赛: return 9;
                case FightType.PVE星海: return 10;
            }
            return 0;
        }

        // ---- matches ----

        void MatchPvp(Session s, Account a, int fightType, long groupId)
        {
            MiscGameData d = GameDatas.clientGameData;
            bool box = fightType == (int)FightType.PVP流星拳赛;
            List<int> deck = box ? new List<int>(a.MoheCards) : DeckOf(a, groupId);
            int change;
            bool open = IsOpen(a, fightType, out change);
            int result = a.Fight != null || box && a.MoheOpening == 0 ? 1 : !open ? 2 : !ModeUnlocked(a, FunctionOf(fightType)) ? 3
                : deck == null || deck.Count == 0 ? 10 : box && deck.Count != 20 ? 11 : 0;
            if (result == 0 && fightType == (int)FightType.PVP金库)
            {
                result = a.JinkuWin >= d.金库胜利次数上限 ? 15 : a.JinkuFail >= d.金库失败次数每日上限 ? 16 : 0;
            }
            if (result == 0 && fightType == (int)FightType.PVP周赛)
            {
                BoxerInfo me = new BoxerInfo();
                SetRaces(me, deck);
                result = me.Race2 < 0 ? 21 : a.ZhousaiForbidden.Contains(me.Race1) || a.ZhousaiForbidden.Contains(me.Race2) ? 22 : 0;
            }
            if (result == 0 && box)
            {
                result = a.MoheWin >= d.流星拳赛相关.最大胜利次数 ? 15 : a.MoheFail >= d.流星拳赛相关.允许失败次数 ? 16 : 0;
            }
            s.Send(new ResMatchPvpMessage() { FightType = fightType, Result = result, PlayerState = 0, EnterTime = change });
            if (result != 0)
            {
                return;
            }
            // the opponent: an AI of the player's standing, playing a copy of the player's deck
            List<string> names = SrcFactory.t_nameContainer.GetList.Select(n => n.Id).ToList();
            BoxerInfo enemy = new BoxerInfo()
            {
                ShowInfo = new ShowInfo() { Name = names.Count > 0 ? names[Rand.Next(names.Count)] : "AI", Head = a.Head, Country = 0, Level = a.Level, DuanGrade = a.MaxGrade },
                Rank = a.MaxGrade
            };
            SetRaces(enemy, deck);
            s.Send(new ResMatchMessage() { FightType = fightType });
            Fight f = null;
            f = StartBattle(s, a, fightType, deck, enemy, new List<int>(deck), (x, won) =>
            {
                Record(x, f, won);
                PvpResult(x, f, won);
            });
            Recording(a, f);
        }

        void PvpResult(Account a, Fight f, bool won)
        {
            MiscGameData d = GameDatas.clientGameData;
            Session s = a.Session;
            List<Reward> rewards = new List<Reward>();
            switch ((FightType)f.FightType)
            {
                case FightType.PVP积分赛:
                    {
                        T_arenaRankBean grade = SrcFactory.t_arenaRankContainer.GetBean(Player.获取玩家段位(a.Score));
                        long changeScore = won ? grade.Exp : grade.Protect == 1 ? 0 : -Math.Min(grade.Deduct, a.Score);
                        a.Score += changeScore;
                        a.WinStreak = won ? a.WinStreak + 1 : 0;
                        a.MaxGrade = Math.Max(a.MaxGrade, Player.获取玩家段位(a.Score));
                        if (won && a.ScoreRewardTimes < d.PVP最大奖励次数)
                        {
                            a.ScoreRewardTimes++;
                            rewards.Add(new Reward() { RewardType = (int)奖励类型.金币, RewardNumber = d.积分赛获胜奖励金币 });
                        }
                        rewards.ForEach(r => Add(a, r));
                        s?.Send(new ResJifenRewardMessage() { ChangeScore = changeScore, Win = won ? 1 : 0, RewardTimes = a.ScoreRewardTimes, Rewards = rewards, MaxGrade = a.MaxGrade });
                        s?.Send(JifenScore(a));
                    }
                    break;
                case FightType.PVP娱乐赛:
                    {
                        int level = new PlayerDataInfo() { YuLeWinTime = a.YuleWinTimes }.YuLeLevel;
                        if (won)
                        {
                            a.YuleWinTimes++;
                            if (a.YuleRewardTimes < d.PVP最大奖励次数)
                            {
                                a.YuleRewardTimes++;
                                rewards.Add(new Reward() { RewardType = (int)奖励类型.金币, RewardNumber = d.娱乐赛获胜奖励金币 });
                            }
                        }
                        rewards.ForEach(r => Add(a, r));
                        s?.Send(new ResYuleRewardMessage() { WinTimes = a.YuleWinTimes, Win = won ? 1 : 0, RewardTimes = a.YuleRewardTimes, Rewards = rewards });
                        if (new PlayerDataInfo() { YuLeWinTime = a.YuleWinTimes }.YuLeLevel > level)
                        {
                            // reaching a level pays the reward shown for it on the training panel (t_funMatch of the level left)
                            List<Reward> up = Tables.Rewards(SrcFactory.t_funMatchContainer.GetBean(level).Reward);
                            up.ForEach(r => Add(a, r));
                            s?.Send(new ResYuleLevelRewardMessage() { YuleLevel = level, Rewards = up });
                        }
                    }
                    break;
                case FightType.PVP金库:
                    if (won)
                    {
                        a.JinkuWin++;
                        rewards.Add(new Reward() { RewardType = (int)奖励类型.金币, RewardNumber = d.金库胜利奖励金币数量 });
                    }
                    else
                    {
                        a.JinkuFail++;
                    }
                    rewards.ForEach(r => Add(a, r));
                    s?.Send(new ResJinkuRewardMessage() { WinTimes = a.JinkuWin, FailTimes = a.JinkuFail, Win = won ? 1 : 0, Rewards = rewards });
                    if (won && a.JinkuWin == d.金库胜利次数上限)
                    {
                        List<Reward> all = Tables.Rewards(d.金库全胜奖励);
                        all.ForEach(r => Add(a, r));
                        s?.Send(new ResJinkuCompleteVictoryRewardMessage() { Rewards = all });
                    }
                    break;
                case FightType.PVP周赛:
                    if (won)
                    {
                        a.ZhousaiWin++;
                        if (d.周赛每次胜利奖励金钱 > 0)
                        {
                            rewards.Add(new Reward() { RewardType = (int)奖励类型.金币, RewardNumber = d.周赛每次胜利奖励金钱 });
                        }
                    }
                    else
                    {
                        // a lost race cannot be used again this week
                        a.ZhousaiFail++;
                        foreach (int race in new[] { f.Boxers[0].Race1, f.Boxers[0].Race2 })
                        {
                            if (race >= 0 && !a.ZhousaiForbidden.Contains(race))
                            {
                                a.ZhousaiForbidden.Add(race);
                            }
                        }
                    }
                    rewards.ForEach(r => Add(a, r));
                    s?.Send(new ResZhousaiRewardMessage() { WinTimes = a.ZhousaiWin, FailTimes = a.ZhousaiFail, Win = won ? 1 : 0, Relive = a.ZhousaiRelive, Forbidden = new List<int>(a.ZhousaiForbidden), Rewards = rewards });
                    break;
                case FightType.PVP流星拳赛:
                    if (won)
                    {
                        a.MoheWin++;
                        rewards.Add(new Reward() { RewardType = (int)奖励类型.金币, RewardNumber = d.流星拳赛相关.每次胜利奖励金币 });
                    }
                    else
                    {
                        a.MoheFail++;
                    }
                    rewards.ForEach(r => Add(a, r));
                    s?.Send(new ResMoheRewardMessage() { WinTimes = a.MoheWin, FailTimes = a.MoheFail, Win = won ? 1 : 0, Rewards = rewards });
                    if (a.MoheWin >= d.流星拳赛相关.最大胜利次数 || a.MoheFail >= d.流星拳赛相关.允许失败次数)
                    {
                        a.MoheOpening = 0;
                        MoheBox(a);
                    }
                    break;
            }
        }

        // the server's new week: last week's weekly players by wins get the 周赛排名奖励配置 row of their place (gold, dust,
        // legendary and epic cards), paid when the player next opens the weekly cup (its form handles the second link's message)
        void ZhousaiRanking()
        {
            int week = System.Globalization.ISOWeek.GetYear(day.AddDays(-1)) * 100 + System.Globalization.ISOWeek.GetWeekOfYear(day.AddDays(-1));
            List<Account> ranked = accounts.Values.Where(x => x.ZhousaiWeek == week && x.ZhousaiWin > 0).OrderByDescending(x => x.ZhousaiWin).ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                周赛排名奖励 row = GameDatas.clientGameData.周赛排名奖励配置.FirstOrDefault(r => i + 1 <= r.最低名次);
                if (row == null)
                {
                    break;
                }
                消息_周赛排名奖励 msg = new 消息_周赛排名奖励() { 名次 = i + 1, 金币 = row.金币, 粉尘 = row.粉尘, 卡 = new List<int>() };
                foreach (卡牌稀有度 rarity in Enumerable.Repeat(卡牌稀有度.传说, row.橙卡).Concat(Enumerable.Repeat(卡牌稀有度.史诗, row.紫卡)))
                {
                    List<dCard> pool = GameDatas.Cards_Dic.Values.Where(c => c.稀有度 == rarity).ToList();
                    msg.卡.Add(pool[Rand.Next(pool.Count)].ID);
                }
                ranked[i].ZhousaiRanking = msg;
            }
        }

        // a place of last week, paid and told on the second link
        void ZhousaiRankingReward(Account a)
        {
            消息_周赛排名奖励 msg = a.ZhousaiRanking;
            if (msg == null || a.GsLink == null)
            {
                return;
            }
            Add(a, new Reward() { RewardType = (int)奖励类型.金币, RewardNumber = msg.金币 });
            Add(a, new Reward() { RewardType = (int)奖励类型.粉尘, RewardNumber = msg.粉尘 });
            msg.卡.ForEach(id => Add(a, new Reward() { RewardType = (int)奖励类型.卡牌, RewardNumber = 1, RewardId = id }));
            GsSend(a.GsLink, RalsaRa.MsgType.S2C_周赛排名奖励, msg);
            a.ZhousaiRanking = null;
        }

        // ---- star ocean ----

        // today's barriers: the t_oceanlibrary rows of the account's difficulty, in order
        List<string> XinghaiBarriers(Account a)
        {
            T_oceanBean ocean = SrcFactory.t_oceanContainer.GetList.FirstOrDefault(o => o.Difficulty == a.XinghaiLevel);
            return SrcFactory.t_oceanlibraryContainer.GetList.Where(b => ocean != null && b.Library_id == ocean.Library).Select(b => b.Id).ToList();
        }

        ResXinghaiBarriersMessage Xinghai(Account a)
        {
            return new ResXinghaiBarriersMessage() { Date = a.XinghaiDate, WinTimes = a.XinghaiWins, Barriers = XinghaiBarriers(a), ForbiddenRaces = new List<int>(a.XinghaiForbidden) };
        }

        void ChallengeXinghai(Session s, Account a, ReqChallengeXinghaiBarrierMessage r)
        {
            List<string> barriers = XinghaiBarriers(a);
            int index = barriers.IndexOf(r.ChallengeBarrier);
            List<int> deck = DeckOf(a, r.CardGroupId);
            BoxerInfo me = new BoxerInfo() { Race1 = -1, Race2 = -1 };
            if (deck != null)
            {
                SetRaces(me, deck);
            }
            int result = a.Fight != null || r.Date != a.XinghaiDate || index < 0 ? 1 : !ModeUnlocked(a, FunctionOf((int)FightType.PVE星海)) ? 2
                : deck == null || deck.Count != GameDatas.clientGameData.卡组张数限制 ? 3
                : me.Race2 < 0 || a.XinghaiForbidden.Contains(me.Race1) || a.XinghaiForbidden.Contains(me.Race2) ? 4
                : a.XinghaiWins >= barriers.Count ? 5 : index > a.XinghaiWins ? 6 : 0;
            s.Send(new ResChallengeXinghaiBarrierMessage() { CardGroupId = r.CardGroupId, Result = result, Fightstate = 0 });
            if (result != 0)
            {
                return;
            }
            T_oceanlibraryBean bean = SrcFactory.t_oceanlibraryContainer.GetBean(r.ChallengeBarrier);
            List<int> bosses = Tables.Ints(bean.Picture).Where(id => DBtools.GetCardMod(id) != null).ToList();
            List<int> enemyDeck = bosses.Count > 0 ? Enumerable.Range(0, deck.Count).Select(i => bosses[i % bosses.Count]).ToList() : new List<int>(deck);
            BoxerInfo enemy = new BoxerInfo() { ShowInfo = new ShowInfo() { Name = bean.Name, Head = a.Head, Country = -1 } };
            SetRaces(enemy, enemyDeck);
            Fight f = null;
            f = StartBattle(s, a, (int)FightType.PVE星海, deck, enemy, enemyDeck, (x, won) =>
            {
                Record(x, f, won);
                List<Reward> rewards = new List<Reward>();
                if (won)
                {
                    // a barrier is won once a day, in order
                    x.XinghaiWins = Math.Max(x.XinghaiWins, index + 1);
                    rewards = Tables.Rewards(bean.Reward);
                    rewards.ForEach(rw => Add(x, rw));
                }
                else
                {
                    // the races of a lost deck cannot challenge again today
                    foreach (int race in new[] { me.Race1, me.Race2 })
                    {
                        if (!x.XinghaiForbidden.Contains(race))
                        {
                            x.XinghaiForbidden.Add(race);
                        }
                    }
                }
                x.Session?.Send(new ResChallengeXinghaiBarrierResultMessage() { Winner = won ? 0 : 1, Result = 0, Rewards = rewards });
                x.Session?.Send(Xinghai(x));
            });
            Recording(a, f);
        }

        // ---- magic box ----

        ResMoheWinTimesMessage Mohe(Account a)
        {
            return new ResMoheWinTimesMessage()
            {
                FreeTimes = 0,
                OpenTimes = a.MoheOpenTimes,
                Opening = a.MoheOpening,
                WinTimes = a.MoheWin,
                FailTimes = a.MoheFail,
                DrawTimes = a.MoheDraws,
                NextRace = a.MoheNextRace,
                Cards = new List<int>(a.MoheCards),
                SelectCards = new List<int>(a.MoheSelect)
            };
        }

        // the races that have cards in the box's pool
        static List<int> MoheRaces()
        {
            return GameDatas.Cards_Dic.Values.Where(c => c.种族 != 种族枚举.none && c.种族 != 种族枚举.无).Select(c => (int)c.种族).Distinct().OrderBy(r => r).ToList();
        }

        // joining costs the t_boxcost row of the chosen way (OpenType 3: row 1, else row 2)
        void MoheOpen(Session s, Account a, int openType)
        {
            List<Reward> cost = Tables.Rewards(SrcFactory.t_boxcostContainer.GetBean(openType == 3 ? 1 : 2).Cost);
            Reward lacking = cost.FirstOrDefault(c => Currency(a, c.RewardType) < c.RewardNumber);
            int reason = !ModeUnlocked(a, FunctionOf((int)FightType.PVP流星拳赛)) ? 4 : a.MoheOpening != 0 ? 3
                : lacking == null ? 0 : lacking.RewardType == (int)奖励类型.体力 ? 2 : 1;
            if (reason != 0)
            {
                s.Send(new ResOpenMoheFailMessage() { OpenType = openType, Reason = reason });
                return;
            }
            cost.ForEach(c => Pay(a, c.RewardType, c.RewardNumber));
            List<int> races = MoheRaces();
            a.MoheOpenTimes++;
            a.MoheOpening = 1;
            a.MoheWin = 0;
            a.MoheFail = 0;
            a.MoheDraws = 0;
            a.MoheCards.Clear();
            a.MoheSelect.Clear();
            a.MoheNextRace = races.Count > 0 ? races[Rand.Next(races.Count)] : -1;
            s.Send(Mohe(a));
        }

        // the end of a run opens the box of the wins reached (one, three, six, nine, twelve): one prize of it, by weight
        void MoheBox(Account a)
        {
            MiscGameData.流行拳赛相关配置 box = GameDatas.clientGameData.流星拳赛相关;
            限制赛宝箱奖励设置[] prizes = a.MoheWin >= 12 ? box.十二胜宝箱奖励 : a.MoheWin >= 9 ? box.九胜宝箱奖励 : a.MoheWin >= 6 ? box.六胜宝箱奖励
                : a.MoheWin >= 3 ? box.三胜宝箱奖励 : a.MoheWin >= 1 ? box.一胜宝箱奖励 : null;
            if (prizes == null)
            {
                return;
            }
            int roll = Rand.Next(prizes.Sum(p => p.权重));
            限制赛宝箱奖励设置 prize = prizes.First(p => (roll -= p.权重) < 0);
            Reward reward = new Reward() { RewardType = (int)prize.类型, RewardNumber = Rand.Next(prize.数量下限, prize.数量上限 + 1) };
            Add(a, reward);
            a.Session?.Send(new ResMoheCompleteVictoryRewardMessage() { Rewards = new List<Reward>() { reward } });
        }

        // a draw: cards of the announced race, by the box's rarity weights; the box fills to 20 from the first draws
        void MoheDraw(Session s, Account a)
        {
            MiscGameData.流行拳赛相关配置 box = GameDatas.clientGameData.流星拳赛相关;
            if (a.MoheOpening == 0 || a.MoheDraws >= box.可开包数)
            {
                s.Send(new ResDrawMoheFailMessage() { Reason = 1 });
                return;
            }
            if (a.MoheSelect.Count > 0)
            {
                s.Send(new ResDrawMoheFailMessage() { Reason = 2 });
                return;
            }
            List<dCard> pool = GameDatas.Cards_Dic.Values.Where(c => (int)c.种族 == a.MoheNextRace && (box.不可能开出卡牌 == null || !box.不可能开出卡牌.Contains(c.ID))).ToList();
            RarityWeight weight = box.魔盒中卡牌稀有度 != null && box.魔盒中卡牌稀有度.Length > 0 ? box.魔盒中卡牌稀有度[0] : null;
            int count = 20 / (box.可开包数 - 1);
            for (int i = 0; i < count && pool.Count > 0; i++)
            {
                List<dCard> rarity = pool;
                if (weight != null && weight.Total > 0)
                {
                    int roll = Rand.Next(weight.Total);
                    foreach (卡牌稀有度 r in new[] { 卡牌稀有度.普通, 卡牌稀有度.稀有, 卡牌稀有度.史诗, 卡牌稀有度.传说 })
                    {
                        roll -= weight.Get((int)r);
                        if (roll < 0)
                        {
                            List<dCard> of = pool.Where(c => c.稀有度 == r).ToList();
                            rarity = of.Count > 0 ? of : pool;
                            break;
                        }
                    }
                }
                a.MoheSelect.Add(rarity[Rand.Next(rarity.Count)].ID);
            }
            a.MoheDraws++;
            List<int> races = MoheRaces();
            a.MoheNextRace = races.Count > 0 ? races[Rand.Next(races.Count)] : -1;
            s.Send(Mohe(a));
        }

        // a save: the removed cards leave the box, the added ones come from the draw (or are already in the box); the rest of the draw is dropped
        void MoheSave(Session s, Account a, List<int> remove, List<int> add)
        {
            List<int> cards = new List<int>(a.MoheCards);
            List<int> select = new List<int>(a.MoheSelect);
            List<int> kept = new List<int>(a.MoheCards);
            int reason = 0;
            foreach (int id in remove ?? new List<int>())
            {
                if (!cards.Remove(id) || !kept.Remove(id))
                {
                    reason = 3;
                }
            }
            foreach (int id in add ?? new List<int>())
            {
                if (select.Remove(id))
                {
                    cards.Add(id);
                }
                else if (!kept.Remove(id))
                {
                    reason = 2;
                }
            }
            if (reason == 0 && (cards.Count > 20 || a.MoheCards.Count == 20 && cards.Count != 20))
            {
                reason = 1;
            }
            if (reason == 0)
            {
                a.MoheCards = cards;
                a.MoheSelect.Clear();
                s.Send(Mohe(a));
            }
            s.Send(new ResSaveMoheFailMessage() { Reason = reason });
        }

        // ---- replays ----

        // what a replay starts from: both sides and the round-0 snapshot that StartBattle sent
        void Recording(Account a, Fight f)
        {
            RecordingInfo rec = new RecordingInfo()
            {
                FightId = f.FightId,
                BoxerInfo = new ResBoxerInfoMessage() { Boxer1 = f.Boxers[0], Boxer2 = f.Boxers[1] },
                RoundInfos = new List<ResRoundInfoMessage>(),
                OperateInfos = new List<OperateInfo>(),
                ResultInfo = new ResultInfo()
            };
            ResRoundInfoMessage round = new ResRoundInfoMessage() { Seed = f.RoundSeed, Round = 0, Index = 0, FightStep = (int)游戏阶段.战斗开始阶段, Fighters = new List<BaseFighter>(), Areas = new List<int>() };
            round.Boxer1 = new BoxerRoundInfo() { CardsInHand = new List<Card>(), Cards = new List<int>(f.State.玩家状态[0].Deck), CardsInLib = new List<int>(f.State.玩家状态[0].Deck), Hp = 初始生命, Mana = 0 };
            round.Boxer2 = new BoxerRoundInfo() { CardsInHand = new List<Card>(), Cards = new List<int>(f.State.玩家状态[1].Deck), CardsInLib = new List<int>(f.State.玩家状态[1].Deck), Hp = 初始生命, Mana = 0 };
            rec.RoundInfos.Add(round);
            a.Recordings[f.FightId] = rec;
            a.RecordingId = f.FightId;
            a.RecordingOpen = true;
            a.RoundStart = DateTime.Now;
        }

        // the operations of the battle being played, as the replay applies them: the round, the time into it, who did what
        void Operate(Account a, 玩家操作记录类型 type, int boxer, Deploy deploy, long seed = 0)
        {
            RecordingInfo rec;
            if (!Recorded(a, out rec))
            {
                return;
            }
            rec.OperateInfos.Add(new OperateInfo()
            {
                BoxerIndex = boxer,
                Seed = seed,
                Round = rec.RoundInfos.Count - 1,
                DurationRoundTime = (int)(DateTime.Now - a.RoundStart).TotalMilliseconds,
                Deploy = deploy,
                OperateType = (int)type
            });
        }

        // the battle being recorded: the one being played, or the one that has just ended on this request
        bool Recorded(Account a, out RecordingInfo rec)
        {
            rec = null;
            return (a.Fight != null ? a.Fight.FightId == a.RecordingId : a.RecordingOpen) && a.Recordings.TryGetValue(a.RecordingId, out rec);
        }

        // a round of the battle being played has started: its snapshot, which the replay's step controls set
        void NextRound(Account a)
        {
            RecordingInfo rec;
            if (a.Fight != null && Recorded(a, out rec))
            {
                rec.RoundInfos.Add(RoundSnapshot(a.Fight, 0, 游戏阶段.部署阶段));
                a.RoundStart = DateTime.Now;
            }
        }

        // the round's plays as the server took them, each side's under its index, then the end of the deploy phase with the round's seed
        void RecordDeploy(Account a, List<Deploy>[] deploys, long seed)
        {
            RecordingInfo rec;
            if (!Recorded(a, out rec))
            {
                return;
            }
            for (int side = 0; side < 2; side++)
            {
                foreach (Deploy d in deploys[side])
                {
                    Operate(a, d.X == 100 ? 玩家操作记录类型.烧卡 : 玩家操作记录类型.使用卡牌, side, d);
                }
            }
            Operate(a, 玩家操作记录类型.部署结束, 0, new Deploy());
            Operate(a, 玩家操作记录类型.部署结束, 1, new Deploy());
            Operate(a, 玩家操作记录类型.部署阶段结束, 0, new Deploy(), seed);
        }

        // the list row of a finished battle: the winner as Boxer1; the replay's end: the winner's side, and a surrender as its operation
        void Record(Account a, Fight f, bool won)
        {
            RecordingInfo rec;
            if (a.Recordings.TryGetValue(f.FightId, out rec))
            {
                rec.ResultInfo.Vectory = won ? 0 : 1;
                rec.ResultInfo.Reason = (int)f.State.结束原因;
                if (f.State.结束原因 == BattleState.游戏结束原因.玩家投降)
                {
                    Operate(a, 玩家操作记录类型.投降, won ? 1 : 0, new Deploy());
                }
            }
            a.Records.Insert(0, new FightRecordInfo() { FightId = f.FightId, FightType = f.FightType, Boxer1 = f.Boxers[won ? 0 : 1], Boxer2 = f.Boxers[won ? 1 : 0], FightTime = Now });
            while (a.Records.Count > MaxRecords)
            {
                a.Recordings.Remove(a.Records[MaxRecords].FightId);
                a.Records.RemoveAt(MaxRecords);
            }
        }
    }
}
