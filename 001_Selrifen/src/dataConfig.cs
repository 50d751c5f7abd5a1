/*
 * Defines the data records for a card battle game: built-in buff templates, the UnitData stat
 * block that buffs add to or take away from, trigger-effect string slots, the two card definition
 * types, one player's live battle state, AI deck tables, and shop and server list entries. Most
 * types are ProtoBuf contracts, so their ProtoMember tag numbers fix the stored layout, and the
 * property-grid attributes (CategoryAttribute, ExpandableObjectConverter) group members for
 * editing. The main arithmetic is UnitData.add, which applies or reverses a buff's stat delta
 * field by field. playBattleData holds mutable per-player state, and CardPackConfig compares a
 * save's purchase counts with a pack's limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using UnityEngine;
using DG.Tweening;

using RalsaRa;
using Ecs;
using ProtoBuf;
using UnityEngine.UI;
/// <summary>
/// 效果分类
/// </summary>
public enum BUFF类型枚举
{
    /// <summary>
    /// 为我方增益Buff
    /// </summary>
    有益,
    /// <summary>
    /// 对敌方施加的有害Buff
    /// </summary>
    有害,
}

/// <summary>
/// A buff template: an ID, a good/bad class, whether it ends with the turn, a UnitData delta that
/// gets passed to UnitData.add, and optional trigger bindings.
/// </summary>
[Serializable]
[ProtoContract]
public class UnitBuffMod
{
    /// <summary>
    /// Built-in buff table, kept in no ID order (200000100, 200000101, 200000099, then 200000001
    /// and up), so find entries by ID and not by position. 说明 is not unique: 200000001 and
    /// 200000007 both read "攻击+1" and differ only in 回合结束消失.
    /// </summary>
    public static List<UnitBuffMod> 系统BUFFS = new List<UnitBuffMod>{




        new UnitBuffMod
        {
            // The first two entries mirror each other: the same 攻击 change of size 1 with opposite
            // sign, one marked 有害 and one 有益.
            ID = 200000100,
            BUFF类型 = BUFF类型枚举.有害,
            回合结束消失 = false,
            数据 = new UnitData
            {
                攻击 = -1,
            },
            说明 = "冰封-1攻击",
        },
        new UnitBuffMod
        {
            ID = 200000101,
            BUFF类型 = BUFF类型枚举.有益,
            回合结束消失 = false,
            数据 = new UnitData
            {
                攻击 = 1,
            },
            说明 = "冰封+1攻击",
        },



        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有益,
            ID = 200000099,
            回合结束消失 = false,
            数据 = new UnitData {
                传承 = 1,
                攻击 = 1,
                生命 = 1,
            },
            说明 = "传承",
        },








        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有益,
            ID = 200000001,
            回合结束消失 = false,
            数据 = new UnitData {
                攻击 = 1,
            },
            说明 = "攻击+" + 1,
        },
        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有益,
            ID = 200000002,
            回合结束消失 = false,
            数据 = new UnitData {
                生命 = 1,
            },
            说明 = "生命+" + 1,
        },
        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有益,
            ID = 200000003,
            回合结束消失 = false,
            数据 = new UnitData {
                生命 = 1,
                攻击 = 1,
            },
            说明 = "+1+1",
        },
        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有害,
            ID = 200000004,
            回合结束消失 = false,
            数据 = new UnitData {
                攻击 = -1,
            },
            说明 = "攻击-1",
        },
        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有害,
            ID = 200000005,
            回合结束消失 = false,
            数据 = new UnitData {
                生命 = -1,
            },
            说明 = "生命-1",
        },
        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有害,
            ID = 200000006,
            回合结束消失 = false,
            数据 = new UnitData {
                生命 = -1,
                攻击 = -1,
            },
            说明 = "-1-1",
        },
        new UnitBuffMod
        {
           BUFF类型 = BUFF类型枚举.有益,
           ID = 200000007,
            回合结束消失 = true,
            数据 = new UnitData {
                攻击 = 1,
            },
            说明 = "攻击+1",
        },
        new UnitBuffMod
        {
            BUFF类型 = BUFF类型枚举.有害,
            ID = 200000008,
            回合结束消失 = true,
            数据 = new UnitData {
                攻击 = -1,
            },
            说明 = "攻击-1",
        },

        new UnitBuffMod
        {
           BUFF类型 = BUFF类型枚举.有益,
           ID = 200000012,
            回合结束消失 = false,
            数据 = new UnitData {
                普攻护甲 = 1,
            },
            说明 = "护甲+1",
        },




    };
    /// <summary>
    /// Parameterless constructor, used by the object initializers in 系统BUFFS.
    /// </summary>
    public UnitBuffMod()
    {

    }

    [ProtoMember(1)]
    public string 说明 {get;set;}

    [ProtoMember(2)]
    public int ID {get;set;}

    /// <summary>
    /// In the built-in table, only 200000007 and 200000008 set this to true.
    /// </summary>
    [ProtoMember(3)]
    public bool 回合结束消失 {get;set;}



    /// <summary>
    /// The tag is 6 even though it is declared before tags 4 and 5. Tags, not declaration order,
    /// decide the stored layout, so keep each number fixed once data has been written.
    /// </summary>
    [ProtoMember(6)]
    public BUFF类型枚举 BUFF类型 {get;set;}

    /// <summary>
    /// The delta this buff applies. Every built-in entry sets it, and passing a null delta to
    /// UnitData.add would throw on its first field read.
    /// </summary>
    [ProtoMember(4)]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public UnitData 数据 {get;set;}
    /// <summary>
    /// No built-in entry sets this, so it is null for all of 系统BUFFS.
    /// </summary>
    [ProtoMember(5)]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public 绑定触发效果 添加触发效应 {get;set;}




}
/// <summary>
/// 单位拥有属性
/// </summary>
[Serializable]
[ProtoContract]
public class UnitData
 {

    /// <summary>
    /// Parameterless constructor. With it, new UnitData() is an all-zero delta, which adds nothing.
    /// </summary>
    public UnitData()
    {

    }
    [ProtoMember(1)]
    public int 攻击 {get;set;}

    [ProtoMember(2)]
    public int 生命 {get;set;}

    /// <summary>
    /// This uses tag 21 even though it is declared third. New fields take the next free tag (32),
    /// and existing tags must not be reused.
    /// </summary>
    [ProtoMember(21)]
    public int 免疫新进单位伤害 {get;set;}

    [ProtoMember(3)]
	public int 对国王额外伤害{ get;set;}

    [ProtoMember(4)]
	public int 辟邪{ get;set;}

    [ProtoMember(5)]
	public int 践踏{ get;set;}

    [ProtoMember(6)]
	public int 普攻护甲{ get;set;}

    [ProtoMember(7)]
	public int 护甲{ get;set;}

    [ProtoMember(8)]
	public int 先攻{ get;set;}

    [ProtoMember(9)]
	public int 我方额外法力{ get;set;}

    [ProtoMember(10)]
	public int 敌方额外法力{ get;set;}

    [ProtoMember(11)]
	public int 守军{ get;set;}

    [ProtoMember(12)]
	public int 沉默{ get;set;}

    [ProtoMember(13)]
	public int 穿透{ get;set;}

    [ProtoMember(14)]
	public int 额外攻击次数{ get;set;}

    [ProtoMember(15)]
	public int 协战{ get;set;}

    [ProtoMember(16)]
	public int 传承{ get;set;}

    [ProtoMember(17)]
	public int 帷幕{ get;set;}

    [ProtoMember(18)]
	public int 回命{ get;set;}
    [ProtoMember(19)]
	public int 亡语{ get;set;}
    [ProtoMember(20)]
    public int 触发式异能 { get; set; }


	/// <summary>
	/// 被法术牌指定为施法目标时, 你可以额外再选择一次
	/// </summary>
	[ProtoMember(22)]
	public int 双重施法{ get;set;}

	/// <summary>
	/// 不接受 EffectBuff的Buff添加
	/// </summary>
	[ProtoMember(23)]
	public int 虚体{ get;set;}

	/// <summary>
	/// 该单位的位置无法被部署阶段的施法范围改变牌选中. 
	/// </summary>
	[ProtoMember(24)]
	public int 部署前洞察{ get;set;}
	/// <summary>
	/// 毒触
	/// </summary>
	[ProtoMember(25)]
	public int 死触{ get;set;}

	[ProtoMember(26)]
	public int 部署前暴露{ get;set;}
	[ProtoMember(27)]
	public int 双倍获得生命{ get;set;}//吃草药


	[ProtoMember(28)]
	public int 法术使用后回手{ get;set;}//回响术
	[ProtoMember(29)]
	public int 受伤时反击{ get;set;}//累积的单次反击伤害之和.
	[ProtoMember(30)]
	public int 己方无法获得生命{ get;set;}
	[ProtoMember(31)]
	public int 敌方无法获得生命{ get;set;}



	/// <summary>
	/// 相加
	/// </summary>
	public void add(UnitData d, bool na = false)
	{
		// na selects removal: each field then subtracts the other block's value instead of adding
		// it. For example, 攻击 3 with d.攻击 2 gives 5 when adding and 1 when removing.
		攻击 += na ? -d.攻击 : d.攻击 ;

        // 生命 is the one field with a special case on removal. It is only reduced while above 0,
        // and the result is floored at 1, so taking a buff off never kills a unit. For example, 生命
        // 2 minus d.生命 3 gives Math.Max(1, -1) = 1.
        if (na)
        {
            // A unit already at 0 or below keeps its 生命 untouched when a buff is removed.
            if (生命 > 0)
            {
                生命 = Math.Max(1, 生命 - d.生命);
            }
        }
        else
        {
            // Adding 生命 has no cap or floor, so a negative delta can take it to 0 or below.
            生命 += d.生命;
        }

        // Every remaining field is a plain signed counter with no clamp, so it can go negative.
        // Stacking works by counting: two buffs of +1 give 2, and removing one leaves 1, so a
        // flag-like field stays active until every copy is removed.
        免疫新进单位伤害 += na ? -d.免疫新进单位伤害 : d.免疫新进单位伤害 ;


            对国王额外伤害 += na ? -d.对国王额外伤害 : d.对国王额外伤害 ;

						辟邪 += na ? -d.辟邪 : d.辟邪 ;

						践踏 += na ? -d.践踏 : d.践踏 ;

						护甲 += na ? -d.护甲 : d.护甲 ;

						普攻护甲 += na ? -d.普攻护甲 : d.普攻护甲 ;

						先攻 += na ? -d.先攻 : d.先攻 ;

						我方额外法力 += na ? -d.我方额外法力 : d.我方额外法力 ;

						敌方额外法力 += na ? -d.敌方额外法力 : d.敌方额外法力 ;

						守军 += na ? -d.守军 : d.守军 ;

						沉默 += na ? -d.沉默 : d.沉默 ;

						穿透 += na ? -d.穿透 : d.穿透 ;

						额外攻击次数 += na ? -d.额外攻击次数 : d.额外攻击次数 ;

						协战 += na ? -d.协战 : d.协战 ;

						传承 += na ? -d.传承 : d.传承 ;

						帷幕 += na ? -d.帷幕 : d.帷幕 ;
						回命 += na ? -d.回命 : d.回命 ;
						亡语 += na ? -d.亡语 : d.亡语 ;

						双重施法 += na ? -d.双重施法 : d.双重施法 ;
						触发式异能 += na ? -d.触发式异能 : d.触发式异能;

						虚体 += na ? -d.虚体 : d.虚体 ;

						部署前洞察 += na ? -d.部署前洞察 : d.部署前洞察 ;
						死触 += na ? -d.死触 : d.死触 ;

						部署前暴露 += na ? -d.部署前暴露 : d.部署前暴露 ;
						双倍获得生命 += na ? -d.双倍获得生命 : d.双倍获得生命 ;//吃草药

						法术使用后回手 += na ? -d.法术使用后回手 : d.法术使用后回手 ;//回响术
						受伤时反击 += na ? -d.受伤时反击 : d.受伤时反击;//累积的单次反击伤害之和.

						己方无法获得生命 += na ? -d.己方无法获得生命 : d.己方无法获得生命 ;
						敌方无法获得生命 += na ? -d.敌方无法获得生命 : d.敌方无法获得生命 ;


	}


}

/// <summary>
/// Eleven string slots, one per target scope named on each property. Each slot stays null unless
/// set.
/// </summary>
[Serializable]
[ProtoContract]
public class 绑定触发效果 
{
    [ProtoMember(1)]
    public string 效应_自身l { get; set; }

    [ProtoMember(2)]
    public string 效应_自身2 { get; set; }

    [ProtoMember(3)]
    public string 效应_其他友军 { get; set; }

    [ProtoMember(4)]
    public string 效应_上下两格 { get; set; }

    [ProtoMember(5)]
    public string 效应_横排友军 { get; set; }

    [ProtoMember(6)]
    public string 效应_竖排友军 { get; set; }

    [ProtoMember(7)]
    public string 效应_十字友军 { get; set; }

    [ProtoMember(8)]
    public string 效应_四周8格友军 { get; set; }

    [ProtoMember(9)]
    public string 效应_敌军 { get; set; }

    [ProtoMember(10)]
    public string 效应_对面横排敌军 { get; set; }
    [ProtoMember(11)]
    public string 效应_全场 { get; set; }
}

/// <summary>
/// Card definition for non-unit cards, built on dCard. Tags 1–10 hold the basics, 101–106 the
/// targeting and effect strings, 131–135 the art offsets, and 205–217 the AI scoring weights.
/// </summary>
[Serializable]
[ProtoContract]
public class dCard_Other : dCard
{
	[ProtoMember(1)]
    [CategoryAttribute("__基础")]
	public int ID { get; set; }

    [ProtoMember(2)]
    [CategoryAttribute("__基础")]
	public string Name { get; set; }

    [ProtoMember(3)]
    [CategoryAttribute("__基础")]
	public int Cost { get; set; }

    [ProtoMember(4)]
    [CategoryAttribute("__基础")]
    public 费用修正类型 费用修正 { get; set; }

    [ProtoMember(7)]
    [CategoryAttribute("__基础")]
    public 卡牌稀有度 稀有度 { get; set; }

    [ProtoMember(8)]
    [CategoryAttribute("__基础")]
    public 卡牌类型 类型 {get;set;}
    /// <summary>
    /// This private field, not the 版本号 property, carries tag 20, so the version is stored through
    /// the field. It starts as "Alpha" before any value is loaded.
    /// </summary>
    [ProtoMember(20)]
    string version = "Alpha";

    [ProtoMember(9)]
    [CategoryAttribute("__基础")]
    public 种族枚举 种族 { get; set; }

    [ProtoMember(10)]
    [CategoryAttribute("__基础")]
    public string 描述 { get; set; }





    [ProtoMember(101)]
    [CategoryAttribute("_扩展")]
    public 区域类型 区域类型 { get; set; }

    [ProtoMember(102)]
    [CategoryAttribute("_扩展")]
    public 格子要求 格子要求 { get; set; }

    [ProtoMember(103)]
    [CategoryAttribute("_扩展")]
    public 影响范围 影响范围 { get; set; }

    [ProtoMember(104)]
    [CategoryAttribute("_扩展")]
    public bool 回合结束结算 { get; set; }

    [ProtoMember(105)]
    [CategoryAttribute("_扩展")]
    public string 效应1 { get; set; }

    [ProtoMember(106)]
    [CategoryAttribute("_扩展")]
    public string 效应2 { get; set; }


	/// <summary>
	/// Computed from ID and not serialized. For example, ID 1001 gives the sprite name "1001".
	/// </summary>
	public string 图片精灵{ get{ return ID.ToString();}}

    [ProtoMember(131)]
    [CategoryAttribute("__资源")]
    public float 长条插画偏移X { get; set; }

    [ProtoMember(132)]
    [CategoryAttribute("__资源")]
    public float 长条插画偏移Y { get; set; }

    [ProtoMember(133)]
    [CategoryAttribute("__资源")]
    public float ICON偏移X { get; set; }

    [ProtoMember(134)]
    [CategoryAttribute("__资源")]
    public float ICON偏移Y { get; set; }

    [ProtoMember(135)]
    [CategoryAttribute("__资源")]
    public float ICON缩放比例 { get; set; }

    /// <summary>
    /// Has no category attribute. When unset it stays at the float default of 0.
    /// </summary>
    [ProtoMember(21)]
    public float 抽卡概率倍率 { get; set; }



    [ProtoMember(205)]
    [CategoryAttribute("AI")]
    public float __使用保底价值 { get; set; }
    [ProtoMember(206)]
    [CategoryAttribute("AI")]
    public float _基本价值 { get; set; }


    //////////////////////////针对九宫格
    [ProtoMember(207)]
    [CategoryAttribute("AI")]
    public float 本格敌军价值 { get; set; }
    [ProtoMember(208)]
    [CategoryAttribute("AI")]
    public float 本格友军价值 { get; set; }
    [ProtoMember(209)]
    [CategoryAttribute("AI")]
    public float 横排敌军价值 { get; set; }
    [ProtoMember(210)]
    [CategoryAttribute("AI")]
    public float 横排友军价值 { get; set; }

    /// <summary>
    /// Tags 213 and 214 are declared before 211 and 212. Only the numbers matter for storage.
    /// </summary>
    [ProtoMember(213)]
    [CategoryAttribute("AI")]
    public float 横排空格价值 { get; set; }
    [ProtoMember(214)]
    [CategoryAttribute("AI")]
    public float 竖列空格价值 { get; set; }

    [ProtoMember(211)]
    [CategoryAttribute("AI")]
    public float 全体敌军价值 { get; set; }
    [ProtoMember(212)]
    [CategoryAttribute("AI")]
    public float 全体友军价值 { get; set; }

    [ProtoMember(215)]
    [CategoryAttribute("AI")]
    public float 友军冰封数改变价值 { get; set; }

    [ProtoMember(216)]
    [CategoryAttribute("AI")]
    public float 敌军冰封数改变价值 { get; set; }

    [ProtoMember(217)]
    [CategoryAttribute("AI")]
    public float 冰封位置改变价值 { get; set; }
    /// <summary>
    /// Reads and writes the tagged version field, so a value set here is what gets saved.
    /// </summary>
    public string 版本号
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
        }
    }


}
/// <summary>
/// Card definition for unit cards, built on dCard. Attack and health live inside 数据, and the
/// top-level 攻击 and 生命 wrappers only forward to it.
/// </summary>
[ProtoContract]
public class dCard_Unit : dCard
{
	[ProtoMember(1)]
    [CategoryAttribute("__基础")]
	public int ID { get; set; }
    [ProtoMember(2)]
    [CategoryAttribute("__基础")]
    public string Name { get; set; }
    [ProtoMember(3)]
    [CategoryAttribute("__基础")]
    public int Cost { get; set; }

    [ProtoMember(4)]
    [CategoryAttribute("__基础")]
    public 费用修正类型 费用修正 { get; set; }
    [ProtoMember(20)]
    string version = "Alpha";


    /// <summary>
    /// A public field rather than a property, stored under tag 22.
    /// </summary>
    [ProtoMember(22)]
    public BattleState.单位离场表现枚举 死亡表现;

	/// <summary>
	/// Has no tag of its own; its value is saved through 数据 (tag 101). Both get and set create an
	/// empty 数据 if it is null, so reading never throws. For example, a card loaded without 数据
	/// returns 0 here and holds an empty UnitData afterwards.
	/// </summary>
	[CategoryAttribute("_数据")]
    public int 攻击
    {
        get
        {
            if (数据 == null)
            {
                数据 = new UnitData();
            }
            return 数据.攻击;
        }
        set
        {
            if (数据 == null)
            {
                数据 = new UnitData();
            }
            数据.攻击 = value;
        }
    }
    /// <summary>
    /// Same lazy creation of 数据 as 攻击, so editing either one alone is safe on a card that has no
    /// 数据.
    /// </summary>
    [CategoryAttribute("_数据")]
    public int 生命
    {
        get
        {
            if (数据 == null)
            {
                数据 = new UnitData();
            }
            return 数据.生命;
        }

        set
        {
            if (数据 == null)
            {
                数据 = new UnitData();
            }
            数据.生命 = value;
        }
    }
    [ProtoMember(7)]
    [CategoryAttribute("__基础")]
    public 卡牌稀有度 稀有度 { get; set; }

    [ProtoMember(8)]
    [CategoryAttribute("__基础")]
    public 卡牌类型 类型 { get; set; }
    [ProtoMember(9)]
    [CategoryAttribute("__基础")]
    public 种族枚举 种族 { get; set; }

    [ProtoMember(10)]
    [CategoryAttribute("__基础")]
    public string 描述 { get; set; }

	public string 图片精灵{get{ return ID.ToString();}}




    [ProtoMember(123)]
    [CategoryAttribute("__资源")]
	public float 战场卡牌中偏移X { get; set; }

    [ProtoMember(124)]
    [CategoryAttribute("__资源")]
	public float 战场卡牌中偏移Y { get; set; }
    [ProtoMember(131)]
    [CategoryAttribute("__资源")]
    public float 长条插画偏移X { get; set; }

    [ProtoMember(132)]
    [CategoryAttribute("__资源")]
    public float 长条插画偏移Y { get; set; }

    [ProtoMember(133)]
    [CategoryAttribute("__资源")]
	public float ICON偏移X { get; set; }

    [ProtoMember(134)]
    [CategoryAttribute("__资源")]
    public float ICON偏移Y { get; set; }

    [ProtoMember(135)]
    [CategoryAttribute("__资源")]
    public float ICON缩放比例 { get; set; }

    /// <summary>
    /// Can be null after loading if the record had no tag 101. Code that reads it directly, rather
    /// than through 攻击 or 生命, must handle null.
    /// </summary>
    [ProtoMember(101)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
    [CategoryAttribute("_数据")]
	public UnitData 数据 { get; set; }
    [ProtoMember(102)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
    [CategoryAttribute("_数据")]
	public 绑定触发效果 绑定触发效应 { get; set; }

    [ProtoMember(103)]
    [CategoryAttribute("_数据")]
	public int 自带BUFF { get; set; }





    [ProtoMember(105)]
    [CategoryAttribute("AI")]
    public float 单位使用保底价值 { get; set; }
    [ProtoMember(106)]
    [CategoryAttribute("AI")]
    public float 单位进场价值 { get; set; }
    [ProtoMember(107)]
    [CategoryAttribute("AI")]
    public float 单位每回合价值 { get; set; }
    [ProtoMember(108)]
    [CategoryAttribute("AI")]
    public float 进场_核算对面单位价值 { get; set; }
    [ProtoMember(109)]
    [CategoryAttribute("AI")]
    public float 进场_核算同列敌军价值 { get; set; }
    [ProtoMember(110)]
    [CategoryAttribute("AI")]
    public float 进场_核算同列友军价值 { get; set; }
    [ProtoMember(111)]
    [CategoryAttribute("AI")]
    public float 进场_同列敌军增加价值 { get; set; }
    [ProtoMember(112)]
    [CategoryAttribute("AI")]
    public float 进场_每其他友军增加价值 { get; set; }
    [ProtoMember(113)]
    [CategoryAttribute("AI")]
    public float 前排增加价值 { get; set; }
    [ProtoMember(114)]
    [CategoryAttribute("AI")]
    public float 后排增加价值 { get; set; }
    [ProtoMember(115)]
    [CategoryAttribute("AI")]
    public float 相邻友军增加价值 { get; set; }
    [ProtoMember(116)]
    [CategoryAttribute("AI")]
    public float 冰封位置改变价值 { get; set; }

    /// <summary>
    /// Accessor for the tag-20 version field, as in dCard_Other.
    /// </summary>
    public string 版本号
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
        }
    }
    [ProtoMember(21)]
    public float 抽卡概率倍率 { get; set; }
}
/// <summary>
/// Live state for one side of a battle. It has no serialization attributes, unlike most types in
/// this file, and the constructor sets only Index; everything else comes from field initializers.
/// </summary>
public class playBattleData
{
    public string 名称;
    public int 头像;
    public System.Int64 playerID;


    public bool 开始换牌, 换牌结束, 是AI, 模拟玩家;


    /// <summary>
    /// Starting health is 25. The 生命 property reads and writes it.
    /// </summary>
    private int hp = 25;

    public List<int> Deck = new List<int>();
    public List<int> 申请换牌 = new List<int>();
    /// <summary>
    /// Hand contents keyed by an int. 手牌数 is simply this dictionary's Count.
    /// </summary>
    public Dictionary<int, 手牌> CardInHand = new Dictionary<int, 手牌>();
    private int mana;
    public int Index;
    public bool 结束部署;
    public bool 已进入;

    public float 思考时间 = -1;


    /// <summary>
    /// These are fixed at 9, and nothing in this class enforces them: the 剩余法力 setter does not
    /// clamp mana, and CardInHand has no size check.
    /// </summary>
    public readonly int 最大法力 = 9;
    public readonly int 最大手牌数 = 9;

    public int 固定抓牌顺序 = -1; 
    public bool 随机抓牌 = false;
    public 种族枚举 套牌种族1;
    public 种族枚举 套牌种族2;
    public List<卡牌使用方案> 本轮部署方案 = new List<卡牌使用方案>();
    public int 段位;
    public int 国旗;
    public List<int> CardInLib = new List<int>();
    public 手牌 本轮烧卡;
    /// <summary>
    /// The field initializer sets this to 4. Init does not reset it.
    /// </summary>
    public int 初始手牌数 = 4;

    public playBattleData(int index)
    {
        Index = index;
    }

    public int 生命
    {
        get
        {
            return hp;
        }

        // An equal value returns early; any other value is stored as given, with no bounds, so
        // health can drop below 0 or rise above 25.
        set
        {
            if (value == hp)
            {
                return;
            }
            hp = value;
        }
    }
    public int 疲劳惩罚;
    public bool 重连中;
    public int 本轮法力;
    public int 手牌数
    {
        get
        {
            return CardInHand.Count;
        }
    }

    /// <summary>
    /// A plain pass-through to mana with no clamping to 最大法力 or to 0.
    /// </summary>
    public int 剩余法力
    {
        get
        {
            return mana;
        }
        set
        {
            mana = value;
        }
    }

    public int 发呆回合数;
    public int 生物数;
    public int 本轮使用生物牌数;
    public int 本轮施法数;
    public int 上轮受伤;
    public int 上轮死亡数;

    public float AI投降延迟;

    /// <summary>
    /// 非AI玩家, 认输/投降状态
    /// </summary>
    public bool 已投降;

    public bool 流星拳赛;
    /// <summary>
    /// Empties only the five collections. hp, mana, the turn counters and all the flags keep their
    /// values, so an instance reused for another match needs those reset separately.
    /// </summary>
    public void Init()
    {
        this.Deck.Clear();
        申请换牌.Clear();
        CardInHand.Clear();
        本轮部署方案.Clear();
        CardInLib.Clear();
    }
}
/// <summary>
/// AI数据文件
/// </summary>
[Serializable]
[ProtoContract]
public class AIdatas
{
    /// <summary>
    /// One deck array per tier. Tiers 1–3 use tags 1–3 and tiers 4–6 use tags 6–8, because tag 5
    /// belongs to AI随机区域比例. An array whose tag is absent stays null.
    /// </summary>
    [ProtoMember(1)]
    public AI套牌[] AI套牌库1段;

    [ProtoMember(2)]
    public AI套牌[] AI套牌库2段;

    [ProtoMember(3)]
    public AI套牌[] AI套牌库3段;

    [ProtoMember(4)]
    public int AI对手最高段位;

    [ProtoMember(5)]
    public AI随机区域比例[] AI随机区域比例;

    [ProtoMember(6)]
    public AI套牌[] AI套牌库4段;
    [ProtoMember(7)]
    public AI套牌[] AI套牌库5段;
    [ProtoMember(8)]
    public AI套牌[] AI套牌库6段;

    public AIdatas()
    {

    }

    public void 初始化默认数据()
    {
    }
}
/// <summary>
/// 套牌设置
/// </summary>
[Serializable]
[ProtoContract]
public class AI套牌
{
    /// <summary>
    /// 固定卡牌 and 随机卡牌 hold card IDs as int arrays, and either can be null if not stored.
    /// </summary>
    [ProtoMember(1)]
    public string 名称;
    [ProtoMember(2)]
    public int[] 固定卡牌;
    [ProtoMember(3)]
    public int[] 随机卡牌;

    [ProtoMember(4)]
    public bool 积分赛禁用;
    [ProtoMember(5)]
    public bool 娱乐赛禁用;
    [ProtoMember(6)]
    public bool 金库赛禁用;
}
[Serializable]
[ProtoContract]
public class AI随机区域比例
{
    [ProtoMember(1)]
    public RalsaRa.机房区域 区域;
    /// <summary>
    /// The field initializer sets this to 1000 when the object is constructed.
    /// </summary>
    [ProtoMember(2)]
    public int 权重 = 1000;
}
[Serializable]
[ProtoContract]
public class CardPackConfig
{
    [ProtoMember(1)]
    public Ecs.卡包类型 packType;
    [ProtoMember(3)]
    public string imageName;
    [ProtoMember(4)]
    public string packName;
    [ProtoMember(6)]
    public int coin;

    [ProtoMember(7)]
    public int canBuyCount;
    [ProtoMember(8)]
    public int[] cardConfig;

    [ProtoMember(9)]
    public bool isInfinity;
    [ProtoMember(10)]
    public int[] 可能出现种族;


    /// <summary>
    /// Returns true only for a finite pack whose bought count has reached canBuyCount. For example,
    /// with canBuyCount 3, buying 2 gives false and buying 3 gives true. A finite pack with
    /// canBuyCount 0 reads as sold out before any purchase.
    /// </summary>
    public bool 判断是否已售完(玩家存档数据 data)
    {
        int boughtCount;
        // TryGetValue sets boughtCount to 0 when this pack type has never been bought, so a
        // missing key counts as no purchases. A null data argument would throw here.
        data.已购卡包.TryGetValue(packType, out boughtCount);
        if (!isInfinity && boughtCount >= canBuyCount)
        {
            //此卡包已售罄
            return true;
        }
        return false;
    }
}
/// <summary>
/// toml表数据
/// </summary>
[Serializable]
[ProtoContract]
public class AreaServerlist
{
    /// <summary>
    /// A region name with its server entries. ServerList is null if the record did not include it.
    /// </summary>
    [ProtoMember(1)]
    public string 区域名;
    [ProtoMember(2)]
    public IPitem[] ServerList;

}
[Serializable]
[ProtoContract]
public class 渠道对应下载地址
{
    /// <summary>
    /// Links a channel name to its download address; both are plain strings with no validation.
    /// </summary>
    [ProtoMember(1)]
    public string 渠道名;

    [ProtoMember(2)]
    public string 下载地址;
}
