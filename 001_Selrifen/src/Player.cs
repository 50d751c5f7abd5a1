/*
 * Keeps the player's state in static fields and derives values from it: owned cards with per-race
 * counts, currencies with buff bonuses, rank and level from cumulative tables, reward grants,
 * unlock checks and campaign progress. PlayerData holds the base records, and 玩家数据 holds the save
 * data that is filled at login. 刷新玩家卡牌 rebuilds 卡牌列表 and 各个种族卡牌数量 from HaveCardList, and the
 * race-based unlock checks read those counts. 重新计算玩家BUFF属性 must run before gold and dust grants so
 * that their bonus percentages are current. PveDB answers lookups over the loaded campaign
 * definitions, and 回合部署记录 is a protobuf record of one round's deployments.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using SimpleJSON;
/// <summary>
/// Holds static members only, so every caller shares a single player state for the process.
/// </summary>
public class Player
{
    public static string 名称 ;                
    /// <summary>
    /// Created once when the class loads; ClearInof empties it in place rather than replacing it.
    /// </summary>
    public static PlayerDataInfo PlayerData = new PlayerDataInfo();//基础数据

    public static 玩家战役记录 当前战役记录 = null;//单机模式下加载出来的战役信息；
    public static  int curMapID = 0;//单机模式下当前战役编号
    public static int curBattleID = 0;//单机模式下当前关卡编号

    /// <summary>
    /// Has seven slots, indexed by the card's 种族 cast to int. 刷新玩家卡牌 zeroes and refills it, and the
    /// unlock checks read it.
    /// </summary>
    public static  List<int> 各个种族卡牌数量 = new List<int>{0,0,0,0,0,0,0};//蛋白质 ，脱氧核糖核酸 ，  核黄素，RUN,淀粉 ,核糖核酸,激素 ,七种种族
    /// <summary>
    /// Has one entry per owned copy rather than per distinct card. It is rebuilt by 刷新玩家卡牌.
    /// </summary>
    public static  List<CardInfo> 卡牌列表 = new List<CardInfo>() ; //此列表用于UI显示；
    public static bool 是否在战斗中 = false;//判断是否处于战斗中
    /// <summary>
    /// Backing field for 当前套牌编号; read it through the property so an out-of-range value is
    /// corrected.
    /// </summary>
    static int CurrentDeckIndex = 0;

    public static 玩家存档数据 玩家数据 = null;

    /// <summary>
    /// The getter writes 0 back to the field whenever the stored index is outside DeckList. For
    /// example, index 4 with 2 decks becomes 0, and an empty DeckList always gives 0. The setter
    /// does no check.
    /// </summary>
    public static int 当前套牌编号 
    {
        get 
        {
            if (CurrentDeckIndex >= PlayerData.DeckList.Count || CurrentDeckIndex < 0)
            {
                CurrentDeckIndex = 0;
            }
            return CurrentDeckIndex;
        }
        set
        {
            CurrentDeckIndex = value;
        }
    }

    //BUFF需要计算出的变量
    public static int 热气球运输体力 = 0;  //每日获得体力上限
    public static int 卡组上限 = 0;  //卡组上限30
    public static int 金币收益比例 = 0;
    public static int 粉尘收益比例 = 0;

    //功能解锁需要计算出的变量
    public static int 开包总数 = 0;  //总共开过的礼包
    public static int 米拉专用开包数 = 0;  //总共的财富收益一
    public static int 已购米拉次数 = 0;  //总共的财富收益二

    /// <summary>
    /// Rebuilds the display list and race counts from HaveCardList. It also removes extra copies of
    /// a legendary card from HaveCardList, so afterwards the owned list holds at most one copy of
    /// each legendary.
    /// </summary>
    public static void 刷新玩家卡牌()
    {
        卡牌列表.Clear();//玩家的卡牌列表
        //各个种族
        for (int i = 0; i < 各个种族卡牌数量.Count; i++)
        {
            各个种族卡牌数量[i] = 0;
        }
        // Ids for which UITool.GetCardInfo returns null are skipped: they are neither counted nor
        // removed.
        for (int i = 0; i < PlayerData.HaveCardList.Count; i++)
        {
            CardInfo card = UITool.GetCardInfo(DBtools.GetCardMod(PlayerData.HaveCardList[i]));
            if (card == null)
            {
                continue;
            }
            // Each list entry stands for one copy, which is why every CardInfo gets a count of 1.
            card.HasNum = 1;
            // A second copy of a legendary id is removed from the owned list itself. Stepping i
            // back by one keeps the loop from skipping the entry that shifts into the removed
            // slot.
            if (card.GetCardRarity() == 卡牌稀有度.传说 && 卡牌列表.Exists(s => s.GetCardID() == PlayerData.HaveCardList[i]))//已有传说
            {
                PlayerData.HaveCardList.RemoveAt(i);
                i--;
            }
            else
            {
                卡牌列表.Add(card);
                //各个种族统计
                各个种族卡牌数量[(int)card.dCardInfo.种族] = 各个种族卡牌数量[(int)card.dCardInfo.种族] + 1;
            }
        }
    }
    //得到玩家拥有种族ID
    public static List<int> 获得玩家拥有种族()
    {
        刷新玩家卡牌();
        List<int> playerHaveRace = new List<int>();
        for (int i = 0; i < 各个种族卡牌数量.Count; i++)
        {
            if (各个种族卡牌数量[i] > 0)
            {
                playerHaveRace.Add(i);
            }
        }
        return playerHaveRace;
    }

    /// <summary>
    /// 获取玩家战役记录
    /// </summary>
    /// <param name="战役编号"></param>
    /// <returns></returns>
    public static 玩家战役记录 获取玩家战役记录(int 战役编号)
    {
        if (PlayerData == null || PlayerData.CampaignLogList == null)
        {
            return null;
        }
        for (int i = 0; i < PlayerData.CampaignLogList.Count; i++)
        {
            if (PlayerData.CampaignLogList[i].战役编号 == 战役编号)
            {
                return PlayerData.CampaignLogList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取玩家关卡记录
    /// </summary>
    /// <param name="战役编号"></param>
    /// <param name="关卡编号"></param>
    /// <returns></returns>
    public static 玩家关卡记录 获取玩家关卡记录(int 战役编号 , int 关卡编号)
    {
        if (PlayerData == null || PlayerData.CampaignLogList == null)
        {
            return null;
        }
        foreach (var 战役记录 in PlayerData.CampaignLogList)
        {
            if (战役记录.战役编号 == 战役编号)
            {
                return 战役记录.取得关卡记录(关卡编号);
            }
        }
        return null;
    }
    /// <summary>
    /// 获取玩家关卡记录
    /// </summary>
    /// <param name="战役编号"></param>
    /// <param name="关卡编号"></param>
    /// <returns></returns>
    public static 玩家关卡记录 获取玩家关卡记录(int 战役编号, string 关卡编号)
    {
        if (PlayerData == null || PlayerData.CampaignLogList == null)
        {
            return null;
        }
        // With "3_12" the index is 1 and the substring is "12". With no underscore IndexOf gives
        // -1, so the whole string is parsed. Convert.ToInt32 throws if the text is not numeric.
        int index = 关卡编号.IndexOf('_');
        string str = 关卡编号.Substring(index + 1);

        int id = Convert.ToInt32(str);
        foreach (var 战役记录 in PlayerData.CampaignLogList)
        {
            if (战役记录.战役编号 == 战役编号)
            {
                return 战役记录.取得关卡记录(id);
            }
        }
        return null;
    }
    /// <summary>
    /// 获得卡牌 ， 有三张则转换
    /// </summary>
    /// <param name="CardId"></param>
    /// <param name="num"></param>
    public static void 获得卡牌(int CardId, int num = 1)
    {
        dCard card = DBtools.GetCardMod(CardId);
        int i = PlayerData.HaveCardList.FindAll(x => x == CardId).Count;
        int MaxNum = card.稀有度 == 卡牌稀有度.传说 ? 1 : 3;
        // Example: the player owns 2 copies of a common card and gains 2 more, so 4 > 3. One copy
        // is converted to dust and num becomes 1. Dust goes through 增加粉尘, so the buff bonus
        // applies and 玩家数据 must already be loaded.
        if (i + num > MaxNum)
        {
            增加粉尘(GameDatas.clientGameData.粉尘转换价格[(int)card.稀有度] * (i + num - MaxNum));
            num = MaxNum - i;
        }
        if (num > 0)
        {
            // A card counts as new only when the player owned no copy before this call.
            if (i == 0)
            {
                GameCenter.cardSystem.NewCardList.Add(CardId);
                GameCenter.cardSystem.NewCardListFive.Add(CardId);
            }
            for (int n = 0; n < num; n++)
            {
                PlayerData.HaveCardList.Add(CardId);
            }
        }
        // Recounts the cards and redraws the world map after each grant. GameMain.Instance must
        // exist at this point.
        刷新玩家卡牌();
        GameMain.Instance.m_worldMap.Refresh();
    }
    /// <summary>
    /// 获取玩家段位
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int 获取玩家段位(long value)
    {
        // A null PlayerData or a value of zero or less always gives rank 1.
        if (PlayerData == null || value <= 0)
        { return 1; }

        int totalExp = 0;
        int maxRank = 0;
        for (int i = 0; i < SrcFactory.t_arenaRankContainer.GetList.Count; i++)
        {
            T_arenaRankBean bean = SrcFactory.t_arenaRankContainer.GetList[i];
            totalExp += bean.Max_exp;
            maxRank = bean.Id;
            if (value < totalExp)
            {
                return bean.Id;
            }
        }

        // Reached only when the value meets or passes the sum of all thresholds. The result is the
        // last row's Id, or 0 when the table is empty.
        if (value >= totalExp)
        {
            return maxRank;
        }

        return 1;
    } 

    /// <summary>
    /// Returns an empty string for an unknown rank. Otherwise it returns the localized text for the
    /// row's Rank key.
    /// </summary>
    public static string 获取段位名称(int 段位)
    {
        T_arenaRankBean bean = SrcFactory.t_arenaRankContainer.GetBean(段位);
        if (bean == null)
            return string.Empty;
        return LanguageTool.GetTextByKey(bean.Rank);
    } 
    /// <summary>
    /// Converts the Star number to a string and uses it as a localization key.
    /// </summary>
    public static string 获取段位数字(int 段位)
    {
        T_arenaRankBean bean = SrcFactory.t_arenaRankContainer.GetBean(段位);
        if (bean == null)
            return string.Empty;
        return LanguageTool.GetTextByKey(bean.Star.ToString());
    } 

    /// <summary>
    /// 获取玩家段位分数上限
    /// </summary>
    /// <param name="段位"></param>
    /// <returns></returns>
    public static int 获取段位分数上限(int 段位)
    {
        int totalExp = 0;
        for (int i = 0; i < SrcFactory.t_arenaRankContainer.GetList.Count; i++)
        {
            T_arenaRankBean bean = SrcFactory.t_arenaRankContainer.GetList[i];
            totalExp += bean.Max_exp;
            if (段位 == bean.Id)
            {
                return totalExp;
            }
        }
        return 0;
    }
    /// <summary>
    /// 增加金币，仅在客户端使用，不保存
    /// </summary>
    /// <param name="coin"></param>
    public static void 增加金币(int coin)
    {
        int addValue = coin + 金币收益比例 * coin / 100;

        PlayerData.Gold += addValue;
        刷新信息();
    }

    /// <summary>
    /// Has no buff bonus. Like the other currency methods, it broadcasts a currency refresh
    /// afterwards.
    /// </summary>
    public static void 增加钻石(int coin)
    {
        PlayerData.Diamonds += coin;
        刷新信息();
    }

    /// <summary>
    /// Adds the base amount, before the bonus, to 玩家数据.总粉尘收益, and adds the bonus-adjusted amount to
    /// Dust. This needs 玩家数据 to be non-null.
    /// </summary>
    public static void 增加粉尘(int fenchen)
    {
        玩家数据.总粉尘收益 += fenchen;
        int addValue = fenchen + 粉尘收益比例 * fenchen / 100;
        PlayerData.Dust += addValue;
        刷新信息();
    }

    /// <summary>
    /// Uses the same integer percentage as 增加金币, so the green figure matches the gold that is
    /// actually added.
    /// </summary>
    public static string 显示金币加成文本(int coin)
    {
        if (Player.金币收益比例 <= 0)
        {
            return "+" + coin;
        }
        else
        {
            StringBuilder str = new StringBuilder();
            // Unity rich-text color tags wrap the bonus part of the label.
            str.Append("+").Append(coin).Append("<color=#79FF2CFF>(+").Append(Player.金币收益比例 * coin / 100).Append(")</color>");
            return str.ToString();
        }
    }

    /// <summary>
    /// Shows fenchen × num as the base amount. The bonus figure in parentheses is calculated from
    /// fenchen alone.
    /// </summary>
    public static string 显示粉尘文本(int fenchen, int num = 1)
    {
        if (Player.粉尘收益比例 <= 0)
        {
            return "+" + (fenchen * num);
        }
        else
        {
            StringBuilder str = new StringBuilder();
            str.Append("+").Append(fenchen * num).Append("<color=#79FF2CFF>(+").Append(Mathf.FloorToInt(Player.粉尘收益比例 * fenchen / 100)).Append(")</color>");
            return str.ToString();
        }
    }

    /// <summary>
    /// Every currency change here calls this so the UI can redraw the currency display.
    /// </summary>
    public static void 刷新信息()
    {
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UICurrency_Refresh);
    }
    /// <summary>
    /// Returns the per-card statistics record and creates and stores an empty one on first access,
    /// so callers can increment its fields directly. It returns null only when 卡牌数值统计 itself is
    /// null.
    /// </summary>
    public static 卡牌数据 获得卡牌数据(int cardId)
    {
        if (玩家数据.卡牌数值统计 == null)
        {
            return null;
        }
        卡牌数据 record;
        if (玩家数据.卡牌数值统计.ContainsKey(cardId))
        {
            record = 玩家数据.卡牌数值统计[cardId];
        }
        else
        {
            record = new 卡牌数据();
            record.ID = cardId;
            玩家数据.卡牌数值统计.Add(cardId, record);
        }
        return record;
    }
    /// <summary>
    /// Shared scratch set for both record methods. Each method clears it first, so the two must not
    /// run interleaved.
    /// </summary>
    static HashSet<int> cardSet = new HashSet<int>();
    //卡牌胜利次数
    public static void RefreshCardsWinRecord()
    {
        cardSet.Clear();
        // Clamps an index past the end to the last deck. When DeckList has 0 or 1 entries, it
        // clamps to 0.
        if (当前套牌编号 > PlayerData.DeckList.Count -1)
            当前套牌编号 = PlayerData.DeckList.Count - 1 > 0 ? PlayerData.DeckList.Count - 1 : 0;
        for (int i = 0; i < PlayerData.DeckList[当前套牌编号].Deck.Count; i++)
        {
            if (cardSet.Contains(PlayerData.DeckList[当前套牌编号].Deck[i]))
            {
                continue;
            }
            获得卡牌数据(PlayerData.DeckList[当前套牌编号].Deck[i]).胜利次数++;
            cardSet.Add(PlayerData.DeckList[当前套牌编号].Deck[i]);
        }     
    }
    // 卡牌参战次数
    public static void RefreshCardsBattleRecord()
    {
        cardSet.Clear();
        for (int i = 0; i < PlayerData.DeckList[当前套牌编号].Deck.Count; i++)
        {
            if (cardSet.Contains(PlayerData.DeckList[当前套牌编号].Deck[i]))
            {
                continue;
            }
            获得卡牌数据(PlayerData.DeckList[当前套牌编号].Deck[i]).参战次数++;
            cardSet.Add(PlayerData.DeckList[当前套牌编号].Deck[i]);
        }
    }

    /// <summary>
    /// Ignores IDs that are missing from the buff table. An existing buff is extended according to
    /// BuffType; a new buff starts now and lasts BuffTime minutes. The derived bonuses are then
    /// recalculated.
    /// </summary>
    public static void 增加BUFF(int ID, int num=1)
    {
        T_toolsbufBean tool = SrcFactory.t_toolsbufContainer.GetBean(ID);
        if (tool == null)
        {
            return;
        }

        Buff buff = null;
        if (玩家数据.BUFFS.ContainsKey(ID))
        {
            buff = 玩家数据.BUFFS[ID];

            // Type 1 adds BuffTime minutes to the existing expiry. Type 2 adds num to the stack
            // count. Any other type leaves the existing buff unchanged.
            if (tool.BuffType == 1)    //时间持续型 
            {
                buff.到期时间 = buff.到期时间.AddMinutes(tool.BuffTime);
            }
            else if(tool.BuffType == 2) //数量叠加型
            {
                buff.数量 += num;
            }

            玩家数据.BUFFS[buff.ID] = buff;
        }
        else
        {
            buff = new Buff();
            buff.ID = ID;
            buff.数量 = num;
            buff.到期时间 = System.DateTime.UtcNow.AddMinutes(tool.BuffTime);
            // A BuffTime of 0 marks the buff as permanent. Its expiry is then simply the current
            // time.
            if (tool.BuffTime == 0)
            {
                buff.永久 = true;
            }
            else
            {
                buff.永久 = false;
            }
            玩家数据.BUFFS.Add(buff.ID, buff);
        }

        重新计算玩家BUFF属性();
    }

    /// <summary>
    /// Rebuilds the four bonus fields from scratch using GameCenter.buffSystem.BuffMap. Because of
    /// the reset, calling it repeatedly never double-counts.
    /// </summary>
    public static void 重新计算玩家BUFF属性()
    {
        热气球运输体力 = 0;  //每日获得体力上限
        卡组上限 = 0;  //卡组上限30
        金币收益比例 = 0;
        粉尘收益比例 = 0;

        foreach (var item in GameCenter.buffSystem.BuffMap.Values)
        {
            T_toolsbufBean buffBean = SrcFactory.t_toolsbufContainer.GetBean(item.BuffId);
            if (buffBean == null)
            {
                continue;
            }
            // BuffEffect is a JSON array of [type, value] pairs. For example, [[3,10]] on a buff
            // with Num 2 adds 20 to 金币收益比例. Types outside 1–4 are ignored.
            JSONNode node = JSON.Parse(buffBean.BuffEffect);
            JSONArray arr = node.AsArray;
            for (int i=0;i< arr.Count;i++)
            {
                switch (arr[i][0].AsInt)
                {
                    case 1:
                        热气球运输体力 += arr[i][1].AsInt * item.Num;
                        break;
                    case 2:
                        卡组上限 += arr[i][1].AsInt * item.Num;
                        break;
                    case 3:
                        金币收益比例 += arr[i][1].AsInt * item.Num;
                        break;
                    case 4:
                        粉尘收益比例 += arr[i][1].AsInt * item.Num;
                        break;
                    default:
                        break;
                }    
            }
        }
    }

    //检查是否已解锁
    public static bool 判断是否满足解锁条件(int ID)
    {
        // As a side effect, this refreshes the shared 开包总数 before the switch reads it.
        开包总数 = 0;
        foreach (var item in GameCenter.cardPackageSystem.PackTimes.Values)
        {
            开包总数 += item;
        }

        T_functionBean tb = SrcFactory.t_functionContainer.GetBean(ID);
        if (tb == null)
        {
            return true;
        }
        switch (tb.Type)
        {
            case 1:
                return tb.Value <= 开包总数;
            case 2:
                return tb.Value <= 玩家数据.最高战力;
            case 3:
                // Compares against the fractional number of days since the character was created,
                // measured in UTC.
                return tb.Value <= (System.DateTime.UtcNow- 玩家数据.角色创建时间).TotalDays;        
            case 4:
                return tb.Value <= PlayerData.HaveCardList.Count;                     
            case 5:
                return tb.Value <= 玩家数据.等级;
                
            case 11://蛋白质剩余X个不同卡牌
                // Types 11–17 each read a fixed slot of 各个种族卡牌数量; the slot index does not follow
                // the type order.
                return tb.Value <= 各个种族卡牌数量[6];
            case 12://脱氧核糖核酸剩余X个不同卡牌
                return tb.Value <= 各个种族卡牌数量[4];
            case 13://核黄素剩余X个不同卡牌
                return tb.Value <= 各个种族卡牌数量[2];
            case 14://RUN剩余X个不同卡牌
                return tb.Value <= 各个种族卡牌数量[1];
            case 15://淀粉剩余X个不同卡牌
                return tb.Value <= 各个种族卡牌数量[3];
            case 16://核糖核酸剩余X个不同卡牌
                return tb.Value <= 各个种族卡牌数量[0];
            case 17://激素剩余X个不同卡牌
                return tb.Value <= 各个种族卡牌数量[5];
            case 18://开启一号礼包X次
                // A pack id with no entry in PackTimes counts as not met, instead of being read as
                // zero.
                if (!GameCenter.cardPackageSystem.PackTimes.ContainsKey(1))
                {
                    return false;
                }
                return tb.Value <= GameCenter.cardPackageSystem.PackTimes[1];
            case 19://开启二号礼包X次
                if (!GameCenter.cardPackageSystem.PackTimes.ContainsKey(2))
                {
                    return false;
                }
                return tb.Value <= GameCenter.cardPackageSystem.PackTimes[2];
            case 20://开启三号礼包X次
                if (!GameCenter.cardPackageSystem.PackTimes.ContainsKey(3))
                {
                    return false;
                }
                return tb.Value <= GameCenter.cardPackageSystem.PackTimes[3];
            case 21://达成解锁“财富”系统的条件后
                // Here Value is a buff id, and the condition holds when that buff is present in
                // BuffMap.
                return GameCenter.buffSystem.BuffMap.ContainsKey(tb.Value);
            case 22://累计充值X元
                return tb.Value <= 玩家数据.付费金额;
            case 23://累计充值X钻石
                return tb.Value <= 玩家数据.充值钻石;
            case 24://娱乐达到
                //娱乐得达到段位
                return tb.Value <= PlayerData.YuLeLevel;
            case 25://大师达到
                //大师达到段位ID
                return tb.Value <= PlayerData.PVP_DanBest;
            case 26://通关X关
                // Counts island and boss clears across all displayed campaigns, with each stage
                // capped at its Clearance.
                return tb.Value <= GetPVEPassCount(1, true);
            default:
                return true;
        }
    }
    //检查是否达到解锁条件
    public static bool 判断是否刚好达到解锁条件(int ID)
    {
        开包总数 = 0;
        foreach (var item in GameCenter.cardPackageSystem.PackTimes.Values)
        {
            开包总数 += item;
        }

        T_functionBean tb = SrcFactory.t_functionContainer.GetBean(ID);
        if (tb == null)
        {
            return true;
        }
        switch (tb.Type)
        {
            case 1:
                return tb.Value == 开包总数;
            case 2:
                return tb.Value == 玩家数据.最高战力;
            case 3:
                return tb.Value == (System.DateTime.UtcNow - 玩家数据.角色创建时间).TotalDays;
            case 4:
                return tb.Value == PlayerData.HaveCardList.Count;
            case 5:
                return tb.Value == 玩家数据.等级;

            case 11://蛋白质剩余X个不同卡牌
                return tb.Value == 各个种族卡牌数量[6];
            case 12://脱氧核糖核酸剩余X个不同卡牌
                return tb.Value == 各个种族卡牌数量[4];
            case 13://核黄素剩余X个不同卡牌
                return tb.Value == 各个种族卡牌数量[2];
            case 14://RUN剩余X个不同卡牌
                return tb.Value == 各个种族卡牌数量[1];
            case 15://淀粉剩余X个不同卡牌
                return tb.Value == 各个种族卡牌数量[3];
            case 16://核糖核酸剩余X个不同卡牌
                return tb.Value == 各个种族卡牌数量[0];
            case 17://激素剩余X个不同卡牌
                return tb.Value == 各个种族卡牌数量[5];
            case 18://开启一号礼包X次
                if (!GameCenter.cardPackageSystem.PackTimes.ContainsKey(1))
                {
                    return false;
                }
                return tb.Value == GameCenter.cardPackageSystem.PackTimes[1];
            case 19://开启二号礼包X次
                if (!GameCenter.cardPackageSystem.PackTimes.ContainsKey(2))
                {
                    return false;
                }
                return tb.Value == GameCenter.cardPackageSystem.PackTimes[2];
            case 20://开启三号礼包X次
                if (!GameCenter.cardPackageSystem.PackTimes.ContainsKey(3))
                {
                    return false;
                }
                return tb.Value == GameCenter.cardPackageSystem.PackTimes[3];
            case 21://达成解锁“财富”系统的条件后
                return GameCenter.buffSystem.BuffMap.ContainsKey(tb.Value);
            case 22:
                return tb.Value == 玩家数据.付费金额;
            case 23:
                return tb.Value == 玩家数据.充值钻石;
            default:
                return false;
        }
    }

    /// <summary>
    /// Grants each reward by its type. The buff flag affects only dust and gold. Diamonds never get
    /// a bonus. Fragments and reward packs are added to dictionaries in 玩家数据 without a currency
    /// refresh broadcast.
    /// </summary>
    public static void AddRewards(List<Reward> results, bool 是否享受buff加成 = true)
    {
        if (results == null || results.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < results.Count; i++)
        {
            Debug.Log("获得奖励 【类型】" + (奖励类型)results[i].RewardType + " 数量 " + results[i].RewardNumber);
            switch ((奖励类型)results[i].RewardType)
            {
                case 奖励类型.卡牌:
                    获得卡牌(results[i].RewardId, results[i].RewardNumber);
                    break;
                case 奖励类型.体力:
                    PlayerData.Vitality += results[i].RewardNumber;
                    刷新信息();
                    break;
                case 奖励类型.粉尘:
                    if (是否享受buff加成)
                    {
                        增加粉尘(results[i].RewardNumber);
                    }
                    else
                    {
                        PlayerData.Dust += results[i].RewardNumber;
                        刷新信息();
                    }
                    break;
                case 奖励类型.金币:
                    if (是否享受buff加成)
                    {
                        增加金币(results[i].RewardNumber);
                    }
                    else
                    {
                        PlayerData.Gold += results[i].RewardNumber;
                        刷新信息();
                    }
                    break;
                case 奖励类型.钻石:
                    增加钻石(results[i].RewardNumber);
                    break;

                case 奖励类型.固定卡牌碎片:
                    // The amount is added to any existing fragment count, or a new entry is
                    // created for the first grant.
                    if (Player.玩家数据.碎片.ContainsKey(results[i].RewardId))
                    {
                        Player.玩家数据.碎片[results[i].RewardId] += results[i].RewardNumber;
                    }
                    else
                    {
                        Player.玩家数据.碎片.Add(results[i].RewardId, results[i].RewardNumber);
                    }
                    break;
                case 奖励类型.礼包:
                    if (Player.玩家数据.奖励礼包次数.ContainsKey(results[i].RewardId))
                    {
                        Player.玩家数据.奖励礼包次数[results[i].RewardId] += results[i].RewardNumber;
                    }
                    else
                    {
                        Player.玩家数据.奖励礼包次数.Add(results[i].RewardId, results[i].RewardNumber);
                    }
                    break;
                // This reward type has no effect here.
                case 奖励类型.解锁战役:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true when at least one points-reward row has its Condition met by PlayerData.Points
    /// and its Id is not yet in IntegralRewards.
    /// </summary>
    public static bool 是否有奖励领取()
    {
        for (int i = 0; i < SrcFactory.t_integralContainer.GetList.Count; i++)
        {
            if (Player.PlayerData.Points >= SrcFactory.t_integralContainer.GetList[i].Condition &&
               !GameCenter.integralSystem.IntegralRewards.ContainsKey(SrcFactory.t_integralContainer.GetList[i].Id))
            {
                return true;
            }
        }
        return false;
    }
    //获取所在页数
    public static int GetIntegralPage()
    {
        for (int i = 0; i < SrcFactory.t_integralContainer.GetList.Count; i++)
        {
            if (Player.PlayerData.Points >= SrcFactory.t_integralContainer.GetList[i].Condition &&
               !GameCenter.integralSystem.IntegralRewards.ContainsKey(SrcFactory.t_integralContainer.GetList[i].Id))
            {
                return i;
            }
        }
        // Example: with 5 rows, rows 0 and 1 claimed and nothing claimable, the scan passes 4, 3
        // and 2 and stops at 1, then returns 2. The loop stops before index 0.
        for (int i = SrcFactory.t_integralContainer.GetList.Count - 1; i > 0; i--)
        {
            if (GameCenter.integralSystem.IntegralRewards.ContainsKey(SrcFactory.t_integralContainer.GetList[i].Id))
            {
                if (i >= SrcFactory.t_integralContainer.GetList.Count - 1)
                {
                    return i;
                }

                if (!GameCenter.integralSystem.IntegralRewards.ContainsKey(SrcFactory.t_integralContainer.GetList[i+1].Id))
                {
                    return i + 1;
                }
            }
        }
        return 0;
    }  

    /// <summary>
    /// Sums the dust for cards that are already at their copy cap: one owned copy for a legendary,
    /// three for others. All Nums[i] copies of such a card are priced at their rarity's conversion
    /// rate. Cards below the cap add nothing, even if the new copies would exceed it.
    /// </summary>
    public static int 计算转换粉尘数量(List<int> CardIds,List<int> Nums)
    {
        int addDust = 0;
        for (int i = 0; i < CardIds.Count; i++)
        {
            dCard card = DBtools.GetCardMod(CardIds[i]);
            if ((card.稀有度 == 卡牌稀有度.传说 && PlayerData.HaveCardList.Contains(CardIds[i])) || PlayerData.HaveCardList.FindAll(s => s == CardIds[i]).Count >= 3)
            {
                addDust += GameDatas.clientGameData.粉尘转换价格.Get((int)card.稀有度) * Nums[i];
            }
        }
        return addDust;
    }

    /// <summary>
    /// A mapID of 0 means all campaigns. Campaigns that are missing or have Display 0 are skipped.
    /// Boss stages count only when isAddBoss is set, and each stage contributes at most its
    /// Clearance. Example: Clearance 3 with 5 wins adds 3.
    /// </summary>
    public static int GetPVEPassCount(int mapID , bool isAddBoss = false)
    {
        int num = 0;
        foreach (var item in PlayerData.CampaignLogList)
        {
            T_battleBean battleBean = SrcFactory.t_battleContainer.GetBean(item.战役编号);
            if (battleBean == null || battleBean.Display == 0 || ( mapID != item.战役编号 && mapID != 0))
            {
                continue;
            }
            foreach (var item2 in item.关卡记录列表)
            {
                // Stage config keys take the form "campaignId_stageNumber". Records with no
                // matching config are skipped.
                string id = battleBean.Id + "_" + item2.编号;
                T_pveBean pveBean = SrcFactory.t_pveContainer.GetBean(id);
                if (pveBean == null)
                {
                    continue;
                }

                if (!item2.是小岛 && !isAddBoss)
                {
                    continue;
                }

                if (item2.胜利次数 >= pveBean.Clearance)
                {
                    num += pveBean.Clearance;
                }
                else
                {
                    num += item2.胜利次数;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Uses the same campaign filter as GetPVEPassCount but sums raw 挑战次数 for every configured
    /// stage, with no island filter and no cap.
    /// </summary>
    public static int GetPVEChallengeCount(int mapID)
    {
        int num = 0;
        foreach (var item in PlayerData.CampaignLogList)
        {
            T_battleBean battleBean = SrcFactory.t_battleContainer.GetBean(item.战役编号);
            if (battleBean == null || battleBean.Display == 0 || (mapID != item.战役编号 && mapID != 0))
            {
                continue;
            }
            foreach (var item2 in item.关卡记录列表)
            {
                string id = battleBean.Id + "_" + item2.编号;
                T_pveBean pveBean = SrcFactory.t_pveContainer.GetBean(id);
                if (pveBean == null)
                {
                    continue;
                }
                num += item2.挑战次数;
            }
        }
        return num;
    }

    /// <summary>
    /// Resets both counters, then reads the purchase count stored under the fixed shop key and the
    /// pack count from the card package system.
    /// </summary>
    public static void 刷新米拉财富相关()
    {
        米拉专用开包数 = 0;
        已购米拉次数 = 0;
        //已购米拉次数
        if (GameCenter.shopSystem.MapRecharge.ContainsKey("190013"))
        {
            已购米拉次数 += GameCenter.shopSystem.MapRecharge["190013"];
        }
        //米拉专用开包数
        米拉专用开包数 = GameCenter.cardPackageSystem.PackNum();
    }

    /// <summary>
    /// Campaigns 1 and below are always open. IDs 2–8 map to their own function entries. Any other
    /// ID keeps the initial 四芒战役 value, and the result comes from the unlock-condition check.
    /// </summary>
    public static bool isUnLockMap(int mapID)
    {
        if (mapID <= 1)
        {
            return true;
        }
        功能枚举 功能枚举 = 功能枚举.四芒战役;
        switch (mapID)
        {
            case 2:
                功能枚举 = 功能枚举.蛮石战役;
                break;
            case 3:
                功能枚举 = 功能枚举.禅意战役;
                break;
            case 4:
                功能枚举 = 功能枚举.天堂战役;
                break;
            case 5:
                功能枚举 = 功能枚举.炼狱战役;
                break;
            case 6:
                功能枚举 = 功能枚举.冬神战役;
                break;
            case 7:
                功能枚举 = 功能枚举.隐秘战役;
                break;
            case 8:
                功能枚举 = 功能枚举.四芒战役;
                break;
        }  ;
        return 判断是否满足解锁条件((int)功能枚举);
    }
    /// <summary>
    /// 第二条连接登录成功：角色创建时间与是否新手账号
    /// </summary>
    public static void 消息处理_登录成功(System.IO.MemoryStream ms)
    {
        玩家存档数据 data = ProtoBuf.Serializer.Deserialize<玩家存档数据>(ms);
        if (玩家数据 == null)
        {
            玩家数据 = new 玩家存档数据();
        }
        玩家数据.角色创建时间 = data.角色创建时间;
        玩家数据.新手账号 = data.新手账号;
    }
    /// <summary>
    /// Sorts msg.Rates in place and stores the largest value as GuideId, or 0 when the list is
    /// empty. It sets the guide-received flag before starting the guide, and starts the guide only
    /// if GameMain exists yet.
    /// </summary>
    public static void InitGuide(ResPlayerNewbieInfoMessage msg)
    {
        var list = msg.Rates;
        list.Sort();
        var maxGuideRates = list.Count == 0 ? 0 : list[list.Count - 1];
        Player.PlayerData.GuideId = (list.Count == 0) ? 0 : list[list.Count - 1];
        GameCenter.gameMainSystem.IsGetPlayerGuide = true;
        if (GameMain.Instance != null)
        {
            GameMain.Instance.initGuide();
        }
    }
}
/// <summary>
/// 玩家数据
/// </summary>
public class PlayerDataInfo
{

    public string PlayerAccount;              //账号
    public long PlayerId;                     //id
    public int Country;//国家
    public int Head;//头像

    public int Gold;//金币
    public int Diamonds;//钻石
    public int Dust;//粉尘(原石)
    public int Vitality;//体力

    public int PackageNumber;   //开包次数，每日首次开包加2包，非首次开包加一包，每日刷新重置为0
    public int Points;  //领取积分物<使用服务器时间，每日5点刷新(使用UTC0时间)，重置为0

    public int PVE_TotalNum;  //挑战总次数，使用服务器时间，每日5点刷新(使用UTC0时间)，重置为0
    public int TodayBuyEnergyCount;
    public int PVE_SuccessNum;  //挑战成功次数，使用服务器时间，每日5点刷新(使用UTC0时间)，重置为0

    public List<套牌> DeckList = new List<套牌>();
    public List<int> HaveCardList = new List<int>();

    public List<玩家战役记录> CampaignLogList = new List<玩家战役记录>();

    public int PVP_NewbieWin;//晓职位连胜
    public int PVP_RankWin;//匹配模式连胜
    public int PVP_DanBest;//匹配当前位置
    public int PVP_DanIntegral;//匹配当前位置分数
    public int HistoryRank;//段位竞技pvp 历史排名     N~D

    public int RewardTimes;//段位奖励次数


    public Dictionary<long, FriendInfo> 好友列表 = new Dictionary<long, FriendInfo>();


    public int treasuryCompleteVictoryCount; // 藏宝本次历险完成次数    使用服务器时间，每日5点刷新(使用UTC0时间)，重置为0
    public PlayerHonor playerHonor;

    /// <summary>
    /// 获取当前等级
    /// </summary>
    public int YuLeLevel
    {
        // Uses the same cumulative-threshold scheme as 获取玩家段位, applied to Upgrade values and
        // YuLeWinTime. Zero or negative wins give level 1, and reaching the total gives the last
        // row's Id.
        get
        {
            if (YuLeWinTime <= 0)
            {
                return 1;
            }
            int totalTime = 0;
            int maxUpLevel = 0;
            for (int i = 0; i < SrcFactory.t_funMatchContainer.GetList.Count; i++)
            {
                T_funMatchBean bean = SrcFactory.t_funMatchContainer.GetList[i];
                totalTime += bean.Upgrade;
                maxUpLevel = bean.Id;
                if (YuLeWinTime < totalTime)
                {
                    return bean.Id;
                }
            }

            if (YuLeWinTime >= totalTime)
            {
                return maxUpLevel;
            }
            return 1;
        }
    }

    public int YuLeWinTime;//娱乐连胜记录
    public int GuideId;

    /// <summary>
    /// Resets the account fields and clears the collections in place, so any references to these
    /// lists held elsewhere see them empty. TodayBuyEnergyCount and playerHonor are left unchanged.
    /// </summary>
    public void ClearInof()
    {
        PlayerAccount = string.Empty;
        PlayerId = 0;
        Country = 0;
        Head = 0;
        Gold = 0;
        Diamonds = 0;
        Dust = 0;
        Vitality = 0;

        Points = 0;
        PackageNumber = 0;
        PVE_TotalNum = 0;
        PVE_SuccessNum = 0;
        DeckList.Clear();
        HaveCardList.Clear();
        CampaignLogList.Clear();
        PVP_NewbieWin = 0;
        PVP_RankWin = 0;
        PVP_DanBest = 0;
        PVP_DanIntegral = 0;
        HistoryRank = 0;
        RewardTimes = 0;
        好友列表.Clear();
        treasuryCompleteVictoryCount = 0;
        YuLeWinTime = 0;
        GuideId = 0;
    }
}
/// <summary>
/// Static lookups over 所有战役. Each returns null or 0 while that list is unset.
/// </summary>
public class PveDB
{
    public static List<战役> 所有战役 = null;
    public static 战役 获取战役(int 战役编号)
    {
        if (所有战役 == null)
        {
            return null;
        }
        foreach (var 战役 in 所有战役)
        {
            if (战役.编号 == 战役编号)
            {
                return 战役;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取全部战役关卡总数
    /// </summary>
    /// <returns></returns>
    public static int 获取所有战役关卡总数()
    {
        if (所有战役 == null)
        {
            return 0;
        }
        int 关卡总数 = 0;
        foreach (var 战役 in 所有战役)
        {
            if (!战役.是否显示)
                continue;
            foreach (var 地图 in 战役.地图列表)
            {
                foreach (var 关卡 in 地图.关卡列表)
                {
                    关卡总数 += 关卡.完成所需通关次数;
                }
            }
        }
        return 关卡总数;
    }
}
/// <summary>
/// 一个从开局开始每个回合中的部署数据
/// </summary>
[ProtoBuf.ProtoContract]
public class 回合部署记录
{
    /// <summary>
    /// The numbers passed to ProtoMember are the protobuf field tags. Changing one breaks reading
    /// records that were stored or sent with the old tag.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int 回合数;//当前在第几回合
    [ProtoBuf.ProtoMember(2)]
    public long 种子;//当前的牌绿种子

    [ProtoBuf.ProtoMember(3)]
    public List<卡牌使用方案> 玩家1卡使用;//玩家1在本回合的卡使用方案
    [ProtoBuf.ProtoMember(4)]
    public List<卡牌使用方案> 玩家2卡使用;//玩家2在本回合的卡使用方案
    [ProtoBuf.ProtoMember(5)]
    public Vect 玩家1烧卡;//玩家1在本回合 不再前3个位置烧的卡
    [ProtoBuf.ProtoMember(6)]
    public Vect 玩家2烧卡;//玩家2在本回合 不再前3个位置烧的卡
}

public class 战斗记录
{
}
