/*
 * Reads and spends the player's currencies on Player.PlayerData, builds localized unlock-condition
 * text, and looks up pack prices in SrcFactory.t_lotterContainer. Spending always ends with
 * Player.刷新信息 and shows a MessageBox when the balance is short. Pricing scans the table rows whose
 * Type equals an id and falls back to the last of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurrencyUtil : Singleton<CurrencyUtil>
{
    /// <summary>
    /// Casts the int to 奖励类型 and returns the matching balance; only 金币, 钻石 and 粉尘 are read, so 体力
    /// and any value outside those cases give 0.
    /// </summary>
    public static int GetPlayerCurrency(int Currency)
    {
        奖励类型 reward = (奖励类型)Currency;
        switch (reward)
        {
            case 奖励类型.金币:
                return Player.PlayerData.Gold;
            case 奖励类型.钻石:
                return Player.PlayerData.Diamonds;
            case 奖励类型.粉尘:
                return Player.PlayerData.Dust;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Deducts num only when the balance covers it, otherwise leaves the balance unchanged and
    /// flags the shortfall: Gold 100 with num 30 leaves 70, with num 150 stays 100 and shows the
    /// message. Types outside the four cases change nothing and report no shortfall.
    /// </summary>
    public static void UsePlayerCurrent(int Currencutype, int num)
    {
        bool isEnough = true;
        奖励类型 type = (奖励类型)Currencutype;
        switch (type)
        {
            case 奖励类型.体力:
                if (Player.PlayerData.Vitality >= num)
                {
                    Player.PlayerData.Vitality = Player.PlayerData.Vitality - num;
                }
                else
                {
                    isEnough = false;
                }
                break;
            case 奖励类型.粉尘:
                
                if (Player.PlayerData.Dust >= num)
                {
                    Player.PlayerData.Dust = Player.PlayerData.Dust - num;
                }
                else
                {
                    isEnough = false;
                }
                break;
            case 奖励类型.金币:
                if (Player.PlayerData.Gold >= num)
                {
                    Player.PlayerData.Gold = Player.PlayerData.Gold - num;
                }
                else
                {
                    isEnough  = false;
                }
                break;
            case 奖励类型.钻石:
                if (Player.PlayerData.Diamonds >= num)
                {
                    Player.PlayerData.Diamonds = Player.PlayerData.Diamonds - num;
                }
                else
                {
                    isEnough = false;
                }
                break;
            default:
                break;
        }
        // Runs whether or not anything was deducted, and before the message box is shown.
        Player.刷新信息();
        if (!isEnough)
        {
            MessageBox.ShowMessage("提示", ((奖励类型)Currencutype).ToString() + "不足", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Instance method, so it is called on a CurrencyUtil instance. Returns the localized text
    /// unformatted, so texts with {0} still need the caller to insert the value; types without a
    /// case text, such as 游戏天数, 卡牌数 and 拥有特殊buff, give string.Empty.
    /// </summary>
    public string GetUnlockDocs(解锁类型 unlockType)
    {
        string str = string.Empty;
        switch (unlockType)
        {
            case 解锁类型.开包数量解锁:
                str = LanguageTool.GetTextByKey("累计抽包{0}次解锁");
                break;
            case 解锁类型.战斗力解锁:
                str = LanguageTool.GetTextByKey("卡组战力达到{0}，解锁此活动");
                break;
            case 解锁类型.游戏天数:
                break;
            case 解锁类型.卡牌数:
                break;
            case 解锁类型.等级解锁:
                str = LanguageTool.GetTextByKey("等级到达{0}级解锁");
                break;
            case 解锁类型.通关数量解锁:
                break;
            case 解锁类型.天堂港卡牌数:
                break;
            case 解锁类型.禅意谷卡牌数:
                break;
            case 解锁类型.炼狱深渊卡牌数:
                break;
            case 解锁类型.蛮石旷野卡牌数:
                break;
            case 解锁类型.冬神使徒卡牌数:
                break;
            case 解锁类型.四芒帝国卡牌数:
                break;
            case 解锁类型.隐秘者卡牌数:
                break;
            case 解锁类型.新手包抽包数:
                str = LanguageTool.GetTextByKey("抽取新手包{0}次解锁");
                break;
            case 解锁类型.启程包抽包数:
                str = LanguageTool.GetTextByKey("抽取启程包{0}次解锁");
                break;
            case 解锁类型.专家包抽包数:
                str = LanguageTool.GetTextByKey("抽取专家包{0}次解锁");
                break;
            case 解锁类型.拥有特殊buff:
                break;
            case 解锁类型.充值金额的数量:
                str = LanguageTool.GetTextByKey("充值金额{0}解锁");
                break;
            case 解锁类型.充值钻石的数量:
                str = LanguageTool.GetTextByKey("充值钻石{0}解锁");
                break;
            case 解锁类型.历练等级解锁:
                str = LanguageTool.GetTextByKey("历练等级{0}级解锁此活动");
                break;
            case 解锁类型.段位等级解锁:
                str = LanguageTool.GetTextByKey("冠军周赛解锁提示");
                break;
            case 解锁类型.战役胜场数:
                str = LanguageTool.GetTextByKey("历练之路解锁条件");
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Both outputs start at 0. Only rows whose Type equals id count, and for Type 1 and 2 the
    /// first such row's prices are returned at once.
    /// </summary>
    public static void GetCardCurrencyOrPrice(int id, int num, out int diamondPrice, out int goldPrice)
    {
        diamondPrice = 0;
        goldPrice =  0;
        List<string> priceList = new List<string>();
        for (int i = 0; i < SrcFactory.t_lotterContainer.GetList.Count; i++)
        {
            var cdata = SrcFactory.t_lotterContainer.GetList[i];
            if (id == cdata.Type)
            {
                // Id is split before the Type check, but its parts are parsed only for types other
                // than 1 and 2, whose Id must then be integer_integer.
                string[] keys = cdata.Id.Split('_');

                if (cdata.Type == 1 || cdata.Type == 2)
                {
                    diamondPrice = cdata.Diamond;
                    goldPrice = cdata.Gold;
                    return;
                }
                // Each candidate's price is kept as Diamond_Gold text so the fallback below can
                // parse it back.
                priceList.Add(cdata.Diamond + "_" + cdata.Gold);
                // Example: rows 3_1, 3_5 and 3_10 with Type 3; num 5 returns the 3_5 row, while
                // num 7 matches none and falls through to the 3_10 row, the last candidate in
                // table order.
                if (int.Parse(keys[0]) == id && int.Parse(keys[1]) == num)
                {// 出售数量与购买数量相同时,无需计算
                    diamondPrice = cdata.Diamond;
                    goldPrice = cdata.Gold;
                    return;
                }
               
            }
        }
        // With no row of Type id the list is empty and indexing Count - 1 throws, so callers must
        // pass an id present in the table.
        string[] lastKeys = priceList[priceList.Count - 1].Split('_');
        diamondPrice = int.Parse(lastKeys[0]);
        goldPrice = int.Parse(lastKeys[1]);
    }
}
