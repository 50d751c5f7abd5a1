/*
 * Defines the protobuf contracts for a saved replay, which holds player info, a battlefield
 * snapshot per turn and an operation log, along with the runtime unit and trigger types those
 * snapshots come from. 战场单位 carries live state and flattens itself through get() into the
 * serializable 战场单位原数据. 触发效应容器 resolves effect names through DBtools.GetEventMod, so that delegate
 * must be assigned before any registration.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

[ProtoContract]
public class 玩家状态
{
	[ProtoMember(1)]
	public String p0name;
	[ProtoMember(2)]
	public String p1name;
	[ProtoMember(3)]
	public int p0国家;
	[ProtoMember(4)]
	public int p1国家;
	[ProtoMember(5)]
	public int p0随机抽牌;
	[ProtoMember(6)]
	public int p1随机抽牌;
	[ProtoMember(7)]
	public int p0段位;
	[ProtoMember(8)]
	public int p1段位;
	[ProtoMember(9)]
	public 种族枚举 p0种族1;
	[ProtoMember(10)]
	public 种族枚举 p0种族2;
	[ProtoMember(11)]
	public 种族枚举 p1种族1;
	[ProtoMember(12)]
	public 种族枚举 p1种族2;
	[ProtoMember(13)]
	public bool 流星拳赛;
	[ProtoMember(14)]
	public int p0初始手牌;
	[ProtoMember(15)]
	public int p1初始手牌;
	[ProtoMember(16)]
	public bool p0是否AI;
	[ProtoMember(17)]
	public bool p1是否AI;
	[ProtoMember(18)]
	public int p0头像;
	[ProtoMember(19)]
	public int p1头像;
}
/// <summary>
/// ProtoMember numbers are the wire identity of each field, so renumbering any member here or in
/// the nested contracts makes existing saved replays read wrong.
/// </summary>
[ProtoContract]
public class 战斗录像存档
{
    [ProtoMember(1)]
    public int 双方分数和;
    [ProtoMember(2)]
    public DateTime 录像时间;
    [ProtoMember(3)]
    public 玩家状态 玩家信息;
    [ProtoMember(4)]
    public List<战场状态> 每回合初始状态;
    [ProtoMember(5)]
    public List<操作记录> 操作记录表;
    [ProtoMember(6)]
    public long ID;
}
/// <summary>
/// One message can carry both a replay to add and the ID of a replay to delete.
/// </summary>
[ProtoContract]
public class 录像更新消息
{
    [ProtoMember(1)]
    public 战斗录像存档 新添加录像;
    [ProtoMember(2)]
    public long 待删除录像ID;
}
[ProtoContract]
public class 操作记录
{
    [ProtoMember(1)]
    public int 操作玩家;
    [ProtoMember(2)]
    public int 操作回合;
    [ProtoMember(3)]
    public float 操作时间;
    [ProtoMember(4)]
    public 卡牌使用方案 方案;
    [ProtoMember(5)]
    public 玩家操作记录类型 类型;
}
[ProtoContract]
public class 断线重连信息
{
	[ProtoMember(1)]
	public 手牌 本轮烧卡;
	[ProtoMember(2)]
	public List<卡牌使用方案> 本轮部署;
	[ProtoMember(7)]
	public int p0Mana;
	[ProtoMember(8)]
	public int p1Mana;
}
/// <summary>
/// Field numbers are not in declaration order and skip 11 and 12; only the numbers matter to
/// serialization, so new fields need unused ones.
/// </summary>
[ProtoContract]
public class 战场状态
{

	[ProtoMember(1)]
	public List<战场单位原数据> 战场中单位;
	[ProtoMember(2)]
	public List<手牌> p0Hand;
	[ProtoMember(3)]
	public List<手牌> p1Hand;
	[ProtoMember(4)]
	public List<int> p0Lib;
	[ProtoMember(5)]
	public List<int> p1Lib;
	[ProtoMember(8)]
	public int[] p0Deck;
	[ProtoMember(9)]
	public int[] p1Deck;
	[ProtoMember(6)]
	public int Seed;
	[ProtoMember(7)]
	public 断线重连信息 重连信息;
	[ProtoMember(10)]
	public List<格子状态枚举> 格子状态;
	[ProtoMember(13)]
	public int p0mana;
	[ProtoMember(14)]
	public int p1mana;
	[ProtoMember(15)]
	public 游戏阶段 阶段;
	[ProtoMember(16)]
	public int 回合数;
	[ProtoMember(17)]
	public int 卡牌流水号;
	[ProtoMember(18)]
	public int p0Life;
	[ProtoMember(19)]
	public int p1Life;
	[ProtoMember(20)]
	public bool 是否存在换牌阶段;
}
[ProtoContract]
public class 换牌标记
{
	[ProtoMember(1)]
	public int seed;
	[ProtoMember(2)]
	public List<int> guids;
	[ProtoMember(3)]
	public int 玩家index;

	/// <summary>
	/// protobuf-net uses this parameterless constructor when deserializing.
	/// </summary>
	public 换牌标记()
	{
	}
	public 换牌标记(int 种子, List<int> GUIDS,int index)
	{
		this.seed = 种子;
		this.guids = GUIDS;
		玩家index = index;
	}
}

[ProtoContract]
public class 手牌
{
	[ProtoMember(1)]
	public int ID;
	[ProtoMember(2)]
	public int GUID;
	[ProtoMember(3)]
	public bool 暴露;
	[ProtoMember(4)]
	public int 费用修正;
	[ProtoMember(5)]
	public int 永久费用修正;

	/// <summary>
	/// Carries no ProtoMember, so after deserialization it is null and must be set again before
	/// 实际费用 is read.
	/// </summary>
	public dCard 模板;
	public 手牌()
	{
	}
	public 手牌(int guid, dCard mod, bool see = false)
	{
		this.模板 = mod;
		this.ID = mod.ID;
		this.GUID = guid;
		this.暴露 = see;
	}
	public int 实际费用
	{
		get
		{
			// Both modifiers add to the template cost and the result is floored at zero, e.g. Cost
			// 3, 费用修正 -2, 永久费用修正 -2 gives Max(0, -1) = 0.
			return Math.Max(0, 模板.Cost + 费用修正+永久费用修正);
		}
	}
}
[Serializable]
[ProtoContract]
public class 战场单位原数据
{
    [ProtoMember(1)]
    public int 生命;
    [ProtoMember(3)]
    public int X;
    [ProtoMember(4)]
    public int Y;
    [ProtoMember(6)]
    public int ID;
    /// <summary>
    /// Maps a buff ID to how many copies of that buff the unit carries.
    /// </summary>
    [ProtoMember(7)]
    public Dictionary<int, int> Buff = new Dictionary<int, int>();
	[ProtoMember(8)]
	public List<String> TEs = new List<string>();
}

/// <summary>
/// The runtime fields added here have no ProtoMember; get() builds the base-type copy that goes
/// into snapshots.
/// </summary>
public class 战场单位 :战场单位原数据
{
    // 静态
    public dCard_Unit 单位模版;
    public UnitData 数据;

	public int 所属玩家INDEX
	{
		get
		{
			// Columns 0 to 2 belong to player 0 and any higher X to player 1, e.g. X = 4 gives 1.
			return X < 3 ? 0 : 1;
		}
	}

    public float 单位每回合价值
    {
        get
        {
            // Attack counts only when 守军 is at most 0 and the template value only when 沉默 is at
            // most 0, e.g. 攻击 3, 守军 0, 沉默 1, 生命 5 gives 3 + 0 + 1.0 = 4.
            return (数据.守军 <= 0 ? Math.Max(0, 数据.攻击) : 0) + (数据.沉默 <= 0 ? 单位模版.单位每回合价值 : 0) + 0.2f * 数据.生命;
        }
    }
    public 战场单位原数据 get()
    {
        // Life is taken from the current 数据, not the inherited 生命 field; TEs is copied only when
        // triggers exist, otherwise the field initializer's empty list stays.
        战场单位原数据 a = new 战场单位原数据() { ID = ID, X = X, Y = Y, 生命=数据.生命 };
        if (已触发效应.Count > 0)
        {
			a.TEs = new List<string>();
            for (int i = 0; i < 已触发效应.Count; i++)
            {
				a.TEs.Add( 已触发效应[i]);
            }
        }

        // Duplicate buffs collapse into a count, e.g. two buffs with ID 7 become {7: 2}.
        foreach (UnitBuffMod buf in Buff列表)
        {
            if (!a.Buff.ContainsKey(buf.ID))
            {
                a.Buff.Add(buf.ID, 0);
            }
            a.Buff[buf.ID] ++;
        }
        return a;
    }

    public 战场单位(dCard 单位模版ID, int x, int y)
    {
		// The argument must be a dCard_Unit; otherwise the as-cast yields null and the next use of
		// 单位模版.数据 throws.
		this.单位模版 = 单位模版ID as dCard_Unit;
		this.新进单位 = true;
		this.ID = 单位模版ID.ID;
		this.X = x;
		this.Y = y;
		数据 = new UnitData();
		数据.add(单位模版.数据, false);
	}
	internal void 添加BUF(UnitBuffMod bf)
	{
		数据.add(bf.数据, false);
		Buff列表.Add(bf);
		// Each listed keyword counter drops by 999, far below zero, so any "> 0" test fails even
		// if other buffs add to it; e.g. 守军 1 becomes -998. Two silences give -1997, and removing
		// one leaves -998, so the unit stays silenced.
		if (bf.数据.沉默 > 0)
		{
			数据.免疫新进单位伤害 -= 999;
			数据.对国王额外伤害 -= 999;
			数据.辟邪 -=999;
			数据.践踏 -= 999;
			数据.护甲 -= 999;
			数据.普攻护甲 -= 999;
			数据.先攻 -= 999;
			数据.守军 -= 999;
			数据.穿透 -= 999;
			数据.额外攻击次数 -= 999;
			数据.传承 -= 999;
			数据.帷幕 -= 999;
			数据.亡语 -= 999;
			数据.回命 -= 999;
			数据.触发式异能 -= 999;
			数据.协战 -= 999;
			数据.双重施法 -= 999;
			数据.虚体 -= 999;
			数据.部署前洞察 -= 999;
			数据.死触 -= 999;
			数据.部署前暴露 -= 999;
			数据.双倍获得生命 -= 999;
			数据.法术使用后回手 -= 999;
			数据.受伤时反击 -= 999;
			数据.己方无法获得生命 -= 999;
			数据.敌方无法获得生命 -= 999;
		}
	}
	internal void 删除BUF(UnitBuffMod buf)
	{
		// buf should be one earlier passed to 添加BUF, because its data is reversed with the true
		// flag whether or not Remove found it; Remove drops only the first equal entry.
		Buff列表.Remove(buf);
		数据.add(buf.数据,true);
		// This list must match the one in 添加BUF field for field, or removing a silence leaves
		// counters offset by 999.
		if (buf.数据.沉默 > 0)
		{
			数据.免疫新进单位伤害 += 999;
			数据.对国王额外伤害 += 999;
			数据.辟邪 += 999;
			数据.践踏 += 999;
			数据.护甲 += 999;
			数据.普攻护甲 += 999;
			数据.先攻 += 999;
			数据.守军 += 999;
			数据.穿透 += 999;
			数据.额外攻击次数 += 999;
			数据.传承 += 999;
			数据.帷幕 += 999;
			数据.亡语 += 999;
			数据.回命 += 999;
			数据.触发式异能 += 999;
			数据.协战 += 999;
			数据.双重施法 += 999;
			数据.虚体 += 999;
			数据.部署前洞察 += 999;
			数据.死触 += 999;
			数据.部署前暴露 += 999;
			数据.双倍获得生命 += 999;
			数据.法术使用后回手 += 999;
			数据.受伤时反击 += 999;
			数据.己方无法获得生命 += 999;
			数据.敌方无法获得生命 += 999;
		}
	}

    // 动态
    public bool 新进单位 =true;
    public List<战场单位> 本轮伤害过自己的单位 = new List<战场单位>();
    public List<UnitBuffMod> Buff列表 = new List<UnitBuffMod>();
	public List<string> 已触发效应 = new List<string>();
	public int 本轮对生物造成伤害;
	public int 本轮造成伤害;
	public int 本轮对敌玩家造成伤害;
	public int 本轮受到新单位伤害;
	public int 本轮受到伤害;
	public int 本轮消灭单位数;
	public bool 消灭印记;
	internal bool 已触发攻击前异能;
	internal int 本轮攻击次数;
	internal int 协战数;
	internal bool 已离场 =true;
}

public class 触发效应关系
{
    public 战场单位 所属;
    public EventMod mod;
    public 触发效应关系(EventMod mo, 战场单位 ut)
    {
        所属 = ut;
        mod = mo;
    }
}

public class 触发效应容器
{
    /// <summary>
    /// Every enum value gets a list in the constructor, so indexing Dic with a defined value never
    /// throws.
    /// </summary>
    public Dictionary<单位异能触发时机, List<触发效应关系>> Dic = new Dictionary<单位异能触发时机, List<触发效应关系>>();
	public 触发效应容器()
    {
        foreach (单位异能触发时机 v in Enum.GetValues(typeof(单位异能触发时机)))
        {
            Dic.Add(v, new List<触发效应关系>());
        }
    }

    internal void 注册(string 效应名, bool In, 战场单位 相关单位)
    {
        // When the lookup returns null, nothing is registered or removed.
        EventMod em = DBtools.GetEventMod(效应名);
        if (em == null)
        {
            return;
        }
        if (In)
        {
            // Registering the same effect twice for a unit adds two entries, and each removal call
            // takes out only one.
            Dic[em.触发时机].Add(new 触发效应关系(em, 相关单位));
        }
        else
        {
            // Both comparisons are by reference, so removal works only when GetEventMod returns
            // the same EventMod instance that was registered.
            触发效应关系 omod = Dic[em.触发时机].Find(x => x.所属 == 相关单位 && x.mod == em);
            if (omod != null)
            {
                Dic[em.触发时机].Remove(omod);
            }
        }
    }
}

[Serializable]
[ProtoContract]
public class EventMod
{
	[ProtoMember(1)]
	public string 名称 { get; set; }
	[ProtoMember(2)]
	public string 说明文本 { get; set; }
	[ProtoMember(9)]
	public int 说明参数 { get; set; }
	[ProtoMember(3)]
	public bool 一次性 { get; set; }

	[ProtoMember(4)]
	public 单位异能触发时机 触发时机 { get; set; }
	[ProtoMember(5)]
	public int 结算顺序 { get; set; }
	[ProtoMember(6)]
	public 效应条件 条件 { get; set; }
	/// <summary>
	/// ExpandableObjectConverter lets a property grid unfold the nested 效应数据 in place for editing.
	/// </summary>
	[ProtoMember(7)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public 效应数据 符合条件效应 { get; set; }

	[ProtoMember(8)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public 效应数据 不符条件效应 { get; set; }
}
[Serializable]
[ProtoContract]
public class 效应数据
{
	/// <summary>
	/// The Category attributes only group properties in a property editor and have no effect on
	/// serialization.
	/// </summary>
	[ProtoMember(1)]
	[Category("__基础")]
	public 效应类型 效果 { get; set; }
	[ProtoMember(2)]
	[Category("__基础")]
	public 效应范围 范围 { get; set; }
	[ProtoMember(3)]
	[Category("__基础")]
	public 影响阵营 阵营 { get; set; }
	[ProtoMember(4)]
	[Category("__基础")]
	public 范围使用方式 方式 { get; set; }
	[ProtoMember(5)]
	[Category("__基础")]
	public 效果数据 数据类型 { get; set; }
	[ProtoMember(6)]
	[Category("__基础")]
	public int 参数 { get; set; }

	[ProtoMember(20)]
	[Category("_表现")]
	public 攻击动作枚举 攻击动作 { get; set; }
	[ProtoMember(16)]
	[Category("_表现")]
	public float 动作延迟 { get; set; }
	[ProtoMember(8)]
	[Category("_表现")]
	public string 触发特效ID { get; set; }
	[ProtoMember(9)]
	[Category("_表现")]
	public string 目标特效ID { get; set; }
	[ProtoMember(10)]
	[Category("_表现")]
	public float 效应时长 { get; set; }
	[ProtoMember(11)]
	[Category("_表现")]
	public float 结算点延迟 { get; set; }
	[ProtoMember(12)]
	[Category("_表现")]
	public float 结算点间隔延迟 { get; set; }
	[ProtoMember(13)]
	[Category("_表现")]
	public float 位置推进间隔延迟 { get; set; }
	[ProtoMember(15)]
	[Category("_表现")]
	public float 目标特效延迟 { get; set; }
	[ProtoMember(17)]
	[Category("_表现")]
	public 特效播放方式枚举 特效播放方式 { get; set; }
	[ProtoMember(18)]
	[Category("__基础")]
	public bool 无触发提示 { get; set; }
	[ProtoMember(19)]
	[Category("__基础")]
	public bool 无效果时也播放特效 { get; set; }

}


/// <summary>
/// Integer X/Y pair; the parameterless constructor is the one protobuf-net uses when deserializing.
/// </summary>
[ProtoContract]
public class Vect
{
	[ProtoMember(1)]
	public int X;
	[ProtoMember(2)]
	public int Y;
	public Vect(int x, int y)
	{
		this.X = x;
		this.Y = y;
	}
	public Vect()
	{
	}
}
