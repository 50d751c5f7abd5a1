/*
 * Builds lists of card IDs for a deck from the player's cards, keeping only cards of one or two
 * races. CalDeck and CalNowDeck first fill cost bands from the highest cost down, taking the first
 * sorted non-magic cards of each band. They then top the deck up by rarity through AddCard until
 * CardSystem.DeckMaxNum is reached. They share the static deckList, num and remainNum with
 * AddCard, so each call replaces the previous result. CalDeckFunc orders the cards using tempList,
 * which ChangeDeck sets and which stays set for later builds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class CardControlTool
{
    static List<dCard> newList = new List<dCard>();
    static List<CardInfo> otherList = new List<CardInfo>();
    /// <summary>
    /// Reads Player.卡牌列表 again on every access, so each build sees the current card list.
    /// </summary>
    static List<CardInfo> list { get { return Player.卡牌列表; } }
    static List<int> deckList = new List<int>();
    /// <summary>
    /// Number of slots per cost band, by band index: band 0 holds costs 1–2 (7 slots), band 1 cost
    /// 3 (6), band 2 cost 4 (5) and band 3 cost 5 (3), so the cost pass adds at most 21 cards.
    /// </summary>
    static int[] CostNum = new int[] { 7, 6, 5, 3 };
    static int[] NeedCostNum = new int[4];
    /// <summary>
    /// CalDeck adds the unfilled slots of each short band to this; CalNowDeck resets it to zero.
    /// </summary>
    static int remainNum = 0;//剩余普通卡
    static int magicCount = 0;
    static int highCount = 0;
    /// <summary>
    /// Count of deck entries that AddCard compares with CardSystem.DeckMaxNum; the build methods
    /// set it before AddCard runs.
    /// </summary>
    static int num = 0;

    public static List<int> BuildDeck(List<int> Races)
    {
        return CalDeck(Races);
    }

    public static List<int> AddDeckFinish(List<int> nowList, List<int> Races)
    {
        return CalNowDeck(Races, nowList);
    }

    public static List<int> ChangeDeck(List<int> nowList, List<int> Races)
    {
        // Stored before building so that CalDeckFunc ranks cards already in the current deck ahead
        // of others with the same rarity and newness.
        tempList = nowList;
        return CalDeck(Races);
    }

    public static List<int> tempList;

    /// <summary>
    /// Returns a new list on every call; null or empty Races gives an empty deck.
    /// </summary>
    public static List<int> CalDeck(List<int> Races)
    {
        deckList = new List<int>();
        num = 0;
        if (Races == null || Races.Count == 0)
        {
            return deckList;
        }

        种族枚举 Race1 = (种族枚举)Races[0];
        // With a single race, Race2 is cast from -1, so the filter matches only Race1.
        种族枚举 Race2 = (Races.Count == 2 ? (种族枚举)Races[1] : (种族枚举)(-1));

        List<CardInfo> selfList = list.FindAll(s => s.dCardInfo.种族 == Race1 || s.dCardInfo.种族 == Race2);
        for (int i = CostNum.Length - 1; i >= 0; i--)
        {
            int type = i;
            List<CardInfo> tempCards = selfList.FindAll(s =>
            {
                if (s.isMagic())
                {
                    return false;
                }
                // Band 0 accepts any cost from 1 to 2, and the other bands need exactly type + 2
                // (type 2 means cost 4). Cards costing 0 or more than 5 never enter the cost pass.
                return type == 0 ? s.GetCardCost() > 0 && s.GetCardCost() <= (type + 2) : s.GetCardCost() == (type + 2);
            });
            tempCards.Sort(new CalDeckFunc());
            // A short band takes all its cards; for example, 2 cost-5 cards against 3 slots adds
            // both and adds 1 to remainNum. With 4 such cards, only the first 3 sorted are taken.
            if (tempCards.Count <= CostNum[i])
            {
                for (int j = 0; j < tempCards.Count; j++)
                {
                    deckList.Add(tempCards[j].GetCardID());
                }
                remainNum += (CostNum[i] - tempCards.Count);
            }
            else
            {
                for (int j = 0; j < CostNum[i]; j++)
                {
                    deckList.Add(tempCards[j].GetCardID());
                }
            }
        }
        num = deckList.Count;
        // The rarity pass goes from rarity 3 down to 0 and can meet cards that are already in the
        // deck. AddCard rejects an ID once the deck holds as many copies as the player owns.
        if (num < CardSystem.DeckMaxNum)
        {
            for (int i = 3; i >= 0; i--)
            {
                List<CardInfo> tempCards = selfList.FindAll(s =>
                s.GetCardRarity() == (卡牌稀有度)(i));
                bool start = tempCards.Count <= (CardSystem.DeckMaxNum - num);
                tempCards.Sort(new CalDeckFunc());
                for (int j = 0; j < tempCards.Count; j++)
                {
                    AddCard(tempCards[j]);
                    if (num >= CardSystem.DeckMaxNum)
                    {
                        return deckList;
                    }
                }
            }
        }
        return deckList;
    }


    /// <summary>
    /// Keeps nowList and builds around it. remainCards spends each kept ID once: when the cost pass
    /// meets an ID that is still in remainCards, it removes one copy and skips the card. A deck
    /// holding card 12 once therefore gets no second 12 from this pass. A skipped card still uses
    /// up one of its band's slots.
    /// </summary>
    public static List<int> CalNowDeck(List<int> Races, List<int> nowList = null)
    {
        List<int> remainCards = new List<int>();
        deckList = new List<int>();
        num = 0;
        remainNum = 0;
        if (nowList != null)
        {
            deckList.AddRange(nowList);
            num = nowList.Count;
            for (int k = 0; k < nowList.Count; k++)
            {
                remainCards.Add(nowList[k]);
            }
        }
        else
        {
            nowList = new List<int>();
        }
        if (Races == null || Races.Count == 0)
        {
            return deckList;
        }

        种族枚举 Race1 = (种族枚举)Races[0];
        种族枚举 Race2 = (Races.Count == 2 ? (种族枚举)Races[1] : (种族枚举)(-1));

        List<CardInfo> selfList = list.FindAll(s => s.dCardInfo.种族 == Race1 || s.dCardInfo.种族 == Race2);
        Debug.Log(selfList.Count);
        for (int i = CostNum.Length - 1; i >= 0; i--)
        {
            int type = i;
            List<CardInfo> tempCards = selfList.FindAll(s =>
            {
                if (s.isMagic())
                {
                    return false;
                }
                return type == 0 ? s.GetCardCost() > 0 && s.GetCardCost() <= (type + 2) : s.GetCardCost() == (type + 2);
            });
            tempCards.Sort(new CalDeckFunc());
            if (tempCards.Count <= CostNum[i])
            {
                for (int j = 0; j < tempCards.Count; j++)
                {
                    if (remainCards.Contains(tempCards[j].GetCardID()))
                    {
                        remainCards.Remove(tempCards[j].GetCardID());
                        continue;
                    }
                    deckList.Add(tempCards[j].GetCardID());
                    num++;
                    // This pass stops as soon as the deck is full, which can happen early when
                    // nowList is already long.
                    if (num >= CardSystem.DeckMaxNum)
                    {
                        return deckList;
                    }
                }
            }
            else
            {
                for (int j = 0; j < CostNum[i]; j++)
                {
                    if (remainCards.Contains(tempCards[j].GetCardID()))
                    {
                        remainCards.Remove(tempCards[j].GetCardID());
                        continue;
                    }
                    deckList.Add(tempCards[j].GetCardID());
                    num++;
                    if (num >= CardSystem.DeckMaxNum)
                    {
                        return deckList;
                    }
                }

            }
        }

        num = deckList.Count;
        if (num < CardSystem.DeckMaxNum)
        {
            for (int i = 3; i >= 0; i--)
            {
                List<CardInfo> tempCards = selfList.FindAll(s =>
                s.GetCardRarity() == (卡牌稀有度)(i));

                bool start = tempCards.Count <= (CardSystem.DeckMaxNum - num);
                tempCards.Sort(new CalDeckFunc());

                for (int j = 0; j < tempCards.Count; j++)
                {
                    AddCard(tempCards[j]);
                    if (num >= CardSystem.DeckMaxNum)
                    {
                        return deckList;
                    }
                }
            }
        }
        return deckList;
    }

    /// <summary>
    /// Appends the card's ID unless the deck is full or already holds as many copies as
    /// Player.PlayerData.HaveCardList. For example, owning two copies of ID 5 lets this method add
    /// it at most twice.
    /// </summary>
    public static void AddCard(CardInfo card)
    {
        if (num >= CardSystem.DeckMaxNum)
        {
            return;
        }
        int id = card.GetCardID();
        if (deckList.Contains(id) && (deckList.FindAll(s => s == id).Count >= Player.PlayerData.HaveCardList.FindAll(s => s == id).Count))
        {
            return;
        }
        deckList.Add(id);
        num++;
    }
  }

/// <summary>
/// Puts higher rarity first, then cards on Player.玩家数据.新卡列表, then, when tempList is set, cards in
/// it. Remaining ties are broken by cached random values, and each sort uses a new instance, so
/// tied cards are reshuffled on every build.
/// </summary>
public class CalDeckFunc : IComparer<CardInfo>
{
    //每次排序给每张卡一个随机值 同一次排序内结果一致
    Dictionary<CardInfo, float> 随机值 = new Dictionary<CardInfo, float>();

    float 取随机值(CardInfo c)
    {
        float v;
        if (!随机值.TryGetValue(c, out v))
        {
            // The value is cached because a new random value on every comparison would make the
            // comparer inconsistent, and List.Sort can then misorder the list or throw.
            v = UnityEngine.Random.value;
            随机值[c] = v;
        }
        return v;
    }

    public int Compare(CardInfo x, CardInfo y)
    {
        if (x == null && y == null)
        {
            return 1;
        }
        else if (x == null)
        {
            return -1;
        }
        else if (y == null)
        {
            return 1;
        }
        else
        {
            if (x.dCardInfo.稀有度 > y.dCardInfo.稀有度)//稀有的向前排
            {
                return -1;
            }

            else if (x.dCardInfo.稀有度 < y.dCardInfo.稀有度)//稀有的向前排
            {
                return 1;
            }
            //相同比较新卡
            if (Player.玩家数据.新卡列表.Contains(x.GetCardID()) && !Player.玩家数据.新卡列表.Contains(y.GetCardID()))
            {
                return -1;
            }
            if (!Player.玩家数据.新卡列表.Contains(x.GetCardID()) && Player.玩家数据.新卡列表.Contains(y.GetCardID()))
            {
                return 1;
            }
            //新卡相同比较是否已在当前卡组中 如果有则放在前面
            if (CardControlTool.tempList != null)
            {
                if (CardControlTool.tempList.Contains(x.GetCardID()) && !CardControlTool.tempList.Contains(y.GetCardID()))
                {
                    return -1;
                }
                if (!CardControlTool.tempList.Contains(x.GetCardID()) && CardControlTool.tempList.Contains(y.GetCardID()))
                {
                    return 1;
                }
                //都在当前卡组 随机返回
                return 取随机值(x).CompareTo(取随机值(y));
            }
            else
            {
                //都不在当前卡组 随机返回
                return 取随机值(x).CompareTo(取随机值(y));
            }
        }
    }
}
