// Stand-in for the game server: the card collection and the decks.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class Account
    {
        public List<CardGroupInfo> Decks = new List<CardGroupInfo>();
        public HashSet<int> SeenCards = new HashSet<int>();
    }

    public partial class GameServer
    {
        long nextGroupId = 1;

        void HandleDeck(Session s, Account a, Message m)
        {
            switch (m)
            {
                case ReqCreateCardGroupMessage _:
                    CardGroupInfo created = new CardGroupInfo() { GroupId = nextGroupId++, Name = "" };
                    a.Decks.Add(created);
                    s.Send(new ResCreateCardGroupMessage() { GroupId = created.GroupId });
                    break;
                case ReqDeleteCardGroupMessage r:
                    bool deleted = a.Decks.Count > 1 && a.Decks.RemoveAll(g => g.GroupId == r.GroupId) > 0;
                    s.Send(new ResDeleteCardGroupMessage() { GroupId = deleted ? r.GroupId : -1 });
                    break;
                case ReqSetCardGroupMessage r:
                    CardGroupInfo saved = a.Decks.Find(g => g.GroupId == r.GroupId);
                    if (saved != null && DeckAllowed(a, r.Cards))
                    {
                        saved.Cards = r.Cards;
                    }
                    s.Send(new ResSetCardGroupMessage());
                    break;
                case ReqSetCardGroupNameMessage r: RenameDeck(s, a, r.GroupId, r.Name ?? ""); break;
                case ReqCopyCardGroupMessage r:
                    CardGroupInfo original = a.Decks.Find(g => g.GroupId == r.GroupId);
                    CardGroupInfo copy = null;
                    if (original != null)
                    {
                        copy = new CardGroupInfo() { GroupId = nextGroupId++, Name = original.Name, Cards = new List<int>(original.Cards) };
                        a.Decks.Add(copy);
                    }
                    s.Send(new ResCopyCardGroupInfoMessage() { Result = copy != null ? 0 : 1, Group = copy ?? new CardGroupInfo() { Name = "" } });
                    break;
                case ReqShowNewCardMessage r: a.SeenCards.Add(r.CardId); break;
            }
        }

        // a new account owns the starter deck of the data (MiscDatas 新手卡组配置) and its cards
        void NewDecks(Account a)
        {
            套牌 starter = GameDatas.clientGameData.新手卡组配置;
            foreach (int id in starter.Deck)
            {
                int n;
                a.Cards.TryGetValue(id, out n);
                a.Cards[id] = n + 1;
            }
            a.Decks.Add(new CardGroupInfo() { GroupId = nextGroupId++, Name = starter.名称, Cards = new List<int>(starter.Deck) });
        }

        // the account's cards (one entry a copy), those not yet looked at, and its decks
        ResCardsMessage Cards(Account a)
        {
            return new ResCardsMessage()
            {
                Cards = a.Cards.SelectMany(p => Enumerable.Repeat(p.Key, p.Value)).ToList(),
                NewCards = a.Cards.Keys.Where(id => !a.SeenCards.Contains(id)).ToList(),
                Groups = a.Decks
            };
        }

        // the client's rules: at most 卡组张数限制 cards, of each card no more copies than owned (3 at most, a legend once),
        // at most two races
        static bool DeckAllowed(Account a, List<int> cards)
        {
            return cards.Count <= GameDatas.clientGameData.卡组张数限制
                && cards.GroupBy(id => id).All(g => a.Cards.ContainsKey(g.Key)
                    && g.Count() <= Math.Min(a.Cards[g.Key], GameDatas.Cards_Dic[g.Key].稀有度 == 卡牌稀有度.传说 ? 1 : 3))
                && cards.Select(id => GameDatas.Cards_Dic[id].种族).Distinct().Count() <= CardSystem.MaxRaceNum;
        }

        // 0 renamed, 1 no such deck or an empty or too long name (12 as role names count, a Chinese character 2), 2 a sensitive word
        void RenameDeck(Session s, Account a, long groupId, string name)
        {
            CardGroupInfo deck = a.Decks.Find(g => g.GroupId == groupId);
            string word;
            WordFilter.ReplaceKeyWords(name, out word);
            int result = deck == null || name.Trim() == "" || GankTools.计算字符串显示长度(name.Trim()) > 12 ? 1 : string.IsNullOrEmpty(word) ? 0 : 2;
            if (result == 0)
            {
                deck.Name = name;
            }
            s.Send(new ResSetCardGroupNameResultMessage() { Result = result, GroupId = groupId, Name = deck != null ? deck.Name : name });
        }
    }
}
