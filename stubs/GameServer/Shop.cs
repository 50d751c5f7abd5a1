// Stand-in for the game server: card packs, the dust and secret shops and the paid store.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class Account
    {
        // pack id -> today's paid times (the price step) and all the times opened
        public Dictionary<int, CardPackageInfo> Packs = new Dictionary<int, CardPackageInfo>();
        public DateTime PackDay;
    }

    public partial class GameServer
    {
        void HandleShop(Session s, Account a, Message m)
        {
            switch (m)
            {
                case ReqCardPackageTimesMessage _: s.Send(PackInfo(a)); break;
                case ReqBuyCardPackageMessage r: BuyPack(s, a, r.PackageId, r.PayTimes, r.Currency); break;
            }
        }

        ResCardPackageInfoMessage PackInfo(Account a)
        {
            return new ResCardPackageInfoMessage() { Packages = SrcFactory.t_cardshopContainer.GetList.Select(x => PackOf(a, x.Id)).ToList() };
        }

        // the paid times start again each day, the opened times stay
        static CardPackageInfo PackOf(Account a, int id)
        {
            if (a.PackDay != a.Day)
            {
                a.PackDay = a.Day;
                foreach (CardPackageInfo p in a.Packs.Values)
                {
                    p.PayTimes = 0;
                }
            }
            if (!a.Packs.ContainsKey(id))
            {
                a.Packs[id] = new CardPackageInfo() { PackageId = id };
            }
            return a.Packs[id];
        }

        // the unlock conditions (t_function) that the packs use, as Player.判断是否满足解锁条件 reads them
        static bool PackUnlocked(Account a, int function)
        {
            T_functionBean f = SrcFactory.t_functionContainer.GetBean(function);
            if (f == null)
            {
                return true;
            }
            switch (f.Type)
            {
                case 1: return f.Value <= a.Packs.Values.Sum(p => p.TotalTimes);
                case 5: return f.Value <= a.Level;
                case 18:
                case 19:
                case 20: return a.Packs.ContainsKey(f.Type - 17) && f.Value <= a.Packs[f.Type - 17].TotalTimes;
            }
            return true;
        }

        // Currency 0 = gold, 13 = diamonds; the price is t_lotter's for today's paid times (CurrencyUtil), the first
        // Free opens cost nothing; each open earns the pack's Mark points. Results as ShopControl.BuyPackCallback reads
        // them: 1 sold out, 2 locked (unless the test panel or the GM panel opened it), 3 gold short, 4 data error,
        // 6 diamonds short.
        void BuyPack(Session s, Account a, int id, int payTimes, int currency)
        {
            T_cardshopBean bean = SrcFactory.t_cardshopContainer.GetBean(id);
            CardPackageInfo p = bean != null ? PackOf(a, id) : null;
            int diamond = 0, gold = 0;
            if (p != null)
            {
                CurrencyUtil.GetCardCurrencyOrPrice(id, p.PayTimes, out diamond, out gold);
                if (p.TotalTimes < bean.Free)
                {
                    diamond = gold = 0;
                }
            }
            int type = currency == 13 ? (int)奖励类型.钻石 : (int)奖励类型.金币;
            int price = currency == 13 ? diamond : gold;
            int result = p == null || payTimes != p.PayTimes || currency != 0 && currency != 13 ? 4
                : !a.OpenPacks.Contains(id) && !PackUnlocked(a, bean.Unlock) ? 2
                : bean.Num > 0 && p.TotalTimes >= bean.Num ? 1
                : Currency(a, type) < price ? (currency == 13 ? 6 : 3) : 0;
            ResBuyCardPackageMessage reply = new ResBuyCardPackageMessage() { Result = result, PackageId = id, PayTimes = p != null ? p.PayTimes : 0 };
            if (result == 0)
            {
                Pay(a, type, price);
                p.PayTimes++;
                p.TotalTimes++;
                a.Points += bean.Mark;
                reply.PayTimes = p.PayTimes;
                reply.Cards = OpenPack(a, bean);
                Count(a, 任务枚举.开启卡包);
            }
            s.Send(reply);
        }

        // a card as Player.获得卡牌 takes it: a copy past the limit (1 legend, 3 others) turns to its dust price (true)
        static bool AddCard(Account a, int id)
        {
            dCard card = DBtools.GetCardMod(id);
            int owned;
            a.Cards.TryGetValue(id, out owned);
            if (owned >= (card.稀有度 == 卡牌稀有度.传说 ? 1 : 3))
            {
                a.Dust += GameDatas.clientGameData.粉尘转换价格[(int)card.稀有度];
                return true;
            }
            a.Cards[id] = owned + 1;
            return false;
        }

        // a pack holds Max cards, each drawn by 抽卡概率倍率 from the pack's card list (CardPacks) or else from the
        // cards of its races less NoneCard; a copy past the limit turns to dust (ChangeNumber 1)
        List<Reward> OpenPack(Account a, T_cardshopBean bean)
        {
            CardPackConfig config = GameDatas.ShopPackList.FirstOrDefault(x => (int)x.packType == bean.Id);
            List<int> races = Tables.Ints(bean.Race), none = Tables.Ints(bean.NoneCard);
            List<dCard> pool = config != null && config.cardConfig != null && config.cardConfig.Length > 0
                ? config.cardConfig.Select(DBtools.GetCardMod).Where(c => c != null).ToList()
                : GameDatas.Cards_Dic.Values.Where(c => races.Contains((int)c.种族) && !none.Contains(c.ID)).ToList();
            List<Reward> cards = new List<Reward>();
            for (int i = 0; i < bean.Max && pool.Count > 0; i++)
            {
                double roll = Rand.NextDouble() * pool.Sum(Weight);
                dCard card = pool.FirstOrDefault(c => (roll -= Weight(c)) < 0) ?? pool[pool.Count - 1];
                cards.Add(new Reward() { RewardType = (int)奖励类型.卡牌, RewardId = card.ID, RewardNumber = 1, ChangeNumber = AddCard(a, card.ID) ? 1 : 0 });
            }
            return cards;
        }

        // a card's weight in a pack draw
        static float Weight(dCard c)
        {
            return c is dCard_Unit u ? u.抽卡概率倍率 : c is dCard_Other o ? o.抽卡概率倍率 : 0;
        }
    }
}
