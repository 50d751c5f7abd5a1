/*
 * Holds process-wide static game configuration: card, buff and event lookup tables plus misc,
 * task, shop and three 远征星海 data sets, all deserialised from protobuf files by 读取配置. 初始化 points
 * DBtools' lookup delegates at the private getters here, and those getters read the dictionaries,
 * so lookups through DBtools find nothing until 读取配置 has filled them. Each file is looked up under
 * the persistent data path first, then under streaming assets. A failed load makes 读取配置 return
 * 结果.失败 at once, so tables loaded earlier stay filled and later ones keep their previous contents.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

public class GameDatas
{
    /// <summary>
    /// Keyed by card ID. After 读取配置 it holds both dCard_Unit and dCard_Other entries.
    /// </summary>
    public static Dictionary<int, dCard> Cards_Dic = new Dictionary<int, dCard>();
    /// <summary>
    /// Configured buffs plus UnitBuffMod.系统BUFFS, keyed by buff ID.
    /// </summary>
    public static Dictionary<int, UnitBuffMod> Buffs_Dic = new Dictionary<int, UnitBuffMod>();
    /// <summary>
    /// Keyed by EventMod.名称.
    /// </summary>
    public static Dictionary<string, EventMod> Events_Dic = new Dictionary<string, EventMod>();
    public static MiscGameData clientGameData;
    public static TaskConfig[] TaskConfigInfo;
    /// <summary>
    /// Starts empty, but 读取配置 replaces the whole list with the one deserialised from CardPacks.pb.
    /// </summary>
    public static List<CardPackConfig> ShopPackList = new List<CardPackConfig>();
    public static 远征星海 普通远征星海信息;
    public static 远征星海 噩梦远征星海信息;
    public static 远征星海 地狱远征星海信息;
    public static void 初始化()
    {
        // The DBtools.未初始化 flag makes repeat calls do nothing. It is cleared only after all
        // delegates are set.
        if (DBtools.未初始化)
        {
            DBtools.getCardMod = new DBtools._getCardMod(GetCard);
            DBtools.getevnet = new DBtools._GetEventMod(Getevent);
            DBtools.getbufmod = new DBtools._GetBuffMod(Getbufmod);
            DBtools.DebugLog = delegate (string s)
            {
                Debug.Log(s);
            };
            DBtools.未初始化 = false;
        }
    }
    public static Sprite UseSprite(string name)
    {
        Sprite spriteByName = CustomResources.GetSpriteByName(name);
        return spriteByName;
    }

    public static GameObject UseObject(string name)
    {
        GameObject result = UnitySingleton<ResourcesMgr>.Instance.Load<GameObject>("Prefabs/" + name, true);
        return result;
    }

    static dCard GetCard(int ID)
    {
        dCard result;
        try
        {
            // An ID of zero or below means no card and returns null without logging. A positive ID
            // missing from Cards_Dic makes the indexer throw, and the catch turns that into an
            // error log and null.
            if (ID <= 0)
            {
                result = null;
            }
            else
            {
                result = GameDatas.Cards_Dic[ID];
            }
        }
        catch (Exception)
        {
            Debug.LogError("没有配置ID为" + ID + "的card");
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Unlike GetCard there is no ID guard, so any missing ID, zero included, is logged as an error
    /// and yields null.
    /// </summary>
    static UnitBuffMod Getbufmod(int ID)
    {
        UnitBuffMod result;
        try
        {
            result = GameDatas.Buffs_Dic[ID];
        }
        catch (Exception)
        {
            Debug.LogError("没有配置ID" + ID + "的BUFF");
            result = null;
        }
        return result;
    }

    static EventMod Getevent(string eventName)
    {
        EventMod result;
        try
        {
            result = GameDatas.Events_Dic[eventName];
        }
        catch (Exception)
        {
            Debug.LogError("没有配置名为" + eventName + "的触发事件");
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Loads the files in a fixed order. Card data must be in Cards_Dic before the buff step.
    /// System buffs are added after the configured buffs. Each 远征星海 builds its level dictionary
    /// right after its own file loads.
    /// </summary>
    public static 结果 读取配置()
    {
        if (加载配置文件<MiscGameData>(ref clientGameData, "/Datas/MiscDatas.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        if (加载配置文件<TaskConfig[]>(ref TaskConfigInfo, "/Datas/Tasks.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        if (加载配置文件<List<CardPackConfig>>(ref ShopPackList, "/Datas/CardPacks.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        dCard_Unit[] unitCards = null;
        if (加载配置文件<dCard_Unit[]>(ref unitCards, "/Datas/UnitCards.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        List<dCard_Other> otherCards = null;
        if (加载配置文件<List<dCard_Other>>(ref otherCards, "/Datas/OtherCards.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        // Unit cards are added before other cards. ToDic keeps the first item for a repeated key,
        // so if an ID appears in both files, the unit card wins and a duplicate is logged.
        List<dCard> allCards = new List<dCard>();
        foreach (dCard_Unit item in unitCards)
        {
            allCards.Add(item);
        }
        foreach (dCard_Other item2 in otherCards)
        {
            allCards.Add(item2);
        }
        ToDic<dCard, int>(Cards_Dic, allCards, (dCard a) => a.ID, "ID{0}卡牌配置重复!");
        List<UnitBuffMod> buffMods = null;
        if (加载配置文件<List<UnitBuffMod>>(ref buffMods, "/Datas/Buffs.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        ToDic<UnitBuffMod, int>(Buffs_Dic, buffMods, (UnitBuffMod a) => a.ID, "ID{0}Buff配置重复!");
        // Must follow ToDic, because ToDic clears Buffs_Dic. A system buff overwrites any
        // configured buff with the same ID, and no duplicate is logged.
        添加系统BUFF();
        List<EventMod> eventMods = null;
        if (加载配置文件<List<EventMod>>(ref eventMods, "/Datas/Events.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        ToDic<EventMod, string>(Events_Dic, eventMods, (EventMod a) => a.名称, "\"{0}\"Event配置重复!");
        if (加载配置文件<远征星海>(ref 普通远征星海信息, "/Datas/StarOcean1.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        普通远征星海信息.初始化关卡字典();
        if (加载配置文件<远征星海>(ref 噩梦远征星海信息, "/Datas/StarOcean2.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        噩梦远征星海信息.初始化关卡字典();
        if (加载配置文件<远征星海>(ref 地狱远征星海信息, "/Datas/StarOcean3.pb") == 结果.失败)
        {
            return 结果.失败;
        }
        地狱远征星海信息.初始化关卡字典();
        return 结果.成功;
    }

    private static void 添加系统BUFF()
    {
        foreach (UnitBuffMod item in UnitBuffMod.系统BUFFS)
        {
            Buffs_Dic[item.ID] = item;
        }
    }

    /// <summary>
    /// Clears d, then adds each item under getkey(item). A repeated key keeps the first item and
    /// logs 重复报错 formatted with the key. For example, two entries with ID 5 produce one log and the
    /// earlier entry stays.
    /// </summary>
    static void ToDic<T, T1>(Dictionary<T1, T> d, List<T> list, Func<T, T1> getkey, string 重复报错)
    {
        d.Clear();
        foreach (T item in list)
        {
            T1 val = getkey(item);
            if (d.ContainsKey(val))
            {
                Debug.LogErrorFormat(重复报错, new object[] { val });
            }
            else
            {
                d.Add(val, item);
            }
        }
    }

    static 结果 加载配置文件<T>(ref T tc, string dataname)
    {
        // Resolves the persistent copy to persistentDataPath + "/StreamingAssets" + dataname, e.g.
        // ".../StreamingAssets/Datas/Tasks.pb".
        string text = Application.persistentDataPath + "/StreamingAssets" + dataname;
        // In the editor the persistent copy is ignored. On a device it is used when present,
        // otherwise the bundled streaming-assets copy is used. If neither exists, the method
        // returns 失败 without logging.
        if (Application.isEditor || !System.IO.File.Exists(text))
        {
            text = Application.streamingAssetsPath + dataname;
            if (!System.IO.File.Exists(text))
            {
                return 结果.失败;
            }
        }
        try
        {
            // Both branches open the file read-only and deserialise it the same way. Only the
            // stream-opening call differs on iPhone.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                using (FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read))
                {
                    tc = Serializer.Deserialize<T>(fileStream);
                }
            }
            else
            {
                using (FileStream fileStream2 = System.IO.File.OpenRead(text))
                {
                    tc = Serializer.Deserialize<T>(fileStream2);
                }
            }
            return 结果.成功;
        }
        catch (Exception exception)
        {
            // When Deserialize throws, tc is never assigned and keeps its previous value. The path
            // and the exception are logged.
            Debug.LogError(text + "配置文件读取错误");
            Debug.LogError(exception);
            return 结果.失败;
        }
    }

    /// <summary>
    /// The load result is ignored, so a missing or unreadable language file returns null.
    /// </summary>
    internal static Language 读取多国语配置()
    {
        Language tc = null;
        加载配置文件<Language>(ref tc, "/language.proto");
        return tc;
    }
}
