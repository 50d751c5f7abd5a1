/*
 * Recomputes a deck's derived fields from its card ID list: 可用 from the list size against the
 * configured limit, 战斗力 summed from a per-rarity table, and up to two races with their card
 * counts. Card data comes from GameDatas.Cards_Dic, so GameDatas.读取配置 must have filled it first.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeckTools
{
    public static void 重算套牌(套牌 newDeck)
    {
        // A null list becomes an empty one and the method returns early, leaving 可用, 战斗力 and the
        // race fields unchanged.
        if (newDeck.Deck == null)
        {
            newDeck.Deck = new List<int>();
            return;
        }
        // Uses the raw list size, so IDs that are skipped below still count toward the limit.
        newDeck.可用 = newDeck.Deck.Count >= GameDatas.clientGameData.卡组张数限制;
        Dictionary<种族枚举, int> dictionary = new Dictionary<种族枚举, int>();
        newDeck.战斗力 = 0;
        newDeck.种族1 = -1;
        newDeck.种族2 = -1;
        using (List<int>.Enumerator enumerator = newDeck.Deck.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                int current = enumerator.Current;
                dCard dCard = null;
                if (!GameDatas.Cards_Dic.TryGetValue(current, out dCard))
                {
                    continue;
                }
                if (dictionary.ContainsKey(dCard.种族))
                {
                    dictionary[dCard.种族]++;
                }
                else
                {
                    // Once two races are recorded, a card of a third race is skipped and adds
                    // nothing to 战斗力. For example, with races A, B, C in deck order, every C card
                    // is ignored.
                    if (dictionary.Count >= 2)
                    {
                        continue;
                    }
                    dictionary.Add(dCard.种族, 1);
                }
                newDeck.战斗力 += GameDatas.clientGameData.稀有度对应战斗力[(int)dCard.稀有度];
            }
        }
        using (Dictionary<种族枚举, int>.Enumerator enumerator2 = dictionary.GetEnumerator())
        {
            while (enumerator2.MoveNext())
            {
                KeyValuePair<种族枚举, int> current2 = enumerator2.Current;
                // The first dictionary entry fills race 1 and the next fills race 2. Dictionary
                // does not specify its enumeration order, so which race lands in slot 1 should not
                // be relied on.
                if (newDeck.种族1 == -1)
                {
                    newDeck.种族1 = (int)current2.Key;
                    newDeck.Race1Num = current2.Value;
                }
                else
                {
                    newDeck.种族2 = (int)current2.Key;
                    newDeck.Race2Num = current2.Value;
                }
            }
        }
    }
}
