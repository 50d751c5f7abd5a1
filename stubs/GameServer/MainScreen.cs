// Stand-in for the game server: a new account (the campaign barriers its wins open), a new day, and the state pushed when the
// main screen has loaded (102203), with the offer to rejoin a running fight (105109).
using System;
using System.Collections.Generic;
using System.Linq;

namespace LocalServer
{
    public partial class GameServer
    {
        const int VitalityInterval = 1800;

        void NewAccount(Account a)
        {
            a.Vitality = GameDatas.clientGameData != null ? GameDatas.clientGameData.玩家初始活力值 : 60;
            a.VitalityTime = Now;
            a.BalloonTime = Now + BalloonHours * 3600;
            UnlockHeads(a);
            a.Head = a.Heads.Keys.DefaultIfEmpty(1).Min();
            foreach (T_taskBean t in SrcFactory.t_taskContainer.GetList)
            {
                a.Tasks[t.Id] = new TaskInfo() { TaskId = t.Id };
            }
            foreach (T_battleBean b in SrcFactory.t_battleContainer.GetList)
            {
                a.Battles[b.Id] = new BattleInfo() { BattleId = b.Id, Barriers = new List<BarrierInfo>() };
                OpenBarriers(a, b.Id);
            }
            NewDecks(a);
            NewDay(a);
            Welcome(a);
        }

        // the campaign's barriers that its wins open (t_pve Pve_num): the wins of its small barriers, each up to its Clearance,
        // as the client's Player.GetPVEPassCount counts them
        void OpenBarriers(Account a, int battleId)
        {
            BattleInfo info = a.Battles[battleId];
            int wins = info.Barriers.Where(x => x.BarrierType == 0).Sum(x => Math.Min(x.Success, SrcFactory.t_pveContainer.GetBean(x.BarrierId).Clearance));
            foreach (string id in SrcFactory.t_battleContainer.GetBean(battleId).Map_list.Split(new[] { '[', ']', '"', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                T_pveBean pve = SrcFactory.t_pveContainer.GetBean(id);
                if (pve != null && pve.Pve_num <= wins && !info.Barriers.Any(x => x.BarrierId == id))
                {
                    info.Barriers.Add(new BarrierInfo() { BarrierId = id, BarrierType = pve.Type });
                }
            }
        }

        // heads whose unlock condition ([kind, value]: 0 = always, 5 = player level) is met
        void UnlockHeads(Account a)
        {
            foreach (T_headBean h in SrcFactory.t_headContainer.GetList)
            {
                List<int> unlock = Tables.Ints(h.Unlock);
                bool open = unlock.Count < 2 || unlock[0] == 0 || unlock[0] == 5 && a.Level >= unlock[1];
                if (open && !a.Heads.ContainsKey(h.Id))
                {
                    a.Heads[h.Id] = new HeadInfo() { HeadId = h.Id, Limit = h.LimitTime > 0 ? Now + h.LimitTime * 86400 : 0 };
                    if (a.Session != null)
                    {
                        a.Session.Send(new ResAddHeadMessage() { Head = a.Heads[h.Id] });
                    }
                }
            }
        }

        void NewDay(Account a)
        {
            bool newWeek = a.Day.AddDays(7) <= day || day.DayOfWeek == DayOfWeek.Monday && a.Day != day;
            a.Day = day;
            foreach (TaskInfo t in a.Tasks.Values)
            {
                int type = SrcFactory.t_taskContainer.GetBean(t.TaskId).TaskType;
                if (type == 2 || type == 3 && newWeek)
                {
                    t.Rate = 0;
                    t.Reward = 0;
                }
            }
            a.DayLiveness = 0;
            a.LivenessTaken.Clear();
            if (newWeek)
            {
                a.WeekLiveness = 0;
            }
            T_signinBean round = SrcFactory.t_signinContainer.GetBean(a.SignRound);
            if (round != null && a.SignTimes >= Tables.Rewards(round.Reward).Count)
            {
                a.SignRound = SrcFactory.t_signinContainer.GetBean(a.SignRound + 1) != null ? a.SignRound + 1 : 1;
                a.SignTimes = 0;
            }
            a.SignDeal = 0;
            a.GiftDraws.Clear();
            a.BuyVitalityNum = 0;
            foreach (int type in SrcFactory.t_mallContainer.GetList.Select(m => m.Type).Distinct())
            {
                a.Shops[type] = NewGoods(a, type, 0);
            }
        }

        static int BalloonHours
        {
            get { return GameDatas.clientGameData != null ? GameDatas.clientGameData.活力气球刷间隔小时 : 12; }
        }

        void RecoverVitality(Account a)
        {
            int max = GameDatas.clientGameData != null ? GameDatas.clientGameData.玩家活力值上限 : 60;
            if (a.Vitality >= max)
            {
                a.VitalityTime = Now;
            }
            else if (Now - a.VitalityTime >= VitalityInterval)
            {
                a.Vitality++;
                a.VitalityTime += VitalityInterval;
                a.Session?.Send(new ResVitalityChangeMessage() { Vitality = a.Vitality, RecoverVitalityTime = a.VitalityTime, ChangeNumber = 1, Reason = 0 });
            }
            if (Now >= a.BalloonTime)
            {
                a.BalloonTime = Now + BalloonHours * 3600;
                a.Balloons = 1;
                a.Session?.Send(new ResVitalityBalloonMessage() { Balloon = a.Balloons, RecoverVitalityBalloonTime = a.BalloonTime });
            }
        }

        void SendMainScreen(Session s, Account a)
        {
            Count(a, 任务枚举.登录游戏);
            s.Send(new ResHeartMessage() { Time = Now });
            s.Send(new ResPlayerNewbieInfoMessage() { Rates = new List<int>(a.Rates) });
            s.Send(new ResHeadInfoMessage() { HeadId = a.Head, Heads = a.Heads.Values.ToList() });
            s.Send(Cards(a));
            SendDaily(s, a);
            s.Send(new ResRechargesMessage() { Recharges = a.Recharges.Select(p => new RechargeInfo() { GoodsId = p.Key, BuyedTimes = p.Value }).ToList() });
            s.Send(JifenScore(a));
            s.Send(ScoreRewardInfo(a));
            s.Send(Battles(a));
            s.Send(new ResFriendsMessage() { Friends = a.Friends.Select(FriendOf).Where(f => f != null).ToList() });
            s.Send(Mails(a));
            s.Send(new ResChatsMessage() { Chats = a.Chats.Skip(Math.Max(0, a.Chats.Count - SocialSystem.m_friendMaxMsgCount)).ToList() });
            if (a.Fight != null && !a.Fight.Ended)
            {
                s.Send(new ResReconnectFightMessage());
            }
        }

        // what a new day changes: tasks, liveness, sign-in, shops, gifts, vitality
        void SendDaily(Session s, Account a)
        {
            s.Send(new ResTaskInfoMessage() { Tasks = a.Tasks.Values.ToList(), TaskRace = 0 });
            s.Send(Liveness(a));
            s.Send(new ResSigninInfoMessage() { SiginTimes = a.SignTimes, SigninRound = a.SignRound, SigninDeal = a.SignDeal });
            // the day's sign by itself, which GameMain's pop-up shows; a card to choose waits for the player's sign
            List<Reward> days = Tables.Rewards(SrcFactory.t_signinContainer.GetBean(a.SignRound)?.Reward);
            if (a.SignDeal == 0 && a.SignTimes < days.Count && days[a.SignTimes].RewardType != (int)奖励类型.FIX_CHOOSE_CARD)
            {
                Sign(s, a, null);
            }
            foreach (ResGoodsMessage shop in a.Shops.Values)
            {
                s.Send(shop);
            }
            s.Send(Gifts(a));
            s.Send(new ResVitalityMessage() { Vitality = a.Vitality, RecoverVitalityTime = a.VitalityTime, VitalityBalloon = a.Balloons, RecoverVitalityBalloonTime = a.BalloonTime, BuyNum = a.BuyVitalityNum });
        }

        ResLivenessMessage Liveness(Account a)
        {
            return new ResLivenessMessage()
            {
                DayLiveness = a.DayLiveness,
                WeekLiveness = a.WeekLiveness,
                Rewards = SrcFactory.t_activeContainer.GetList.Select(r => new LivenessRewardInfo()
                {
                    RewardId = r.Id,
                    State = a.LivenessTaken.Contains(r.Id) ? 2 : a.DayLiveness >= r.Num ? 1 : 0
                }).ToList()
            };
        }

        ResGiftsMessage Gifts(Account a)
        {
            return new ResGiftsMessage()
            {
                Gifts = SrcFactory.t_giftsContainer.GetList.Select(g => new GiftInfo()
                {
                    GiftId = g.Id,
                    DrawNum = a.GiftDraws.ContainsKey(g.Id) ? a.GiftDraws[g.Id] : 0,
                    TotalNum = g.ReceiveNun
                }).ToList()
            };
        }

        ResJifenScoreMessage JifenScore(Account a)
        {
            // the season ends with the month of the server's day
            DateTime month = day.AddDays(1 - day.Day).AddMonths(1);
            return new ResJifenScoreMessage()
            {
                Score = a.Score,
                MaxGrade = a.MaxGrade,
                RewardTimes = a.ScoreRewardTimes,
                ContinuousWinTimes = a.WinStreak,
                SeasonTime = Now + (int)(month - day - DateTime.Now.TimeOfDay).TotalSeconds
            };
        }

        ResBattlesMessage Battles(Account a)
        {
            return new ResBattlesMessage() { Battles = a.Battles.Values.ToList() };
        }

        FriendInfo FriendOf(long playerId)
        {
            Account f = accounts.Values.FirstOrDefault(x => x.PlayerId == playerId);
            return f == null ? null : new FriendInfo() { FriendId = f.PlayerId, ShowInfo = f.Show() };
        }
    }
}
