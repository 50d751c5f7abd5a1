/*
 * Protobuf data contracts for campaign content, player campaign progress, and the messages
 * exchanged for matchmaking, level challenges, pre-battle readiness and rewards. 战役 holds 战役地图
 * objects, which hold 关卡 entries, and it derives counts and a by-number lookup from that tree,
 * caching some of the results. The player records count wins with a cap of three per level.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;

/// <summary>
/// One preplaced unit: the unit ID to create and its X/Y deployment point.
/// </summary>
[Serializable, ProtoContract]
public class 战场初始单位
{
    /// <summary>
    /// 部署的X坐标点
    /// </summary>
    [ProtoMember(3)]
    public int X;
    /// <summary>
    /// 部署的Y坐标点
    /// </summary>
    [ProtoMember(4)]
    public int Y;
    /// <summary>
    /// 创建的对应单位的ID。
    /// </summary>
    [ProtoMember(6)]
    public int ID;
}

[Serializable, ProtoContract]
public class 关卡
{
    /// <summary>
    /// const members are not serialized; it is a fixed limit shared by all levels.
    /// </summary>
    public const int 开场卡牌最大数量 = 9;    

    [ProtoMember(1)]
    public int 编号;
    [ProtoMember(11)]
    public int 挑战需完成的战役编号 = 0;
    [ProtoMember(2)]
    public int 挑战需完成的关卡数 = 0;  //设置为0表示没有限制，
    [ProtoMember(3)]
    public string 名称;
    [ProtoMember(4)]
    public string 图标名称;
    [ProtoMember(5)]
    public int 完成所需通关次数;
    [ProtoMember(7)]
    public List<int> 关卡显示敌方卡牌编号;
    [ProtoMember(21)]
    public int 关卡图标显示卡牌编号;
    [ProtoMember(8)]
    public List<int> 出场敌方卡牌编号;

    [ProtoMember(9)]
    public List<战场初始单位> 开场敌方单位;    
    [ProtoMember(10)]
    public uint 挑战所需活力值 = 0;

    [ProtoMember(101)]
    public int 首胜奖励金钱数;
    [ProtoMember(102)]
    public int 两胜奖励金钱数;
    [ProtoMember(103)]
    public int 三胜奖励金钱数;
    [ProtoMember(104)]
    public List<int> 首胜奖励卡牌编号;


    [ProtoMember(12)]
    public float 坐标X;  //地图位置
    [ProtoMember(13)]
    public float 坐标Y;

    [ProtoMember(14)]
    public bool 是否随机抓牌;
    [ProtoMember(105)]
    public List<int> 两胜奖励卡牌编号;
    [ProtoMember(106)]
    public List<int> 三胜奖励卡牌编号;

    [ProtoMember(201)]
    public int 关卡类型 = 0; //关卡类型，0小，1中，2大
}

/// <summary>
/// 一个战役的地图，一般在该地图里连续作战
/// </summary>
[Serializable, ProtoContract]
public class 战役地图
{   
    [ProtoMember(1)]
    public int 编号;
    [ProtoMember(2)]
    public string 名称;

    [ProtoMember(3)]
    public string 背景图精灵名;

    [ProtoMember(4)]
    public List<关卡> 关卡列表 = new List<关卡>();

}

/// <summary>
/// 一个小战役地图
/// </summary>
[Serializable, ProtoContract]
public class 战役
{
    [ProtoMember(1)]
    public int 编号;
    [ProtoMember(2)]
    public string 名称;
    [ProtoMember(10)]
    public string 背景图文件名;
    [ProtoMember(3)]
    public string 描述;
    [ProtoMember(4)]
    public string 解锁条件说明;
    [ProtoMember(6)]
    public int 主要种族限制 = 0;
    [ProtoMember(7)]
    public int 主要种族最少卡牌数量 = 0;
    [ProtoMember(8)]
    public List<战役地图> 地图列表 = new List<战役地图>();

    [ProtoMember(12)]
    public string 小岛图标名称;
    [ProtoMember(13)]
    public string 大岛图标名称;
    [ProtoMember(14)]
    public bool 是否显示;


    /// <summary>
    /// Cache for 总关卡数; a value below 1 triggers a recount.
    /// </summary>
    int _总关卡数 = 0;
    public int 总关卡数
    {
        get
        {
            // Recounts while the cached total is below 1, so a campaign with no levels is
            // recounted on every read. Once positive, the value is not refreshed even if 地图列表
            // changes.
            if (_总关卡数 < 1)
            {
                _总关卡数 = 0;
                foreach (var 地图 in 地图列表)
                    _总关卡数 += 地图.关卡列表.Count;
            }
            return _总关卡数;
        }           
    }
    /// <summary>
    /// Sum of 完成所需通关次数 over all levels, recomputed on every read.
    /// </summary>
    public int 总挑战数
    {
        get
        {
            int result = 0;
            foreach (var 地图 in 地图列表)
                foreach (var 关卡 in 地图.关卡列表)
                    result += 关卡.完成所需通关次数;
            return result;
        }
    }
    /// <summary>
    /// Built lazily by the first 获取关卡 call; levels added later are not seen.
    /// </summary>
    Dictionary<int, 关卡> dictBattles;

    /// <summary>
    /// 按编号取得关卡，不存在时返回null
    /// </summary>
    /// <param name="关卡编号"></param>
    /// <returns></returns>
    public 关卡 获取关卡(int 关卡编号)
    {
        if (dictBattles == null)
        {
            dictBattles = new Dictionary<int, 关卡>();
            foreach (var 地图 in 地图列表)
            {
                foreach (var 关 in 地图.关卡列表)
                {
                    // On a duplicate level number, the first level keeps the key, a warning goes
                    // to the console, and the later level cannot be reached by number.
                    if (dictBattles.ContainsKey(关.编号))
                        Console.WriteLine(string.Format("警告！关卡编号出现重复！已有关卡： {0}-{1}，重复关卡：{2}-{3}",
                            dictBattles[关.编号].名称, dictBattles[关.编号].编号, 关.名称, 关.编号));
                    else
                        dictBattles.Add(关.编号, 关);
                }
            }
        }
        if (dictBattles.ContainsKey(关卡编号))
        {          
            return dictBattles[关卡编号];
        }
        return null;
    }
    /// <summary>
    /// Counts levels by 关卡类型 (0, 1 and 2 in the three properties); other values are counted in none
    /// of them.
    /// </summary>
    public int 小关卡数
    {
        get
        {
            int result = 0;
            foreach (var 地图 in 地图列表)
                foreach (var 关卡 in 地图.关卡列表)
                    if (关卡.关卡类型 == 0)
                        result++;
            return result;
        }           
    }

    public int 中关卡数
    {
        get
        {
            int result = 0;
            foreach (var 地图 in 地图列表)
                foreach (var 关卡 in 地图.关卡列表)
                    if (关卡.关卡类型 == 1)
                        result++;
            return result;
        }
    }
    public int 大关卡数
    {
        get
        {
            int result = 0;
            foreach (var 地图 in 地图列表)
                foreach (var 关卡 in 地图.关卡列表)
                    if (关卡.关卡类型 == 2)
                        result++;
            return result;
        }
    }
}

public class 固定套牌
{
    public string 套牌名;
    /// <summary>
    /// Default 12-entry configuration; the class has no protobuf attributes, so the serializer does
    /// not carry it.
    /// </summary>
    public int[] 玩家套牌配置 = new int[] { 2, 3, 4, 6, 7, 2, 3, 4, 6, 7, 5, 5 };
}

/// <summary>
/// 描述玩家的各种战役情况记录
/// </summary>
[ProtoContract]
public class 玩家战役记录
{
    /// <summary>
    /// 战役中每一小关的记录
    /// </summary>
    [ProtoMember(1)]
    public List<玩家关卡记录> 关卡记录列表 = new List<玩家关卡记录>();

    [ProtoMember(2)]
    public bool 已进入;
    [ProtoMember(3)]
    public int 战役编号;

    /// <summary>
    /// Returns the first record with that number, or null if there is none.
    /// </summary>
    public 玩家关卡记录 取得关卡记录(int 编号)
    {
        return 关卡记录列表.Find(x => x.编号 == 编号);
    }

    /// <summary>
    /// Appends without checking for an existing record with the same number.
    /// </summary>
    public void 增加关卡记录(玩家关卡记录 记录)
    {
        关卡记录列表.Add(记录);
    }

    /// <summary>
    /// Counts levels with at least 3 wins (胜利次数 &gt; 2).
    /// </summary>
    public int 已通关数
    {
        get
        {
            int 已通关数 = 0;
            foreach (var 关卡 in 关卡记录列表)
                if (关卡.胜利次数 > 2)
                    已通关数++;
            return 已通关数;
        }
    }

    /// <summary>
    /// Caps each small-island level at 3 wins; records with 5 and 1 wins give 3 + 1 = 4.
    /// </summary>
    public int 小岛获胜次数
    {
        get
        {
            int result = 0;
            foreach (var 关卡 in 关卡记录列表)
                if (关卡.是小岛)
                    result += Math.Min(3, 关卡.胜利次数);
            return result;
        }
    }
    /// <summary>
    /// Same 3-per-level cap as 小岛获胜次数, but over all levels.
    /// </summary>
    public int 获胜次数
    {
        get
        {
            int result = 0;
            foreach (var 关卡 in 关卡记录列表)
                result += Math.Min(3, 关卡.胜利次数);
            return result;
        }
    }
}
/// <summary>
/// 描述玩家的战役中每一个小战役的情况记录
/// </summary>
[ProtoContract]
public class 玩家关卡记录
{
    /// <summary>
    /// 关卡编号
    /// </summary>
    [ProtoMember(1)]
    public int 编号;
    /// <summary>
    /// 胜利次数，统计时最多计算3次
    /// </summary>
    [ProtoMember(2)]
    public int 胜利次数;

    /// <summary>
    /// 挑战的次数
    /// </summary>
    [ProtoMember(3)]
    public int 挑战次数;

    [ProtoMember(4)]
    public bool 是小岛;
}

/// <summary>
/// 客户端使用，供客户端请求匹配对手
/// </summary>
[ProtoContract]
public class 消息_匹配对手
{
    [ProtoMember(1)]
    public 匹配类型枚举 匹配类型;
    /// <summary>
    /// 对战时选择的方舟牌组
    /// </summary>
    [ProtoMember(2)]
    public int 套牌编号;

    /// <summary>
    /// The parameterless constructors in these message classes let protobuf create instances during
    /// deserialization.
    /// </summary>
    public 消息_匹配对手()
    {

    }
    public 消息_匹配对手(匹配类型枚举 type)
    {
        this.匹配类型 = type;
    }
}

/// <summary>
/// 发给客户端的玩家匹配结果消息
/// </summary>
[ProtoContract]
public class 消息_匹配对手结果
{
    /// <summary>
    /// 0代表匹配成功，1代表无对手
    /// </summary>
    [ProtoMember(1)]
    public int 匹配结果;

    /// <summary>
    /// 匹配成功时，返回对手方舟对战模拟服务器的IP。
    /// </summary>
    [ProtoMember(2)]
    public string 服务器IP;

    /// <summary>
    /// 匹配成功时，返回对手的唯一ID，用于直接在模拟服务器之间连接。
    /// </summary>
    [ProtoMember(3)]
    public ulong 对手ID;

    public 消息_匹配对手结果()
    {

    }

    /// <summary>
    /// With only a result code, the opponent ID defaults to 0 and the server IP to an empty string.
    /// </summary>
    public 消息_匹配对手结果(int result , ulong oppenentID = 0 , string serverIP = "")
    {
        this.匹配结果 = result;
        this.服务器IP = serverIP;
        this.对手ID = oppenentID;  
    }

}

/// <summary>
/// 客户端发给模拟服务器，请求开始一个战役关卡
/// </summary>
[ProtoContract]
public class 消息_请求挑战关卡
{
    [ProtoMember(1)]
    public int 战役编号;
    [ProtoMember(2)]
    public int 关卡编号;
    [ProtoMember(3)]
    public int 使用套牌编号;

    /// <summary>
    /// Identifies the campaign, the level, and the deck index to use for the challenge.
    /// </summary>
    public 消息_请求挑战关卡(int warID, int battleID,int deckIndex )
    {
        this.战役编号 = warID;
        this.关卡编号 = battleID;
        this.使用套牌编号 = deckIndex;
    }
    public 消息_请求挑战关卡()
    {

    }
}
/// <summary>
/// 模拟服务器回复挑战关卡请求，仅表示服务器收到本请求
/// </summary>
[ProtoContract]
public class 消息_请求挑战关卡结果
{
    [ProtoMember(2)]
    public int 战役编号;
    [ProtoMember(3)]
    public int 关卡编号;

    public 消息_请求挑战关卡结果(int warID, int battleID)
    {
        this.战役编号 = warID;
        this.关卡编号 = battleID;
    }

    public 消息_请求挑战关卡结果()
    {

    }
}

/// <summary>
/// 模拟服务器服务器用来接受战前准备就绪消息
/// </summary>
[ProtoContract]
public class 消息_战前准备就绪
{
    [ProtoMember(1)]
    public ulong 对手ID;

    public 消息_战前准备就绪()
    {

    }
    public 消息_战前准备就绪(ulong opponentID)
    {
        this.对手ID = opponentID;
    }
}

/// <summary>
/// 服务器发送本消息通知客户端开始， 客户端用来返回服务器的战前准备就绪请求
/// </summary>
[ProtoContract]
public class 消息_战前准备完毕
{
    /// <summary>
    /// 1代表战役关卡 2代表PK对战
    /// </summary>
    [ProtoMember(1)]
    public int 战斗类型;
    [ProtoMember(2)]
    public ulong 对手ID;

    public 消息_战前准备完毕()
    {

    }
    public 消息_战前准备完毕(int battleType , ulong opponentID)
    {
        this.战斗类型 = battleType;
        this.对手ID = opponentID;
    }
}

/// <summary>
/// Post-battle result sent with the money and card lists; both lists start empty rather than null.
/// </summary>
[ProtoContract]
public class 消息_胜利奖励
{
    [ProtoMember(1)]
    public int 战斗类型;    
    [ProtoMember(2)]
    public int 金钱奖励;
    [ProtoMember(3)]
    public List<int> 卡牌奖励 = new List<int>();
    [ProtoMember(4)]
    public List<int> 卡牌分解 = new List<int>();

    [ProtoMember(5)]
    public bool 是否获胜;
}

/// <summary>
/// Points-match result: win flag, money awarded and the change in points.
/// </summary>
[ProtoContract]
public class 消息_积分赛结果
{
    [ProtoMember(1)]
    public bool 是获胜;

    [ProtoMember(2)]
    public int 金钱奖励;
    [ProtoMember(3)]
    public int 积分变化;

}
