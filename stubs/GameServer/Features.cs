// Stand-in for the game server: the feature requests of the main screen (player, heads, honour, tasks, liveness,
// sign-in, shops, gifts, vitality, friends, chat, ranks, points rewards, the GM panel), each computed from the account
// and the data tables, and the tasks' and achievements' progress as the player plays.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class Account
    {
        public List<ClientChatInfo> Chats = new List<ClientChatInfo>();
        public DateTime Created = DateTime.UtcNow;
        public int Points, MonthCard, Paid;
        public Dictionary<int, int> PointRewards = new Dictionary<int, int>();
        public HashSet<int> GmOpened = new HashSet<int>(), OpenPacks = new HashSet<int>();
    }

    // a challenge between two players (SocialSystem): ChallengeType 1 = to the world (anyone accepts), 2 = to a friend
    public class PlayerChallenge
    {
        public long Id;
        public int Type, Time;
        public Account Sender, Receiver;
        public List<int> SenderDeck;
        public bool Accepted;
    }

    public partial class GameServer
    {
        const float ChallengeSeconds = SocialSystem.m_worldChallengeTime;
        long nextChatId = 1;
        long nextChallengeId = 1;
        readonly List<PlayerChallenge> challenges = new List<PlayerChallenge>();
        System.Threading.Timer challengeClock;

        void HandleFeature(Session s, Account a, Message m)
        {
            switch (m)
            {
                case ReqSetPlayerCountryMessage r: a.Country = r.Country; break;
                case ReqNewRateMessage r:
                    if (!a.Rates.Contains(r.Rates))
                    {
                        a.Rates.Add(r.Rates);
                    }
                    break;
                case ReqPlayerHonorMessage _:
                    // the counts the server keeps: the fun-match wins and the campaign's won barriers
                    a.Honor.YuleWin = a.YuleWinTimes;
                    a.Honor.Battle = a.Battles.Values.Sum(b => b.Barriers.Sum(x => x.Success));
                    s.Send(new ResPlayerHonorMessage() { Honor = a.Honor });
                    break;
                case ReqSetHeadMessage r:
                    bool owned = a.Heads.ContainsKey(r.HeadId) && (a.Heads[r.HeadId].Limit == 0 || a.Heads[r.HeadId].Limit > Now);
                    if (owned)
                    {
                        a.Head = r.HeadId;
                    }
                    s.Send(new ResSetHeadResultMessage() { Result = owned ? 0 : 1, HeadId = a.Head });
                    break;
                case ReqTaskRewardMessage r: TaskReward(s, a, r.TaskId); break;
                case ReqLivenessMessage _: s.Send(Liveness(a)); break;
                case ReqLivenessRewardMessage r: LivenessReward(s, a, r.RewardId); break;
                case ReqDealSignMessage r: Sign(s, a, r.Choose); break;
                case ReqShopRefreshTimesMessage r:
                    s.Send(new ResShopRefreshTimesMessage() { ShopType = r.ShopType, RefreshTimes = a.Shops.ContainsKey(r.ShopType) ? a.Shops[r.ShopType].RefreshTimes : 0 });
                    break;
                case ReqShopRefreshMessage r: ShopRefresh(s, a, r.ShopType); break;
                case ReqBuyGoodsMessage r: BuyGoods(s, a, r.ShopType, r.MallIndex, r.GoodsId); break;
                case ReqGiftsMessage _: s.Send(Gifts(a)); break;
                case ReqGiftRewardMessage r: GiftReward(s, a, r.GiftId); break;
                case ReqBuyVitalityMessage r: BuyVitality(s, a, r.BuyNum); break;
                case ReqGetVitalityBalloonMessage _:
                    if (a.Balloons > 0)
                    {
                        int add = GameDatas.clientGameData != null ? GameDatas.clientGameData.活力气球回复量 : 6;
                        a.Balloons--;
                        a.Vitality += add;
                        s.Send(new ResVitalityChangeMessage() { Vitality = a.Vitality, RecoverVitalityTime = a.VitalityTime, ChangeNumber = add, Reason = 1 });
                    }
                    s.Send(new ResVitalityBalloonMessage() { Balloon = a.Balloons, RecoverVitalityBalloonTime = a.BalloonTime });
                    break;
                case ReqYuleWinTimesMessage _: s.Send(new ResYuleWinTimesMessage() { WinTimes = a.YuleWinTimes }); break;
                case ReqJinkuWinTimesMessage _: s.Send(new ResJinkuWinTimesMessage() { WinTimes = a.JinkuWin, FailTimes = a.JinkuFail }); break;
                case ReqJifenScoreMessage _: s.Send(JifenScore(a)); break;
                case ReqJifenScoreRewardInfoMessage _: s.Send(ScoreRewardInfo(a)); break;
                case ReqRanksMessage r: Ranks(s, a, r.RankType, r.RankStart, r.RankEnd); break;
                case ReqAddFriendMessage r: AddFriend(s, a, accounts.Values.FirstOrDefault(x => x.PlayerId == r.FriendId)); break;
                case ReqAddFriendByNameMessage r: AddFriend(s, a, accounts.Values.FirstOrDefault(x => x.Name == r.FriendName && x.Name != "")); break;
                case ReqDelFriendMessage r:
                    a.Friends.Remove(r.FriendId);
                    s.Send(new ResDelFriendMessage() { Reason = 0, FriendId = r.FriendId });
                    break;
                case ReqChatMessage r: Chat(s, a, r.ChatType, r.Content, r.Receiver); break;
                case ReqReadChatMessage r:
                    foreach (ChatInfo c in a.Chats.Select(x => x.Chat).Where(x => x.Sender == r.SenderId && x.Receiver == a.PlayerId && x.ChatId <= r.ChatId))
                    {
                        c.Read = 1;
                    }
                    break;
                case ReqChallengeMessage r: Challenge(s, a, r.CardGroupId, r.Receiver, r.ChallengeType); break;
                case ReqRespondsChallengeMessage r: AcceptChallenge(s, a, r.CardGroupId, r.ChallengeId); break;
                case ReqCancelChallengeMessage _: EndChallenge(challenges.Find(x => x.Sender == a && !x.Accepted), x => new ResCancelChallengeMessage() { Challenge = x }); break;
                case ReqRefuseChallengeMessage r: EndChallenge(challenges.Find(x => x.Id == r.ChallengeId && x.Receiver == a && !x.Accepted), x => new ResRefuseChallengeMessage() { Challenge = x }); break;
                case ReqGmCommandMessage r: Gm(s, a, r.GmCommand); break;
                case ReqCardPointRewardMessage r: PointReward(s, a, r.RewardId, r.SelectIndex); break;
                default:
                    HandleBattle(s, a, m);
                    HandleMode(s, a, m);
                    HandleShop(s, a, m);
                    HandleDeck(s, a, m);
                    HandleMail(s, a, m);
                    break;
            }
        }

        public static int Currency(Account a, int type)
        {
            switch ((奖励类型)type)
            {
                case 奖励类型.金币: return a.Gold;
                case 奖励类型.粉尘: return a.Dust;
                case 奖励类型.体力: return a.Vitality;
                case 奖励类型.钻石: return a.Diamond;
            }
            return 0;
        }

        // what the client's Player.AddRewards does to the account, kept on the server's side
        public static void Add(Account a, Reward r)
        {
            switch ((奖励类型)r.RewardType)
            {
                case 奖励类型.金币: a.Gold += r.RewardNumber; break;
                case 奖励类型.粉尘: a.Dust += r.RewardNumber; break;
                case 奖励类型.体力: a.Vitality += r.RewardNumber; break;
                case 奖励类型.钻石: a.Diamond += r.RewardNumber; break;
                case 奖励类型.卡牌:
                    for (int i = 0; i < r.RewardNumber; i++)
                    {
                        AddCard(a, r.RewardId);
                    }
                    break;
                case 奖励类型.随机普通卡牌:
                case 奖励类型.随机稀有卡牌:
                case 奖励类型.随机史诗卡牌:
                case 奖励类型.随机传说卡牌:
                    // a card of that rarity, drawn here: the reward goes on to the client as that card
                    List<int> pool = GameDatas.Cards_Dic.Values.Where(c => (int)c.稀有度 == r.RewardType - (int)奖励类型.随机普通卡牌).Select(c => c.ID).ToList();
                    r.RewardType = (int)奖励类型.卡牌;
                    r.RewardId = pool[Random.Shared.Next(pool.Count)];
                    Add(a, r);
                    break;
            }
        }

        static void Pay(Account a, int type, int price)
        {
            Add(a, new Reward() { RewardType = type, RewardNumber = -price });
        }

        void TaskReward(Session s, Account a, int taskId)
        {
            TaskInfo t;
            T_taskBean bean = SrcFactory.t_taskContainer.GetBean(taskId);
            if (bean == null || !a.Tasks.TryGetValue(taskId, out t))
            {
                return;
            }
            List<int> times = Tables.Ints(bean.TaskTimes);
            List<int> rewardIds = Tables.Ints(bean.TaskReward);
            List<Reward> rewards = new List<Reward>();
            int result = 1;
            if (t.Reward < times.Count && t.Rate >= times[t.Reward])
            {
                T_taskrewardBean reward = t.Reward < rewardIds.Count ? SrcFactory.t_taskrewardContainer.GetBean(rewardIds[t.Reward]) : null;
                rewards = Tables.Rewards(reward != null ? reward.TaskReward : null);
                rewards.ForEach(r => Add(a, r));
                t.Reward++;
                result = 0;
                if (bean.TaskType != 1)
                {
                    a.DayLiveness += 10;
                    a.WeekLiveness += 10;
                    s.Send(Liveness(a));
                }
            }
            s.Send(new ResTaskRewardMessage() { Task = t, Result = result, Rewards = rewards });
        }

        // moves a task on and tells the client (107102)
        void Progress(Account a, int taskId, int add)
        {
            TaskInfo t;
            if (a.Tasks.TryGetValue(taskId, out t))
            {
                t.Rate += add;
                a.Session?.Send(new ResTaskChangeMessage() { Task = t });
            }
        }

        // the daily and weekly tasks that count a kind of play (Tasks data: TaskIndex is t_task's Index, TaskId the kind)
        void Count(Account a, 任务枚举 kind)
        {
            foreach (T_taskBean t in SrcFactory.t_taskContainer.GetList.Where(t => GameDatas.TaskConfigInfo.Any(c => c.TaskIndex == t.Index && c.TaskId == kind)))
            {
                Progress(a, t.Id, 1);
            }
        }

        // the achievements that measure the account (TaskSubdivideType): the best deck's power as DeckTools reckons it, and
        // the cards owned of each race (races in order, as AchievementItem's race icons show them)
        static readonly TaskSubdivideType[] RaceAchievements = { TaskSubdivideType.HaveEmpireCards, TaskSubdivideType.HaveStoneCard,
            TaskSubdivideType.HaveAbyssCard, TaskSubdivideType.HaveWithWinterGodCards, TaskSubdivideType.HaveWithZenCard,
            TaskSubdivideType.HaveSecretCards, TaskSubdivideType.HaveParadiseCard };

        void Measure(Account a)
        {
            int power = a.Decks.Select(d =>
            {
                套牌 deck = new 套牌() { Deck = d.Cards };
                DeckTools.重算套牌(deck);
                return deck.战斗力;
            }).DefaultIfEmpty(0).Max();
            Reach(a, TaskSubdivideType.CardGroupCombatCapability, power);
            for (int race = 0; race < RaceAchievements.Length; race++)
            {
                Reach(a, RaceAchievements[race], a.Cards.Keys.Count(id => (int)DBtools.GetCardMod(id).种族 == race));
            }
        }

        void Reach(Account a, TaskSubdivideType achievement, int value)
        {
            TaskInfo t;
            if (a.Tasks.TryGetValue((int)achievement, out t) && value > t.Rate)
            {
                Progress(a, t.TaskId, value - t.Rate);
            }
        }

        void LivenessReward(Session s, Account a, int rewardId)
        {
            T_activeBean bean = SrcFactory.t_activeContainer.GetBean(rewardId);
            List<Reward> rewards = new List<Reward>();
            int result = 1;
            if (bean != null && a.DayLiveness >= bean.Num && a.LivenessTaken.Add(rewardId))
            {
                rewards = Tables.Rewards(bean.Reward);
                rewards.ForEach(r => Add(a, r));
                result = 0;
            }
            s.Send(new ResLivenessRewardMessage() { RewardId = rewardId, Result = result, Rewards = rewards });
            s.Send(Liveness(a));
        }

        // seven-day sign-in: one sign a day; the day's reward is the round's entry at SignTimes; a chosen card
        // (FIX_CHOOSE_CARD) comes from the client's choice; after the seventh day the next round starts
        void Sign(Session s, Account a, List<int> choose)
        {
            T_signinBean bean = SrcFactory.t_signinContainer.GetBean(a.SignRound);
            List<Reward> all = Tables.Rewards(bean != null ? bean.Reward : null);
            if (a.SignDeal != 0 || a.SignTimes >= all.Count)
            {
                s.Send(new ResSigninRewardMessage() { Result = 1, SiginTimes = a.SignTimes, SigninRound = a.SignRound, Rewards = new List<Reward>() });
                return;
            }
            Reward r = all[a.SignTimes];
            if (r.RewardType == (int)奖励类型.FIX_CHOOSE_CARD && choose != null && choose.Count > 0)
            {
                r = new Reward() { RewardType = (int)奖励类型.卡牌, RewardId = choose[0], RewardNumber = r.RewardNumber };
            }
            Add(a, r);
            a.SignTimes++;
            a.SignDeal = 1;
            s.Send(new ResSigninRewardMessage() { Result = 0, SiginTimes = a.SignTimes, SigninRound = a.SignRound, Rewards = new List<Reward>() { r } });
        }

        // goods of a shop: per t_mall slot, one t_library entry of the slot's library, drawn by probability
        ResGoodsMessage NewGoods(Account a, int type, int refreshTimes)
        {
            ResGoodsMessage shop = new ResGoodsMessage() { ShopType = type, RefreshTimes = refreshTimes, NextRefreshTime = (int)new DateTimeOffset(DateTime.Now.Date.AddDays(1)).ToUnixTimeSeconds() };
            foreach (T_mallBean mall in SrcFactory.t_mallContainer.GetList.Where(x => x.Type == type).OrderBy(x => x.Position))
            {
                List<T_libraryBean> lib = SrcFactory.t_libraryContainer.GetList.Where(x => x.Library == mall.Library).ToList();
                int roll = Rand.Next(Math.Max(1, lib.Sum(x => x.Probability)));
                T_libraryBean pick = lib.FirstOrDefault(x => (roll -= x.Probability) < 0) ?? lib.FirstOrDefault();
                if (pick != null)
                {
                    shop.Goods.Add(new GoodsInfo() { GoodsId = pick.Id });
                }
            }
            return shop;
        }

        void ShopRefresh(Session s, Account a, int type)
        {
            ResGoodsMessage shop;
            if (!a.Shops.TryGetValue(type, out shop))
            {
                return;
            }
            int times = shop.RefreshTimes + 1;
            T_refreshBean cost = SrcFactory.t_refreshContainer.GetList.Find(x => x.Type == type && x.Time == times);
            int result = cost == null ? 1 : Currency(a, cost.Currency) < cost.Number ? 2 : 0;
            if (result == 0)
            {
                Pay(a, cost.Currency, cost.Number);
                a.Shops[type] = shop = NewGoods(a, type, times);
            }
            s.Send(new ResShopRefreshResultMessage() { ShopType = type, RefreshTimes = shop.RefreshTimes, Result = result });
            if (result == 0)
            {
                s.Send(shop);
            }
        }

        // the price as ShopSystem.BuyOneCardCallback reckons it; the goods are the entry's first or later draw
        void BuyGoods(Session s, Account a, int type, int index, int goodsId)
        {
            ResGoodsMessage shop;
            List<Reward> rewards = new List<Reward>();
            int result = 1;
            if (a.Shops.TryGetValue(type, out shop) && index >= 0 && index < shop.Goods.Count && shop.Goods[index].GoodsId == goodsId)
            {
                GoodsInfo goods = shop.Goods[index];
                T_libraryBean product = SrcFactory.t_libraryContainer.GetBean(goods.GoodsId);
                int price = goods.Buy == 1 && goods.BuyedTimes > 1 ? product.Price : product.N_price;
                if (type == (int)购买位置.粉尘秘店 && goods.Discount > 0)
                {
                    price = (int)Math.Ceiling(price * goods.Discount / 100f);
                }
                result = Currency(a, product.Price_type) < price ? 2 : 0;
                if (result == 0)
                {
                    Pay(a, product.Price_type, price);
                    List<int> draw = Tables.Ints(goods.Buy == 1 ? product.Subsequent_random : product.First_random);
                    rewards.Add(new Reward() { RewardType = (int)奖励类型.卡牌, RewardNumber = draw.Count > 1 ? draw[1] : 1, RewardId = draw.Count > 2 ? draw[2] : 0 });
                    for (int n = 0; n < rewards[0].RewardNumber; n++)
                    {
                        AddCard(a, rewards[0].RewardId);
                    }
                    goods.Buy = 1;
                    goods.BuyedTimes++;
                }
            }
            s.Send(new ResBuyGoodsResultMessage() { ShopType = type, MallIndex = index, Result = result, Goods = rewards });
        }

        void GiftReward(Session s, Account a, int giftId)
        {
            T_giftsBean bean = SrcFactory.t_giftsContainer.GetBean(giftId);
            int drawn;
            a.GiftDraws.TryGetValue(giftId, out drawn);
            List<Reward> rewards = new List<Reward>();
            // receiveType 1: the month card's daily gift (UIMonthCardOfBoonForm), only while the month card lasts
            int result = bean == null || drawn >= bean.ReceiveNun ? 1 : bean.Condition != 0 || bean.ReceiveType == 1 && a.MonthCard <= Now ? 2 : 0;
            if (result == 0)
            {
                a.GiftDraws[giftId] = drawn + 1;
                rewards = Tables.Rewards(bean.Gifts);
                rewards.ForEach(r => Add(a, r));
            }
            s.Send(new ResGiftRewardMessage() { GiftId = giftId, Result = result, Rewards = rewards });
            if (bean != null)
            {
                s.Send(new ResGiftMessage() { Gifts = new GiftInfo() { GiftId = giftId, DrawNum = drawn + (result == 0 ? 1 : 0), TotalNum = bean.ReceiveNun } });
            }
        }

        // the buyNum-th purchase of the day costs t_energy[buyNum].Price ([currency, amount]) for its Energy;
        // 2 = not enough of the currency (the client offers to recharge)
        void BuyVitality(Session s, Account a, int buyNum)
        {
            T_energyBean bean = SrcFactory.t_energyContainer.GetBean(a.BuyVitalityNum + 1);
            List<int> price = Tables.Ints(bean != null ? bean.Price : null);
            int result = bean == null || price.Count < 2 || buyNum != a.BuyVitalityNum + 1 ? 1 : Currency(a, price[0]) < price[1] ? 2 : 0;
            if (result == 0)
            {
                Pay(a, price[0], price[1]);
                a.BuyVitalityNum++;
                a.Vitality += bean.Energy;
                s.Send(new ResVitalityChangeMessage() { Vitality = a.Vitality, RecoverVitalityTime = a.VitalityTime, ChangeNumber = bean.Energy, Reason = 49 });
            }
            s.Send(new ResBuyVitalityMessage() { Result = result, BuyNum = a.BuyVitalityNum });
        }

        // 1 = points (score, best grade, win streak); 2 = weekly (this week's wins of the weekly mode)
        void Ranks(Session s, Account a, int type, int start, int end)
        {
            List<Account> order = accounts.Values.Where(x => x.Name != "").OrderByDescending(x => type == 1 ? x.Score : x.ZhousaiWin).ThenBy(x => x.PlayerId).ToList();
            List<RankInfo> ranks = new List<RankInfo>();
            for (int i = Math.Max(0, start - 1); i < Math.Min(order.Count, end); i++)
            {
                Account x = order[i];
                ranks.Add(new RankInfo() { PlayerId = x.PlayerId, ShowInfo = x.Show(), Parameter1 = type == 1 ? x.Score : x.ZhousaiWin, Parameter2 = x.MaxGrade, Parameter3 = x.WinStreak });
            }
            s.Send(new ResRanksMessage() { RankType = type, Ranks = ranks, RankStart = start, RankEnd = end, RankCount = order.Count, MyIndex = order.IndexOf(a) + 1 });
        }

        // reasons as SocialSystem.添加好友结果: 1 self, 2 already a friend, 3 list full (100), 4 no such player
        void AddFriend(Session s, Account a, Account f)
        {
            int reason = f == null ? 4 : f == a ? 1 : a.Friends.Contains(f.PlayerId) ? 2 : a.Friends.Count >= 100 ? 3 : 0;
            if (reason == 0)
            {
                a.Friends.Add(f.PlayerId);
            }
            s.Send(new ResAddFriendMessage() { Reason = reason, Friend = f != null ? FriendOf(f.PlayerId) : new FriendInfo() { ShowInfo = new ShowInfo() } });
        }

        // world chat (1) goes to every online player, private chat (2) and battle chat (3) to the receiver and the sender;
        // both keep the private chat (the last 30 come again at the next login, ResChats)
        void Chat(Session s, Account a, int type, string content, long receiver)
        {
            ResChatMessage msg = new ResChatMessage()
            {
                Chat = new ClientChatInfo()
                {
                    Chat = new ChatInfo() { ChatId = nextChatId++, ChatType = type, Sender = a.PlayerId, Receiver = receiver, Content = content, Read = 0 },
                    ShowInfo = a.Show()
                }
            };
            Account to = accounts.Values.FirstOrDefault(x => x.PlayerId == receiver);
            if (type == 2)
            {
                if (to == null)
                {
                    return;
                }
                a.Chats.Add(msg.Chat);
                to.Chats.Add(msg.Chat);
            }
            foreach (Account x in accounts.Values.Where(x => x.Session != null && (type == 1 || x == a || x.PlayerId == receiver)))
            {
                x.Session.Send(msg);
            }
        }

        // the GM panel's commands ("&addgold 9999", ...) on what the server keeps, each answered with the GM result
        // (second link, UIGM.GM命令执行结果) where its kind fits, else with the state the client reads
        void Gm(Session s, Account a, string command)
        {
            string[] parts = (command ?? "").Split(' ');
            int n;
            int.TryParse(parts.Length > 1 ? parts[1] : "", out n);
            Action<GM命令执行结果枚举, int, int> result = (type, id, num) =>
            {
                if (a.GsLink != null)
                {
                    GsSend(a.GsLink, RalsaRa.MsgType.S2C_GM命令执行结果, new GM命令执行结果(type, new 领取结果(0, id, num)));
                }
            };
            switch (parts[0])
            {
                case "&addgold": a.Gold += n; result(GM命令执行结果枚举.加钱成功, 0, n); break;
                case "&adddiamond":
                case "&paydiamond": a.Diamond += n; result(GM命令执行结果枚举.加钻石成功, 0, n); break;
                case "&addfenchen": a.Dust += n; result(GM命令执行结果枚举.加粉尘成功, 0, n); break;
                case "&addenergy": a.Vitality += n; result(GM命令执行结果枚举.加活力成功, 0, n); break;
                case "&cardpackagepoint": a.Points += n; result(GM命令执行结果枚举.加抽卡包积分成功, 0, n); break;
                case "&pay": a.Paid += n; result(GM命令执行结果枚举.增加充值金额成功, 0, n); break;
                case "&addallcard":
                    // every card up to the copies a deck may hold (a legend once)
                    foreach (dCard c in GameDatas.Cards_Dic.Values)
                    {
                        int had;
                        a.Cards.TryGetValue(c.ID, out had);
                        int add = (c.稀有度 == 卡牌稀有度.传说 ? 1 : 3) - had;
                        if (add > 0)
                        {
                            a.Cards[c.ID] = had + add;
                            result(GM命令执行结果枚举.加卡牌成功, c.ID, add);
                        }
                    }
                    break;
                case "&addmonthcard":
                    a.MonthCard = Math.Max(a.MonthCard, Now) + SrcFactory.t_toolsbufContainer.GetBean((int)BuffType.MONTH_CARD).BuffTime * 60;
                    break;
                case "&addballoon": a.Balloons++; s.Send(new ResVitalityBalloonMessage() { Balloon = a.Balloons, RecoverVitalityBalloonTime = a.BalloonTime }); break;
                case "&restsignin": a.SignDeal = 0; s.Send(new ResSigninInfoMessage() { SiginTimes = a.SignTimes, SigninRound = a.SignRound, SigninDeal = a.SignDeal }); break;
                case "&SIGNIN": Sign(s, a, null); break;
                case "&resetbox": a.LivenessTaken.Clear(); s.Send(Liveness(a)); break;
                case "&resetmohe":
                    a.MoheOpening = a.MoheWin = a.MoheFail = a.MoheDraws = 0;
                    a.MoheCards.Clear();
                    a.MoheSelect.Clear();
                    s.Send(Mohe(a));
                    break;
                // a mode open outside its hours (Mode.IsOpen)
                case "&openjifen": a.GmOpened.Add((int)FightType.PVP积分赛); break;
                case "&openjinku": a.GmOpened.Add((int)FightType.PVP金库); break;
                case "&openzhousai": a.GmOpened.Add((int)FightType.PVP周赛); break;
                case "&openmohe": a.GmOpened.Add((int)FightType.PVP流星拳赛); break;
                case "&openpackage": a.OpenPacks.Add(n); s.Send(PackInfo(a)); break;
                case "&checkcardpackage": s.Send(PackInfo(a)); break;
                case "&winjinku": a.JinkuWin = n; s.Send(new ResJinkuWinTimesMessage() { WinTimes = a.JinkuWin, FailTimes = a.JinkuFail }); break;
                case "&yulelevelto":
                case "&funlvupto":
                    // the fun-match wins that reach level n (t_funMatch: each level's Upgrade wins)
                    a.YuleWinTimes = SrcFactory.t_funMatchContainer.GetList.Where(f => f.Id < n).Sum(f => f.Upgrade);
                    s.Send(new ResYuleWinTimesMessage() { WinTimes = a.YuleWinTimes });
                    break;
                case "&pvemaster":
                case "&pveboss":
                    // every barrier (the boss barriers: all but the small islands, BarrierType 0) won to its clearance
                    foreach (BarrierInfo b in a.Battles.Values.SelectMany(x => x.Barriers).Where(x => parts[0] == "&pvemaster" || x.BarrierType != 0))
                    {
                        b.Success = Math.Max(b.Success, SrcFactory.t_pveContainer.GetBean(b.BarrierId).Clearance);
                    }
                    s.Send(Battles(a));
                    break;
                case "&skipnewbie":
                    a.Rates = SrcFactory.t_guideContainer.GetList.Select(g => g.Id).Union(a.Rates).ToList();
                    s.Send(new ResPlayerNewbieInfoMessage() { Rates = new List<int>(a.Rates) });
                    break;
                case "&suicide":
                    if (a.Fight != null && !a.Fight.Ended)
                    {
                        EndFight(a.Fight, 1, BattleState.游戏结束原因.玩家投降);
                    }
                    break;
                case "&OPPONENTSURRENDER":
                    if (a.Fight != null && !a.Fight.Ended)
                    {
                        EndFight(a.Fight, 0, BattleState.游戏结束原因.玩家投降);
                    }
                    break;
            }
        }

        // points rewards (t_integral): each once, when the points reach its Condition; Kind 1 pays all, 2 the chosen one.
        // Results: 1 no such reward or claimed, 2 too few points, 3 no such choice
        void PointReward(Session s, Account a, int id, int index)
        {
            T_integralBean bean = SrcFactory.t_integralContainer.GetBean(id);
            List<Reward> all = Tables.Rewards(bean != null ? bean.Reward : null), rewards = new List<Reward>();
            int result = bean == null || a.PointRewards.ContainsKey(id) ? 1 : a.Points < bean.Condition ? 2 : index < 0 || index >= all.Count ? 3 : 0;
            if (result == 0)
            {
                a.PointRewards[id] = index;
                rewards = bean.Kind == 1 ? all : new List<Reward>() { all[index] };
                rewards.ForEach(r => Add(a, r));
            }
            s.Send(new ResCardPointRewardMessage() { RewardId = id, SelectIndex = index, Result = result, Rewards = rewards });
        }

        // errors as SocialSystem.OnChallengeError: 2 deck not legal, 3 no such player, 4 the challenger is in a challenge,
        // 5 the receiver is challenging, 6 the receiver is already challenged, 7 offline, 8 in a battle, 10 not a friend
        void Challenge(Session s, Account a, long groupId, long receiver, int type)
        {
            List<int> deck = DeckOf(a, groupId);
            Account to = type == 2 ? accounts.Values.FirstOrDefault(x => x.PlayerId == receiver) : null;
            int reason = deck == null || deck.Count < GameDatas.clientGameData.卡组张数限制 ? 2
                : challenges.Any(x => x.Sender == a || x.Receiver == a) ? 4
                : type != 2 ? 0
                : to == null ? 3 : !a.Friends.Contains(to.PlayerId) || to == a ? 10 : to.Session == null ? 7
                : challenges.Any(x => x.Sender == to) ? 5 : challenges.Any(x => x.Receiver == to) ? 6
                : to.Fight != null && !to.Fight.Ended ? 8 : 0;
            if (reason != 0)
            {
                s.Send(new ResChallengeErrorMessage() { Reason = reason, State = 0 });
                return;
            }
            PlayerChallenge c = new PlayerChallenge() { Id = nextChallengeId++, Type = type, Time = Now, Sender = a, Receiver = to, SenderDeck = deck };
            challenges.Add(c);
            if (challengeClock == null)
            {
                challengeClock = new System.Threading.Timer(_ => ChallengeTick(), null, 1000, 1000);
            }
            SendChallenge(c, new ResChallengeMessage() { Challenge = ChallengeOf(c) });
        }

        // 1 not waiting (taken, cancelled, overdue, or one's own), 2 deck not legal
        void AcceptChallenge(Session s, Account a, long groupId, long challengeId)
        {
            PlayerChallenge c = challenges.Find(x => x.Id == challengeId);
            List<int> deck = DeckOf(a, groupId);
            int reason = c == null || c.Accepted || c.Sender == a || c.Type == 2 && c.Receiver != a ? 1
                : deck == null || deck.Count < GameDatas.clientGameData.卡组张数限制 ? 2 : 0;
            if (reason != 0)
            {
                s.Send(new ResRespondsChallengeErrorMessage() { Reason = reason, State = 0 });
                return;
            }
            c.Receiver = a;
            c.Accepted = true;
            SendChallenge(c, new ResChallengeResultMessage() { Challenge = ChallengeOf(c) });
            // both play: the challenger as boxer 1, the receiver as boxer 2
            BoxerInfo enemy = new BoxerInfo() { ShowInfo = a.Show(), Rank = a.MaxGrade };
            SetRaces(enemy, deck);
            if (c.Sender.Session == null)
            {
                EndChallenge(c, x => new ResCancelChallengeMessage() { Challenge = x });
                return;
            }
            StartBattle(c.Sender.Session, c.Sender, (int)FightType.PVP娱乐赛, c.SenderDeck, enemy, new List<int>(deck), (x, won) =>
            {
                challenges.Remove(c);
                SendChallenge(c, new ResChallengeFightResultMessage() { Challenge = ChallengeOf(c), Winner = won ? 0 : 1 });
            }, a);
        }

        // cancel, refuse and overdue end a challenge that is still waiting; both sides (the world, for a world challenge) hear it
        void EndChallenge(PlayerChallenge c, Func<ClientChallengeInfo, Message> msg)
        {
            if (c == null)
            {
                return;
            }
            challenges.Remove(c);
            SendChallenge(c, msg(ChallengeOf(c)));
        }

        void ChallengeTick()
        {
            lock (stateLock)
            {
                challenges.RemoveAll(x => x.Accepted && (x.Sender.Fight == null || x.Sender.Fight.Ended));
                foreach (PlayerChallenge c in challenges.Where(x => !x.Accepted && Now - x.Time >= ChallengeSeconds).ToList())
                {
                    EndChallenge(c, x => new ResChallengeOverdueMessage() { Challenge = x });
                }
            }
        }

        ClientChallengeInfo ChallengeOf(PlayerChallenge c)
        {
            return new ClientChallengeInfo()
            {
                Challenge = new ChallengeInfo()
                {
                    ChallengeId = c.Id,
                    ChallengeType = c.Type,
                    Sender = new PlayerShowInfo() { PlayerId = c.Sender.PlayerId, ShowInfo = c.Sender.Show() },
                    Receiver = new PlayerShowInfo() { PlayerId = c.Receiver != null ? c.Receiver.PlayerId : 0, ShowInfo = c.Receiver != null ? c.Receiver.Show() : new ShowInfo() { Name = "" } }
                },
                SenderShowInfo = c.Sender.Show(),
                ReceiverShowInfo = c.Receiver != null ? c.Receiver.Show() : new ShowInfo() { Name = "" }
            };
        }

        void SendChallenge(PlayerChallenge c, Message msg)
        {
            foreach (Account x in accounts.Values.Where(x => x.Session != null && (c.Type == 1 || x == c.Sender || x == c.Receiver)))
            {
                x.Session.Send(msg);
            }
        }
    }
}
