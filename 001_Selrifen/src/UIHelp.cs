/*
 * Helpers for the game's UI. GuideInfo turns the JSON text columns of a guide config row into
 * typed arrays. UITool holds shared static UI state, resource path constants and colours, and
 * static helpers that map reward, rarity, race and flag values to sprites, build coloured
 * rich-text strings, format countdowns and instantiate prefabs. Four IComparer classes give sort
 * orders for cards, heads, tasks and notices. Balloon and BattleDeck are MonoBehaviours that stay
 * in step with other UI through EventManager events, and BattleDeck also shares the selected deck
 * index through Player and PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using SimpleJSON;
/// <summary>
/// 为指定步骤提供引导信息的类
/// </summary>
public class GuideInfo
{
    /// <summary>
    /// Guide row id, copied from bean.Id; the catch block also logs it when parsing fails.
    /// </summary>
    public int ID;
    /// <summary>
    /// Raw Guide_type integer cast straight to GuideUIType, with no range check.
    /// </summary>
    public GuideUIType guideType;
    public string guidePara;
    /// <summary>
    /// Filled from the Start_condition column, which must be a JSON array of ints, e.g. "[3,7]"
    /// gives {3, 7}.
    /// </summary>
    public int[] conditions;
    public int groupId;
    public int groupPartId;
    /// <summary>
    /// One entry per element of the Type column's JSON array, kept as strings in order.
    /// </summary>
    public string[] handleType;
    /// <summary>
    /// Parsed from Parameter1: either an array of arrays, one row per inner array, or a flat array
    /// stored as the single row 0.
    /// </summary>
    public string[][] paramArray;

    /// <summary>
    /// Leaves every array null; only the bean constructor fills them.
    /// </summary>
    public GuideInfo() { }
    public GuideInfo(T_guideBean bean)
    {

        // Any parse error is caught and logged, so fields set before the failing step keep their
        // values and later ones stay at defaults.
        try
        {
            //初始化基本变量
            ID = bean.Id;
            guideType = (GuideUIType)bean.Guide_type;
            guidePara = bean.Guide_para;

            //初始化触发事件数组
            JSONNode startConJSON = JSON.Parse(bean.Start_condition);
            JSONArray conArray = startConJSON.AsArray;
            conditions = new int[conArray.Count];
            for (int i = 0; i < conArray.Count; i++)
            {
                conditions[i] = conArray[i].AsInt;
            }

            //分组信息
            groupId = bean.Procedure_group;
            groupPartId = bean.Procedure_group_id;

            JSONNode typG = JSON.Parse(bean.Type);
            //初始化执行流程类型数组
            JSONArray typArray = typG.AsArray;
            handleType = new string[typArray.Count];
            for (int i = 0; i < typArray.Count; i++)
            {
                handleType[i] = (string)typArray[i];
            }
            //初始化对应执行流程数值

            JSONNode paraArray = JSON.Parse(bean.Parameter1);

            //实例化参数数组
            JSONArray temp = paraArray.AsArray;
            // Sized by the top-level element count, so a flat array of n strings also allocates n
            // rows.
            paramArray = new string[temp.Count][];

            //填充参数数组
            for (int i = 0; i < temp.Count; i++)
            {
                JSONArray part = temp[i].AsArray;
                // AsArray is null when this element is a plain value rather than a nested array.
                if (part == null)  //如果是一维数组
                {
                    // Flat case: the whole top-level array becomes row 0, e.g. ["a","b"] gives
                    // paramArray[0] = {"a","b"}, and the other slots are left null. Row 0 is
                    // rebuilt on each loop pass with the same content.
                    JSONArray oneArray = paraArray.AsArray;
                    paramArray[0] = new string[oneArray.Count];

                    for (int j = 0; j < oneArray.Count; j++)
                    {
                        paramArray[0][j] = (string)oneArray[j];
                    }
                }
                else//如果是多个一维数组
                {
                    // Nested case: row i mirrors inner array i, e.g. [["a"],["b","c"]] gives
                    // {{"a"},{"b","c"}}.
                    paramArray[i] = new string[part.Count];
                    for (int j = 0; j < part.Count; j++)
                    {
                        paramArray[i][j] = (string)part[j];
                    }
                }
            }

        }
        catch (Exception e)
        {
            // Logs rather than rethrows, so a bad row still yields a partly filled object.
            Debug.Log(bean.Id + "  " + e);
        }
    }
}

public class UITool
{
    /// <summary>
    /// Static, so reconnect state lives for the whole process and is shared by every caller.
    /// </summary>
    public static 重连情况枚举 isReset;
    public static bool isUnlockPack = false;
    //游戏重连中发生额外动作的情况
    public static float deltaTime = 0.5f;
    public static bool 重返教程 = false;
    public static bool isAchievementTip = false;
    //当前页面类型
    public static 当前页面类型 当前页面;
    /// <summary>
    /// Same prefix as the literal that 获取种族图标 and BattleDeck extend with the race number and "_L".
    /// </summary>
    public const string 种族图标前缀 = "UI/Common/btn_race_img";
    //种族缩略图
    public const string 种族缩略图 = "UI/Common/btn_race_img";
    //种族背景长条
    public const string 种族背景长条 = "UI/CardControl/dm_btn_race";
    //种族底纹
    public const string 种族底纹 = "RaceIcons/dm_race_img";
    //种族背景
    public const string 种族背景 = "Env/card_bg_0";
    //岛屿 
    public const string 岛屿图标 = "Islands/";
    /// <summary>
    /// 匹配界面种族背景
    /// </summary>
    public const string 种族选择底板 = "UI/CardControl/pagebutton_down";

    //顶部卡牌栏种族缩略图
    public const string new种族图标前缀 = "UI/Common/btn_race_img";

    #region 颜色
    /// <summary>
    /// Color32 fields built from Color values use Unity's implicit conversion, scaling 0–1 floats
    /// to 0–255 bytes.
    /// </summary>
    public static readonly Color32 橙色 = Color.yellow;
    public static readonly Color32 紫色 = Color.grey;
    public static readonly Color32 灰色描边 = new Color32(57, 57, 57, 255);
    public static readonly Color32 灰色字体 = new Color32(229, 229, 229, 255);
    public static readonly Color32 绿色描边 = new Color32(60, 117, 25, 255);
    public static readonly Color32 灰白字体 = new Color32(229, 229, 229, 255);
    /// <summary>
    /// Float channels convert to Color32(71, 44, 23, 255).
    /// </summary>
    public static readonly Color32 金币不足描边 = new Color(71f / 255, 44f / 255, 23f / 255, 255f / 255);
    public static readonly Color32 新手包描边 = new Color32(146, 50, 51, 255);
    public static readonly Color32 启程包描边 = new Color32(105, 92, 5, 255);
    public static readonly Color32 专家包描边 = new Color32(58, 46, 133, 255);
    public static readonly Color32 公告未读 = new Color32(172, 107, 45, 255);
    public static readonly Color32 公告已读 = new Color32(56, 32, 8, 255);
    public static readonly Color32 未读 = new Color32(103, 154, 47, 255);

    #endregion

    #region 签到面板

    /// <summary>
    /// Zero size, used as the collapsed size beside SignInSize.
    /// </summary>
    public static readonly Vector2 NoSignInSize = new Vector2(0, 0);
    public static readonly Vector2 SignInSize = new Vector2(155, 197);
    public static readonly Color32 SignInColor = new Color32(84, 58, 37, 255);
    public static readonly Color32 AlreadySignInColor = new Color32(84, 58, 37, 255);
    #endregion



    /// <summary>
    /// Wraps a dCard in a CardInfo; returns null for a null card.
    /// </summary>
    public static CardInfo GetCardInfo(dCard card)
    {
        if (card == null)
        {
            return null;
        }
        CardInfo info = new CardInfo();
        info.dCardInfo = card;
        // Only unit cards copy attack and health, through a cast to dCard_Unit; other types leave
        // those CardInfo fields at their defaults.
        if (info.dCardInfo.类型 == 卡牌类型.单位)
        {
            info.攻击 = (card as dCard_Unit).攻击;
            info.生命 = (card as dCard_Unit).生命;
            info.dCardInfo.类型 = 卡牌类型.单位;
        }
        return info;
    }

    /// <summary>
    /// 播放Tween动画。1.激活对象 2.复位 3.播放TWEEN
    /// </summary>
    public static void PlayTween(UITweener scale)
    {
        if (scale == null)
        {
            FLogger.LogError("the tweenScale is null");
            return;
        }
        // Resetting before activating makes the tween start from its first frame even if it ran
        // before.
        scale.ResetToBeginning();
        scale.gameObject.SetActive(true);
        scale.enabled = true;
        scale.PlayForward();
    }

    /// <summary>
    /// 将时间戳转换成时分秒形式:18:00:00；第几天：1:00：00
    /// </summary>
    /// <param name="second">时间戳</param>
    public static string dateTime(int second)
    {
        // Adds the seconds to midnight of 1970-01-01 and prints only the time of day, so 3725
        // gives "01:02:05" and any whole days are dropped.
        DateTime dtTime = new DateTime(1970, 1, 1, 0, 0, 0);
        dtTime = dtTime.AddSeconds(second);
        return dtTime.ToString("HH:mm:ss");
    }

    /// <summary>
    /// Under one day it fills the "周任务倒计时2" text with green hours, minutes and seconds. Otherwise
    /// it fills "周任务倒计时1" with green whole days and the leftover hour. Example: 90000 gives day 1
    /// and hour "01".
    /// </summary>
    public static string dateWeekTime(int second)
    {
        if (second < 86400)
        {
            String hour = 添加颜色("00FF00FF", new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(second).ToString("HH"));
            String minute = 添加颜色("00FF00FF", new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(second).ToString("mm"));
            String mm = 添加颜色("00FF00FF", new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(second).ToString("ss"));
            return LanguageTool.GetTextByKey("周任务倒计时2", hour, minute, mm);
        }
        // Integer division: whole days only; minutes and seconds are not shown in this branch.
        int day = second / 86400;
        String hour1 = 添加颜色("00FF00FF", new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(second).ToString("HH"));
        return LanguageTool.GetTextByKey("周任务倒计时1", 添加颜色("00FF00FF", day.ToString()), hour1);
    }

    public static string 添加换行符(string text)
    {
        if (text == null)
        {
            return string.Empty;
        }
        // Regex.Unescape turns escape text stored in strings, such as a literal backslash-n, into
        // the real characters.
        return System.Text.RegularExpressions.Regex.Unescape(text);
    }

    /// <summary>
    /// 拼接字符串
    /// </summary>
    public static string 拼接字符串(params string[] strs)
    {
        // Parts are appended in argument order; a null element appends nothing.
        StringBuilder sb = new StringBuilder();
        foreach (var item in strs)
        {
            sb.Append(item);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 获取段位框
    /// </summary>
    public static Sprite 获取段位框(int grade)
    {
        Sprite sprite = null;
        // Looks up the arena rank row by grade; the sprite is under UI/Common with the row's Icon
        // name.
        T_arenaRankBean bean = SrcFactory.t_arenaRankContainer.GetBean(grade);
        if (bean != null)
        {
            sprite = CustomResources.GetSpriteByName("UI/Common/" + bean.Icon);
        }

        // Null when no rank row exists for the grade.
        return sprite;
    }

    /// <summary>
    /// 获取头像
    /// </summary>
    public static Sprite 获取头像(int index)
    {
        Sprite sprite = null;
        // Path is the index appended to "UI/Head/head_", e.g. 3 gives "UI/Head/head_3".
        sprite = CustomResources.GetSpriteByName("UI/Head/head_" + index);
        return sprite;
    }

    /// <summary>
    /// 获取段位标徽
    /// </summary>
    public static Sprite RankBelt(int index)
    {
        Sprite sprite = null;
        // Only index 1 loads a sprite; every other index returns null.
        if (index == 1)
        {
            sprite = CustomResources.GetSpriteByName("UI/Head/head_" + index);
        }
        return sprite;
    }

    /// <summary>
    /// 添加颜色
    /// </summary>
    public static string 添加颜色(string colorStr, string str)
    {
        // Wraps text in Unity rich-text colour tags; colorStr is hex without '#', e.g. "00FF00FF"
        // for opaque green.
        return string.Format("<Color=#{0}>{1}</Color>", colorStr, str);
    }

    /// <summary>
    /// GetRewardIcon 依据 领取类型 获取 图片
    /// </summary>
    /// <returns>The reward icon.</returns>
    public static Sprite 获得奖励图标(领取类型 类型)
    {

        // Large icons by claim type; types not listed fall back to the gold icon.
        Sprite image = null;
        switch (类型)
        {
            case 领取类型.金钱:
                image = CustomResources.GetSpriteByName("UI/Common/gold_biggest");
                break;
            case 领取类型.粉尘:
                image = CustomResources.GetSpriteByName("UI/Common/dust_big");
                break;
            case 领取类型.体力:
                image = CustomResources.GetSpriteByName("UI/Common/power_big");
                break;
            case 领取类型.钻石:
                image = CustomResources.GetSpriteByName("UI/Common/diamond_big");
                break;
            case 领取类型.活跃度:
                image = CustomResources.GetSpriteByName("UI/img_active");
                break;
            default:
                image = CustomResources.GetSpriteByName("UI/Common/gold_biggest");
                break;

        }
        return image;
    }

    /// <summary>
    /// 依据领取类型获取奖励类型（服务器发过来的奖励类型是领取类型）查看客户端，服务器对比下主要是发碎片部分
    /// </summary>
    /// <param name="类型">类型.</param>
    public static 奖励类型 获得奖励类型(领取类型 类型)
    {
        // Converts the server's claim type to the client reward type; any type not listed stays 无.
        奖励类型 rewardType = 奖励类型.无;
        switch (类型)
        {
            case 领取类型.卡牌:
                rewardType = 奖励类型.卡牌;
                break;
            case 领取类型.碎片:
                // A fragment claim maps to the fixed card fragment reward type.
                rewardType = 奖励类型.固定卡牌碎片;
                break;
            case 领取类型.金钱:
                rewardType = 奖励类型.金币;
                break;
            case 领取类型.粉尘:
                rewardType = 奖励类型.粉尘;
                break;
            case 领取类型.体力:
                rewardType = 奖励类型.体力;
                break;
            case 领取类型.钻石:
                rewardType = 奖励类型.钻石;
                break;
            case 领取类型.解锁战役:
                rewardType = 奖励类型.解锁战役;
                break;
            case 领取类型.活跃度:
                rewardType = 奖励类型.活跃度;
                break;
        }
        return rewardType;
    }

    public static Sprite 获得小奖励图标(奖励类型 类型)
    {

        // Small icons used for currency amounts; anything other than dust or diamonds uses the
        // small gold icon.
        Sprite image = null;
        switch (类型)
        {
            case 奖励类型.金币:
                image = CustomResources.GetSpriteByName("UI/Common/gold_small");
                break;
            case 奖励类型.粉尘:
                image = CustomResources.GetSpriteByName("UI/Common/dust");
                break;
            case 奖励类型.钻石:
                image = CustomResources.GetSpriteByName("UI/Common/diamond");
                break;
            default:
                image = CustomResources.GetSpriteByName("UI/Common/gold_small");
                break;
        }
        return image;
    }

    public static Sprite 获得奖励图标(奖励类型 类型)
    {

        // Random or fixed card and fragment rewards share the ck/zk/lk rarity images, legendary,
        // epic and rare, the same images 获得卡牌稀有度图标 uses.
        Sprite image = null;
        switch (类型)
        {
            case 奖励类型.金币:
                image = CustomResources.GetSpriteByName("UI/Common/gold_biggest");
                break;
            case 奖励类型.粉尘:
                image = CustomResources.GetSpriteByName("UI/Common/dust_big");
                break;
            case 奖励类型.体力:
                image = CustomResources.GetSpriteByName("UI/Common/power_big");
                break;
            case 奖励类型.随机传说卡牌:
                image = CustomResources.GetSpriteByName("UI/ck");
                break;
            case 奖励类型.随机史诗卡牌:
                image = CustomResources.GetSpriteByName("UI/zk");
                break;
            case 奖励类型.随机稀有卡牌:
                image = CustomResources.GetSpriteByName("UI/lk");
                break;
            case 奖励类型.钻石:
                image = CustomResources.GetSpriteByName("UI/Common/diamond_big");
                break;
            case 奖励类型.活跃度:
                image = CustomResources.GetSpriteByName("UI/img_active");
                break;
            case 奖励类型.范围内随机卡牌:
                image = CustomResources.GetSpriteByName("UI/ck");
                break;
            case 奖励类型.随机相同史诗碎片:
                image = CustomResources.GetSpriteByName("UI/zk");
                break;
            case 奖励类型.随机相同传说碎片:
                image = CustomResources.GetSpriteByName("UI/ck");
                break;
            case 奖励类型.固定万能史诗碎片:
                image = CustomResources.GetSpriteByName("UI/zk");
                break;
            case 奖励类型.固定万能传说碎片:
                image = CustomResources.GetSpriteByName("UI/ck");
                break;
            case 奖励类型.卡牌:
                image = CustomResources.GetSpriteByName("UI/lk");
                break;
            case 奖励类型.礼包:
                image = CustomResources.GetSpriteByName("UI/Common/big_box_close");
                break;
            default:
                image = CustomResources.GetSpriteByName("UI/Common/gold_biggest");
                break;
        }
        return image;
    }

    public static Sprite 获得卡牌稀有度图标(卡牌稀有度 稀有度)
    {
        // Rarity badge; 普通 and any other unlisted rarity share the rare image.
        Sprite image = null;
        switch (稀有度)
        {
            case 卡牌稀有度.传说:
                image = CustomResources.GetSpriteByName("UI/ck");
                break;
            case 卡牌稀有度.史诗:
                image = CustomResources.GetSpriteByName("UI/zk");
                break;
            case 卡牌稀有度.稀有:
                image = CustomResources.GetSpriteByName("UI/lk");
                break;
            default:
                image = CustomResources.GetSpriteByName("UI/lk");
                break;
        }
        return image;
    }

    public static string 获得奖励名字(奖励类型 类型)
    {
        // Returns display keys, not localized text; card rewards of every kind share "卡牌", and
        // unlisted types give an empty string.
        string name = null;
        switch (类型)
        {
            case 奖励类型.金币:
                name = "金币";
                break;
            case 奖励类型.粉尘:
                name = "粉尘";
                break;
            case 奖励类型.体力:
                name = "体力";
                break;
            case 奖励类型.卡牌:
                name = "卡牌";
                break;
            case 奖励类型.随机稀有卡牌:
                name = "卡牌";
                break;
            case 奖励类型.随机史诗卡牌:
                name = "卡牌";
                break;
            case 奖励类型.随机传说卡牌:
                name = "卡牌";
                break;
            case 奖励类型.钻石:
                name = "钻石";
                break;
            case 奖励类型.活跃度:
                name = "活跃度";
                break;
            case 奖励类型.固定万能史诗碎片:
            case 奖励类型.固定万能传说碎片:
            case 奖励类型.随机相同史诗碎片:
            case 奖励类型.随机相同传说碎片:
                // All four fragment types share the same "Name" key.
                name = "Name";
                break;
            default:
                name = string.Empty;
                break;
        }
        return name;
    }

    public static string getCardNameWithColor(int cardID)
    {
        // Loads the card model by id, then picks a colour from its rarity; the localized name key
        // is "Name" plus the id.
        CardInfo info = GetCardInfo(DBtools.GetCardMod(cardID));

        string stri = string.Empty;
        switch (info.dCardInfo.稀有度)
        {
            // 普通 names are returned without colour tags; an unlisted rarity returns an empty
            // string.
            case 卡牌稀有度.普通:
                stri = LanguageTool.GetTextByKey("Name" + cardID);
                break;
            case 卡牌稀有度.稀有:
                stri = 添加颜色("12B5E8FF", LanguageTool.GetTextByKey("Name" + cardID));
                break;
            case 卡牌稀有度.史诗:
                stri = 添加颜色("A64BDFFF", LanguageTool.GetTextByKey("Name" + cardID));
                break;
            case 卡牌稀有度.传说:
                stri = 添加颜色("F98B00FF", LanguageTool.GetTextByKey("Name" + cardID));
                break;
        }

        return stri;
    }



    /// <summary>
    /// 获取战斗场景中卡牌背景图片 
    /// </summary>
    public static Sprite 获取战斗卡牌背景(dCard card)
    {
        Sprite spriteCard = null;
        // Unit cards use the HC_ images and other card types the MC_ images; the suffix 1–4
        // follows rarity from 普通 to 传说.
        bool isUnit = card.类型 == 卡牌类型.单位;
        switch (card.稀有度)
        {
            case 卡牌稀有度.普通:
                spriteCard = isUnit ? CustomResources.GetSpriteByName("UI/NewCardBase/HC_1") : CustomResources.GetSpriteByName("UI/NewCardBase/MC_1");
                break;
            case 卡牌稀有度.稀有:
                spriteCard = isUnit ? CustomResources.GetSpriteByName("UI/NewCardBase/HC_2") : CustomResources.GetSpriteByName("UI/NewCardBase/MC_2");
                break;
            case 卡牌稀有度.史诗:
                spriteCard = isUnit ? CustomResources.GetSpriteByName("UI/NewCardBase/HC_3") : CustomResources.GetSpriteByName("UI/NewCardBase/MC_3");
                break;
            case 卡牌稀有度.传说:
                spriteCard = isUnit ? CustomResources.GetSpriteByName("UI/NewCardBase/HC_4") : CustomResources.GetSpriteByName("UI/NewCardBase/MC_4");
                break;
        }
        // Null for a rarity not listed above.
        return spriteCard;
    }

    /// <summary>
    /// 获取战斗场景中卡牌种族背景图片 
    /// </summary>
    public static Sprite 获取战斗卡牌种族背景(dCard card)
    {
        Sprite spriteCard = null;
        // Each race has its own SHC_BG image; the image numbers do not follow the race enum order,
        // and an unlisted race returns null.
        switch (card.种族)
        {
            case 种族枚举.天堂港:
                spriteCard = CustomResources.GetSpriteByName("UI/NewCardBase/SHC_BG_07");
                break;
            case 种族枚举.四芒帝国:
                spriteCard = CustomResources.GetSpriteByName("UI/NewCardBase/SHC_BG_01");
                break;
            case 种族枚举.炼狱深渊:
                spriteCard = CustomResources.GetSpriteByName("UI/NewCardBase/SHC_BG_03");
                break;
            case 种族枚举.蛮石旷野:
                spriteCard = CustomResources.GetSpriteByName("UI/NewCardBase/SHC_BG_02");
                break;
            case 种族枚举.禅意谷:
                spriteCard = CustomResources.GetSpriteByName("UI/NewCardBase/SHC_BG_05");
                break;
            case 种族枚举.冬神使徒:
                spriteCard = CustomResources.GetSpriteByName("UI/NewCardBase/SHC_BG_04");
                break;
            case 种族枚举.隐秘者:
                spriteCard = CustomResources.GetSpriteByName("UI/NewCardBase/SHC_BG_06");
                break;
        }
        return spriteCard;
    }

    /// <summary>
    /// Cache for the greyscale material; loaded on first access and then reused.
    /// </summary>
    static Material _disColor;
    public static Material DisColor
    {
        get
        {
            if (_disColor == null)
                _disColor = CustomResources.GetMatByName("DisColor");

            return _disColor;
        }
    }

    /// <summary>
    /// 获取国旗
    /// </summary>
    /// <param name="index">国旗标识</param>
    public static Sprite 获取国旗(int index, 国旗类型 类型 = 国旗类型.正国旗)
    {
        Sprite flag = null;
        // Any type other than 正国旗 loads the variant with an "_1" suffix.
        bool isPositive = 类型 == 国旗类型.正国旗 ? true : false;
        // Flag row looked up by index; its Pic field names the sprite under "guoqi/".
        T_flagBean guoqi = SrcFactory.t_flagContainer.GetBean(index);
        flag = isPositive ? CustomResources.GetSpriteByName("guoqi/" + guoqi.Pic) : CustomResources.GetSpriteByName("guoqi/" + guoqi.Pic + "_1");
        return flag;
    }

    /// <summary>
    /// 生成动态添加的GameObject
    /// </summary>
    /// <param name="go">原预制体</param>
    /// <param name="parent">Parent</param>
    public static GameObject 生成对象(GameObject go, Transform parent)
    {
        // Returns null for a missing prefab; the parent is optional.
        if (go == null)
        {
            return null;
        }

        GameObject obj = GameObject.Instantiate(go);
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform);
        }
        // Position and scale are set after parenting, so they are relative to the new parent.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    /// <summary>
    /// Unlike 生成对象, this needs a non-null prefab, a parent and a RectTransform on the clone.
    /// </summary>
    public static GameObject 生成Rect对象(GameObject go, Transform parent)
    {
        GameObject obj = GameObject.Instantiate(go);
        obj.transform.SetParent(parent.transform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        RectTransform rect = obj.GetComponent<RectTransform>();
        rect.anchoredPosition = Vector2.zero;
        // A zero sizeDelta makes the rect match the area spanned by its anchors.
        rect.sizeDelta = Vector2.zero;
        return obj;
    }

    /// <summary>
    /// 任务进度：计算出当前进度
    /// </summary>
    /// <returns>当前进度</returns>
    public static int 计算当前进度(T_taskBean Config, TaskSave taskSave)
    {
        // Sums the thresholds of every stage already claimed. Example: TaskTimes ["5","10","20"]
        // with two stages claimed gives 5 + 10 = 15.
        int NowProgress = 0;
        for (int TaskSchduleIndex = 0; TaskSchduleIndex < taskSave.已领取奖品阶段; TaskSchduleIndex++)
        {
            JSONNode progress = JSON.Parse(Config.TaskTimes);
            JSONArray progressArray = progress.AsArray;
            // Entries must be numeric strings, because int.Parse throws on anything else.
            NowProgress += int.Parse((string)progressArray[TaskSchduleIndex]);
        }
        return NowProgress;
    }

    /// <summary>
    /// 根据banner开放时间计算是否应该显示周赛排行榜标签
    /// </summary>
    public static bool 计算是否可显示周赛排行榜()
    {
        // Compares in UTC because the open schedule is stored as UTC days and hours.
        DateTime utcDateTime = System.DateTime.UtcNow;  //获取当前utc时间
        // On any weekday other than the first entry's open day, the tab is shown.
        if (utcDateTime.DayOfWeek != GameDatas.clientGameData.周赛开放时间设定.开放时间[0].开放日) //只要不是排行榜最低开放日期
        {
            return true;
        }
        else if (utcDateTime.Hour < GameDatas.clientGameData.周赛开放时间设定.开放时间[0].开放UTC小时 ||
            utcDateTime.Hour > GameDatas.clientGameData.周赛开放时间设定.开放时间[GameDatas.clientGameData.周赛开放时间设定.开放时间.Length - 1].开放UTC小时 + 1) //utc小时数不在开放排行榜时间区间内
        {
            // On the open day it is hidden from the first entry's hour through the last entry's
            // hour plus one. Example: hours 12 and 14 hide it for hours 12 to 15 and show it from
            // 16.
            return true;
        }
        return false;
    }

    public static Sprite 获取种族图标(种族枚举 种族)
    {
        // Both "no race" values share the generic large race icon.
        if (种族 == 种族枚举.none || 种族 == 种族枚举.无)
        {
            return CustomResources.GetSpriteByName("UI/Common/btn_race_img_L");
        }
        else
        {
            // The race's enum number is inserted between prefix and "_L", e.g. value 2 gives
            // "UI/Common/btn_race_img2_L".
            return CustomResources.GetSpriteByName("UI/Common/btn_race_img" + (int)种族 + "_L");
        }
    }

    /// <summary>
    /// Written by 获取UTC转本地时间点 on each call, so it holds today's UTC midnight from the latest call.
    /// </summary>
    public static DateTime utcDateTime;

    public static int 获取UTC转本地时间点(int hour)
    {
        utcDateTime = System.DateTime.UtcNow.Date;
        // Adds the UTC hour to today's UTC midnight and converts to local time. Example: on a
        // UTC+8 device, hour 20 gives 4.
        return utcDateTime.AddHours(hour).ToLocalTime().Hour;
    }

    /// <summary>
    /// 用于面板状态切换时，当前面板需要响应的注销事件
    /// </summary>
    public static void RegisterCurrentForm(Callback action)
    {
        // Adds action as a handler for the CloseCurrentForm event, so it runs when that event is
        // broadcast.
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.CloseCurrentForm, action);
    }

    /// <summary>
    /// 计算GP货币单位
    /// </summary>
    public static string 计算GP货币(string price)
    {
        // Removes ASCII letters only, e.g. "US$4.99" becomes "$4.99"; symbols, digits and
        // non-ASCII letters stay.
        return Regex.Replace(price, "[a-zA-Z]", string.Empty);
    }

    public static Vector3 CalcPos(Vector3 vec3, Camera cam = null)
    {
        // Falls back to Camera.main when no camera is given.
        Vector3 pos = RectTransformUtility.WorldToScreenPoint(cam == null ? Camera.main : cam, vec3);

        return pos;
    }

}

/// <summary>
/// 对已持有卡牌进行排序
/// </summary>
public class CardSortFunc : IComparer<CardInfo>
{
    /// <summary>
    /// Order: nulls first, then cost ascending, rarity descending, race descending and ID
    /// descending.
    /// </summary>
    public int Compare(CardInfo x, CardInfo y)
    {
        if (x == null && y == null)
        {
            return 1;
        }
        if (x == null)
        {
            return -1;
        }
        if (y == null)
        {
            return 1;
        }

        if (x.dCardInfo.Cost > y.dCardInfo.Cost)
        {
            return 1;
        }

        if (x.dCardInfo.Cost < y.dCardInfo.Cost)
        {
            return -1;
        }

        // Higher rarity values come first within the same cost.
        if (x.dCardInfo.稀有度 > y.dCardInfo.稀有度)
        {
            return -1;
        }

        if (x.dCardInfo.稀有度 < y.dCardInfo.稀有度)
        {
            return 1;
        }

        if (x.dCardInfo.种族 > y.dCardInfo.种族)
        {
            return -1;
        }

        if (x.dCardInfo.种族 < y.dCardInfo.种族)
        {
            return 1;
        }

        if (x.dCardInfo.ID > y.dCardInfo.ID)
        {
            return -1;
        }

        if (x.dCardInfo.ID < y.dCardInfo.ID)
        {
            return 1;
        }

        return 0;
    }
}

/// <summary>
/// 对头像进行排序
/// </summary>
public class HeadSortFunc : IComparer<HeadData>
{
    /// <summary>
    /// Order: nulls first, then race ascending, rarity descending, cost ascending and head config
    /// Id descending.
    /// </summary>
    public int Compare(HeadData x, HeadData y)
    {
        if (x == null && y == null)
        {
            return 1;
        }
        if (x == null)
        {
            return -1;
        }
        if (y == null)
        {
            return 1;
        }
        if (x.race > y.race)
        {
            return 1;
        }
        if (x.race < y.race)
        {
            return -1;
        }
        if (x.rarity > y.rarity)
        {
            return -1;
        }
        if (x.rarity < y.rarity)
        {
            return 1;
        }
        if (x.cost > y.cost)
        {
            return 1;
        }
        if (x.cost < y.cost)
        {
            return -1;
        }
        if (x.headCfg.Id > y.headCfg.Id)
        {
            return -1;
        }
        if (x.headCfg.Id < y.headCfg.Id)
        {
            return 1;
        }
        return 0;
    }
}


/// <summary>
/// 对任务进行排序
/// </summary>
public class AchievementFunc : IComparer<T_taskBean>
{
    /// <summary>
    /// Tasks sort by their configured Index, ascending; nulls come first.
    /// </summary>
    public int Compare(T_taskBean x, T_taskBean y)
    {
        if (x == null && y == null)
        {
            return 1;
        }
        if (x == null)
        {
            return -1;
        }
        if (y == null)
        {
            return 1;
        }

        if (x.Index > y.Index)
        {
            return 1;
        }

        if (x.Index < y.Index)
        {
            return -1;
        }
        return 0;
    }
}

/// <summary>
/// 公告排序
/// </summary>
public class NoticeFunc : IComparer<RalsaRa.Notice>
{
    /// <summary>
    /// Newest notices first, by descending 发布时间.
    /// </summary>
    public int Compare(RalsaRa.Notice x, RalsaRa.Notice y)
    {
        if (x == null && y == null)
        {
            return 1;
        }
        if (x == null)
        {
            return -1;
        }
        if (y == null)
        {
            return 1;
        }

        if (x.发布时间 > y.发布时间)
        {
            return -1;
        }

        if (x.发布时间 < y.发布时间)
        {
            return 1;
        }
        return 0;
    }

}

/// <summary>
/// 给定位器脚本使用
/// </summary>
public class Balloon : MonoBehaviour
{
    /// <summary>
    /// Shows a stamina balloon: a click sends one claim request, and the server reply arrives as
    /// the UIBalloonVitality event, which plays the reward animation and destroys the balloon.
    /// </summary>
    public Animation BoomAnim;
    Animation _ballBoomAnim;
    /// <summary>
    /// Set on the first click and not cleared anywhere in this class, so each balloon sends at most
    /// one request.
    /// </summary>
    bool isLink = false;

    public TweenPosition tweenPos1;

    public TweenPosition tweenPos2;
    //文本1
    public Text powerText1;
    //文本2
    public Text powerText2;

    public Image pic;

    int value;

    public UGUISpriteAnimation  anim;

    public void Awake()
    {
        // Registered in Awake so the reply handler is in place before any click; both OnDestroy
        // and Destroy remove it.
        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIBalloonVitality, 播放获得体力);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIBalloonVitality, 播放获得体力);
    }

    public void OnClick()
    {
        //防止多次点击
        if (isLink)
        {
            return;
        }
        isLink = true;

        ReqGetVitalityBalloonMessage msg = new ReqGetVitalityBalloonMessage();
        Selrifen.NetWorker.Networker.Instance.SendMessage(msg, msg.GetId());

    }

    public void 播放获得体力(int addStamina)
    {
        BuffInfo buffInfo = null;

        // Buff 1 is the balloon recovery bonus; when it is missing the bonus passed on is 0.
        GameCenter.buffSystem.BuffMap.TryGetValue(1, out buffInfo); //活力气球回复量加成

        WarMap.Instance.刷新金币();
        // Lowers the remaining balloon count, never below zero.
        if (GameCenter.pveSystem.BalloonNum > 0)
        {
            GameCenter.pveSystem.BalloonNum--;
        }
        // Coroutines cannot start on an inactive object, so an inactive balloon skips the
        // animation and is not destroyed here.
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(播放加成体力(GameDatas.clientGameData.活力气球回复量, buffInfo != null ? buffInfo.Num : 0));
        }
    }

    /// <summary>
    /// Shows the base amount after half a second, then the buff bonus one second later if it is
    /// positive. The last tween to play calls Destroy when it finishes.
    /// </summary>
    private IEnumerator 播放加成体力(int firstPower, int secondPower)
    {
        yield return new WaitForSeconds(.5f);
        tweenPos1.gameObject.SetActive(true);
        tweenPos1.enabled = true;
        tweenPos1.PlayForward();
        powerText1.text = "+" + firstPower;
        anim.Play();
        // Unity's Object.Destroy with a delay removes the sprite animation object one second after
        // it starts.
        Destroy(anim.gameObject, 1);
        if (secondPower <= 0)
        {
            // With no bonus, the first tween's finish ends the balloon, and the second text and
            // tween are never shown.
            EventDelegate.Add(tweenPos1.onFinished, Destroy);
            yield return new WaitForSeconds(1);
            yield break;
        }
        else
        {
            yield return new WaitForSeconds(1);
        }

        powerText2.text = "+" + secondPower;
        tweenPos2.gameObject.SetActive(true);
        tweenPos2.enabled = true;
        tweenPos2.PlayForward();
        EventDelegate.Add(tweenPos2.onFinished, Destroy);
    }

    /// <summary>
    /// Parameterless so it can be a tween finish callback; the call with an argument below resolves
    /// to Unity's Object.Destroy.
    /// </summary>
    public void Destroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIBalloonVitality, 播放获得体力);
        // Refreshes the gold display once more before the balloon is removed.
        WarMap.Instance.刷新金币();
        Destroy(this.gameObject);
    }
}
/// <summary>
/// 套牌下标
/// </summary>
public class BattleDeck : MonoBehaviour
{
    /// <summary>
    /// One deck entry. In 界面显示 mode it mirrors the player's current deck. In 实例选择 mode it stands
    /// for the deck at 套牌编号 and highlights when that deck is selected.
    /// </summary>
    public Image imageDeck;//套牌选中框
    public Image imageHightlight;//套牌高亮
    public Text textName; //测试显示名称
    public Text textNum;//卡牌数量
    public Button buttonDeck;//选择按钮;

    public Image imageDeckRace1; //卡组
    public Image imageDeckRace2; //卡组
    public Text textDeckRace1;
    public Text textDeckRace2;
    /// <summary>
    /// Null until Refresh is called; Refresh reads its fields directly.
    /// </summary>
    public 套牌 deck = null;
    public 选卡类型 当前类型;
    /// <summary>
    /// Index into Player.PlayerData.DeckList, or -1 for the display-only entry.
    /// </summary>
    public int 套牌编号 = -1;

    void Start()
    {
        // The type set through Refresh or the inspector decides which refresh handler is
        // registered.
        buttonDeck.onClick.AddListener(选择当前卡组);
        if (当前类型 == 选卡类型.界面显示)
        {
            Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UISelectDeck_Refresh, 刷新当前卡组);
            刷新当前卡组();
        }
        else
        {
            Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UISelectDeck_Refresh, ChangeState);
        }
    }

    /// <summary>
    /// Unity runs OnEnable before Start, so both updates use whatever 当前类型 holds at that time; each
    /// method returns without change outside its own mode.
    /// </summary>
    void OnEnable()
    {
        刷新当前卡组();
        ChangeState();
    }

    void OnDestroy()
    {
        // Both possible handlers are removed, since either one may have been registered in Start.
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UISelectDeck_Refresh, 刷新当前卡组);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UISelectDeck_Refresh, ChangeState);
    }


    public void Refresh(套牌 mDeck, int index = -1, 选卡类型 类型 = 选卡类型.实例选择)
    {
        套牌编号 = index;
        deck = mDeck;
        当前类型 = 类型;
        textName.text = deck.名称;
        // A deck below the maximum shows its count in red, e.g. 25 cards with a maximum of 30
        // gives a red "25" then "/30".
        if (deck.Deck.Count < CardSystem.DeckMaxNum)
        {
            textNum.text = UITool.添加颜色("A40000", deck.Deck.Count + "") + "/" + CardSystem.DeckMaxNum;
        }
        else
        {
            textNum.text = deck.Deck.Count + "/" + CardSystem.DeckMaxNum;
        }



        // The first race icon shows for any race value of 0 or more; the second only for values
        // above 0.
        if (deck.种族1 >= 0)
        {
            imageDeckRace1.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + deck.种族1 + "_L");
            textDeckRace1.text = deck.Race1Num + "";
            imageDeckRace1.gameObject.SetActive(true);
        }
        else
        {
            imageDeckRace1.gameObject.SetActive(false);
        }
        if (deck.种族2 > 0)
        {
            imageDeckRace2.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + deck.种族2 + "_L");
            textDeckRace2.text = deck.Race2Num + "";
            imageDeckRace2.gameObject.SetActive(true);
        }
        else
        {
            imageDeckRace2.gameObject.SetActive(false);
        }
        // Activating here runs OnEnable the first time, which refreshes again for display entries.
        this.gameObject.SetActive(true);
        ChangeState();
    }

    public void ChangeState()
    {
        if (当前类型 == 选卡类型.实例选择)
        {
            // The highlight is on only when this entry's index equals the globally selected deck
            // index.
            imageHightlight.enabled = 套牌编号 == Player.当前套牌编号;
        }
    }

    /// <summary>
    /// Selects this entry's deck in 实例选择 mode, saves it and tells every deck entry to update.
    /// </summary>
    public void 选择当前卡组()
    {
        if (当前类型 == 选卡类型.界面显示)
        {
            return;
        }
        Player.当前套牌编号 = 套牌编号;
        // An out-of-range index falls back to deck 0, e.g. -1 or a value equal to the deck count
        // becomes 0.
        if (Player.当前套牌编号 >= Player.PlayerData.DeckList.Count || Player.当前套牌编号 < 0)
        {
            Player.当前套牌编号 = 0;
        }
        // Saved per account, with the key being the account plus "DeckIndex", so the choice
        // survives restarts.
        PlayerPrefs.SetInt(ClientSetting.Account + "DeckIndex", Player.当前套牌编号);
        ChangeState();
        // The broadcast makes the other entries redraw: display entries call 刷新当前卡组 and selection
        // entries call ChangeState.
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISelectDeck_Refresh);
    }

    public void 刷新当前卡组()
    {
        if (当前类型 == 选卡类型.界面显示)
        {
            // Redraws from the player's selected deck with index -1, which keeps this entry in
            // display mode.
            Refresh(Player.PlayerData.DeckList[Player.当前套牌编号], -1, 选卡类型.界面显示);
        }
    }

}
