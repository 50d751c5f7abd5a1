/*
 * Defines the protobuf contracts for a player's stored state and its parts: mail entries, per-card
 * battle statistics, shop refresh state and registration details. It also defines a display copy
 * of selected save fields for a GM view. On the wire each member is identified by its ProtoMember
 * tag, not by its name or position, so tags must stay unique within a class and unchanged once
 * data exists. 玩家存档数据 holds the state and two helpers, one that pushes a task progress update into
 * matching entries and one that looks up a campaign record. 卡牌数据 sums counters from another
 * instance into itself.
 */
using System;
using System.Collections.Generic;
using RalsaRa;
using Ecs;
using LitJson;
using ProtoBuf;

/// <summary>
/// Tags fall into bands (1–41, 100–202, 301–323, 403–406, 500–505, 601–648, 701–810, 9999) and do
/// not follow field order. A new member needs a tag not used anywhere in this class, otherwise
/// older saves would decode into the wrong field.
/// </summary>
[ProtoContract]
public class 玩家存档数据 
{
    //玩家账号数据
    [ProtoMember(7)]
    public string 电子邮件地址;

    [ProtoMember(1)]
    public int 国家;

    [ProtoMember(2)]
    public int 金钱;

    [ProtoMember(3)]
    public int 活力;

    [ProtoMember(4)]
    public DateTime 上次恢复活力时间;

    /// <summary>
    /// 娱乐PVP
    /// </summary>
    [ProtoMember(8)]
    public int 娱乐PVP次数;

    [ProtoMember(9)]
    public int 娱乐PVP获胜次数;

    [ProtoMember(14)]
    public int 总通关次数;

    [ProtoMember(15)]
    public int 总获胜次数;

    [ProtoMember(17)]
    public int 总挑战次数;

    [ProtoMember(22)]
    public int 粉尘;

	/// <summary>
	/// Tag 23 is declared before tag 21; protobuf matches fields by tag, so the order in the source
	/// has no effect.
	/// </summary>
	[ProtoMember (23)]
	public int 获得史诗间隔;

	[ProtoMember (21)]
	public int 获得传说间隔;

    /// <summary>
    /// This array and the next one have no initializer. Both are null on a new instance until they
    /// are assigned or read from a save that wrote them.
    /// </summary>
    [ProtoMember(26)]
     public int[] 黑市商店卡组;

    [ProtoMember(27)]
    public Boolean[] 黑市商店购买记录;
        
    [ProtoMember(38)]
    public int 上次每日任务;

    /// <summary>
    /// 游戏过程数据 
    /// </summary>
    [ProtoMember(100)]
    public int 玩家在线总时间;

    [ProtoMember(200)]
    public int 玩家历程;

    [ProtoMember(202)]
    public bool 首次进入套牌;

    [ProtoMember(301)]
    public int 段位分数;

    [ProtoMember(302)]
    public int 段位参赛次数;

    [ProtoMember(304)]
    public int 段位获胜场次;

    [ProtoMember(305)]
    public int 娱乐连败次数;

    [ProtoMember(306)]
    public int 星海连败次数;

    [ProtoMember(307)]
    public int 积分连败次数;

    [ProtoMember(308)]
    public int 上次PVP日;

    [ProtoMember(309)]
    public int Last积分PVP次数;

    [ProtoMember(310)]
    public int Last娱乐PVP次数;

    [ProtoMember(311)]
    public int 金库争夺连胜次数;

    [ProtoMember(312)]
    public int 远征星海连胜次数;

    [ProtoMember(313)]
    public int 黄金周赛连胜次数;

    [ProtoMember(314)]
    public int 娱乐赛连胜次数;

    [ProtoMember(315)]
    public int 积分赛连胜次数;

    [ProtoMember(321)]
    public int 段位积分获取周期;

    [ProtoMember(322)]
    public int 上次段位;

    [ProtoMember(323)]
    public int 段位积分奖励领取周期;

    [ProtoMember(403)]
    public DateTime 角色创建时间;

    /// <summary>
    /// The explicit false matches the bool default; the three flags at tags 404–406 all start
    /// false.
    /// </summary>
    [ProtoMember(404)]
    public bool 新手账号 = false;

    [ProtoMember(405)]
    public bool 上次进入积分赛排行榜是否新手账号 = false;

    [ProtoMember(406)]
    public bool 上次进入周赛排行榜是否新手账号 = false;

	[ProtoMember(501)]
	public int 星海今日通关数;

    [ProtoMember(505)]
    public int 远征星海上次刷新日;

    [ProtoMember(503)]
    public int 远征星海胜场数;

    [ProtoMember(504)]
    public int 上次刷新商店周期;

    /// <summary>
    /// Initialized here so the list is never null on a new instance; protobuf-net adds decoded
    /// items to this existing list.
    /// </summary>
    [ProtoMember(500)]
    public List<int> 远征星海无法使用的种族 = new List<int>();

    [ProtoMember(601)]
    public bool 是否有订单;

    [ProtoMember(602)]
    public int 上次刷新黑市周期;

    /// <summary>
    /// Like the black-market arrays, these two have no initializer and start null.
    /// </summary>
    [ProtoMember(603)]
    public int[] 神秘商店卡组;
 
    [ProtoMember(604)]
    public bool[] 神秘商店购买记录;

    [ProtoMember(605)]
    public int 开包数量;

    [ProtoMember(606)]
    public StarOceanDifficultyLevelEnum 下次星海难度;

    /// <summary>
    /// Has no initializer, unlike most lists here, so code reading it must handle null when nothing
    /// has been assigned or decoded.
    /// </summary>
    [ProtoMember(607)]
    public List<int> 本次星海关卡表;

    [ProtoMember(608)]
    public StarOceanDifficultyLevelEnum 本次星海难度;

    [ProtoMember(609)]
    public int 本日金库失败数;

    [ProtoMember(610)]
    public int 本日金库获胜次数;

    [ProtoMember(611)]
    public int 上次刷新金库日;

    [ProtoMember(612)]
    public int 最高战力;

    [ProtoMember(613)]
    public List<int> 已查看公告 = new List<int>();

    [ProtoMember(614)]
    public int 活力气球最后刷新周期;

    [ProtoMember(615)]
    public int 活力气球数 ;

    /// <summary>
    /// Keyed by the payment-type enum, so each enum value has at most one count.
    /// </summary>
    [ProtoMember(617)]
    public Dictionary<付费类型枚举, int> 付费次数 = new Dictionary<付费类型枚举, int>() ;

    [ProtoMember(618)]
    public List<String> 已收货订单 = new List<string>();

    [ProtoMember(619)]
    public int 总金币收益;

    [ProtoMember(620)]
    public int 总粉尘收益;

    [ProtoMember(621)]
    public List<int> 周赛无法使用的种族 = new List<int>();

    [ProtoMember(622)]
    public int 周赛获胜次数;

    [ProtoMember(623)]
    public int 上次周赛周期;

    [ProtoMember(624)]
    public int 上周赛获胜次数;

    [ProtoMember(625)]
    public int 本次限制赛获胜次数;

    [ProtoMember(626)]
    public List<int> 限制赛套牌 = new List<int>();

    [ProtoMember(627)]
    public int 限制赛失败次数;

    [ProtoMember(628)]
    public int 限制赛可开包数;

    [ProtoMember(629)]
    public List<int> 限制赛新卡牌 = new List<int>();

    [ProtoMember(630)]
    public int 限制赛下包种族;

    [ProtoMember(631)]
    public bool 限制赛参赛中;

    [ProtoMember(632)]
    public int 已领封测补偿次数;

    [ProtoMember(633)]
    public int 周赛最佳名次;

    [ProtoMember(634)]
    public int 周赛季军次数;
    [ProtoMember(635)]
    public int 周赛亚军次数;
    [ProtoMember(636)]
    public int 周赛冠军次数;

    [ProtoMember(637)]
    public int 金库全胜次数;

    [ProtoMember(638)]
    public int 限制赛全胜次数;
    [ProtoMember(639)]
    public int 普通星海通关次数;
    [ProtoMember(640)]
    public int 噩梦星海通关次数;
    [ProtoMember(641)]
    public int 地狱星海通关次数;
    [ProtoMember(642)]
    public int 本次限制赛开出稀有卡;
    [ProtoMember(643)]
    public int  需补偿米拉次数;
    [ProtoMember(644)]
    public int 签到天数;
    [ProtoMember(645)]
    public Boolean 已签到 = false;
    [ProtoMember(646)]
    public int 签到轮数 =0;
    [ProtoMember(647)]
    public int 最高签到轮数 =0;
    /// <summary>
    /// new DateTime() is DateTime.MinValue, the same value the field would hold with no
    /// initializer.
    /// </summary>
    [ProtoMember(648)]
    public DateTime 签到时间 = new DateTime();

    /// <summary>
    /// 活跃度系统
    /// </summary>
    [ProtoMember(701)]
    public int 上次获得活跃度天数 = 0;

    [ProtoMember(702)]
    public DateTime 上次获得活跃度时间;

    [ProtoMember(703)]
    public int 天活跃度 = 0;

    [ProtoMember(704)]
    public int 周活跃度 = 0;

    [ProtoMember(705)]
    public Dictionary<int, int> 天活跃领奖 = new Dictionary<int, int>();

    [ProtoMember(706)]
    public Dictionary<int, int> 周活跃领奖 = new Dictionary<int, int>();

    [ProtoMember(710)]
    public int 头像 = 0;

    [ProtoMember(711)]
    public Dictionary<int, DateTime> 限时头像激活 = new Dictionary<int, DateTime>();

    [ProtoMember(712)]
    public List<int> 永久头像激活 = new List<int>();

    [ProtoMember(713)]
    public Dictionary<long, 邮件记录> 多人邮件列表 = new Dictionary<long, 邮件记录>();

    [ProtoMember(714)]
    public Dictionary<long, 邮件记录> 单人邮件列表 = new Dictionary<long, 邮件记录>();

    [ProtoMember(730)]
    public int 钻石 = 0;

    [ProtoMember(731)]
    public int 充值钻石 = 0;

    [ProtoMember(720)]
    public Dictionary<int, 卡牌数据> 卡牌数值统计 = new Dictionary<int, 卡牌数据>();

    [ProtoMember(740)]
    public int 等级 = 1;

    [ProtoMember(741)]
    public int 经验 = 0;

    [ProtoMember(742)]
    public Dictionary<int, DateTime> 等级礼包 = new Dictionary<int, DateTime>();

    [ProtoMember(743)]
    public Dictionary<int, int> 等级礼包次数 = new Dictionary<int, int>();

    [ProtoMember(750)]
    public Dictionary<string, int> 钻石付费次数 = new Dictionary <string, int>();

    [ProtoMember(751)]
    public int 付费金额 = 0;

    [ProtoMember(760)]
    public Dictionary<int, Buff> BUFFS = new Dictionary<int, Buff>();//卡牌中的独立存储BUFF

    //钻石与卡包
    [ProtoMember(770)]
    public Dictionary<int, int> 奖励礼包次数 = new Dictionary<int, int>();

    [ProtoMember(771)]
    public Dictionary<int, int> 奖励礼包领取次数记录 = new Dictionary<int, int>();

    [ProtoMember(772)]
    public Dictionary<int, DateTime> 奖励礼包领取时间记录 = new Dictionary<int, DateTime>();

    [ProtoMember(780)]
    public Dictionary<int, int> 碎片 = new Dictionary<int, int>();

    [ProtoMember(790)]
    public Dictionary<int, int> 卡包抽取次数 = new Dictionary<int, int>();

    [ProtoMember(791)]
    public int 卡包抽取积分 =0;

    [ProtoMember(792)]
    public Dictionary<int, int> 积分领取奖励 = new Dictionary<int, int>();

    [ProtoMember(793)]
    public Dictionary<int, int> 每天卡包付费抽取次数 = new Dictionary<int, int>();

    [ProtoMember(794)]
    public DateTime 上次卡包刷新时间;
    [ProtoMember(800)]
    public Dictionary<int, int[]> 商店商品 = new Dictionary<int, int[]>();
    [ProtoMember(801)]
    public Dictionary<int, bool[]> 商店商品购买记录 = new Dictionary<int, bool[]>();

    [ProtoMember(802)]
    public Dictionary<int, int> 库商品购买次数 = new Dictionary<int, int>();

    [ProtoMember(803)]
    public Dictionary<int, int> 商店刷新周期 = new Dictionary<int, int>();

    [ProtoMember(804)]
    public Dictionary<int, 商店刷新数据> 商店刷新信息 = new Dictionary<int, 商店刷新数据>();

    [ProtoMember(810)]
    public bool 因掉线而失败;

    /// <summary>
    /// A newly built instance starts at 3; when tag 9999 is present in decoded data, the stored
    /// number replaces it.
    /// </summary>
    [ProtoMember(9999)]
    public int 版本 = 3;

    [ProtoMember(5)]
    public List<套牌> 套牌列表 = new List<套牌>();

    [ProtoMember(6)]
    public List<int> 拥有卡牌 = new List<int>();

    [ProtoMember(10)]
    public List<int> 新手引导进度 = new List<int>();

    [ProtoMember(18)]
    public Dictionary<卡包类型, int> 已购卡包 = new Dictionary<卡包类型, int>();

    /// <summary>
    /// Keyed by task enum. 更新进度 only changes entries that already exist here or in 成就.
    /// </summary>
    [ProtoMember(39)]
    public Dictionary<任务枚举, TaskSave> 今日任务 = new Dictionary<任务枚举, TaskSave>();

    [ProtoMember(41)]
    public List<int> 今日任务种族 = new List<int>();

    [ProtoMember(40)]
    public Dictionary<任务枚举, TaskSave> 成就 = new Dictionary<任务枚举, TaskSave>();

    [ProtoMember(101)]
    public List<玩家战役记录> 战役记录列表 = new List<玩家战役记录>();

    [ProtoMember(201)]
    public List<int> 新卡列表 = new List<int>();

    /// <summary>
    /// Starts at 1, like 等级, rather than at the int default of 0.
    /// </summary>
    [ProtoMember(303)]
    public int 段位历史最佳 = 1;

    /// <summary>
    /// Writes msg.进度 into the matching daily task and, separately, into the matching achievement. A
    /// task found in both collections gets both updated, and a task found in neither changes
    /// nothing, because no entry is created. Example: if task A exists only in 成就 and the progress
    /// is 5, only 成就[A].进度 becomes 5.
    /// </summary>
    public void 更新进度(消息_任务进度更新 msg)
    {
        if (今日任务.ContainsKey(msg.任务))
        {
            今日任务[msg.任务].进度 = msg.进度;
        }
        if (成就.ContainsKey(msg.任务))
        {
            成就[msg.任务].进度 = msg.进度;
        }
    }

    /// <summary>
    /// List.Find returns the first record whose 战役编号 matches, or null when none does, so callers
    /// must check for null.
    /// </summary>
    public 玩家战役记录 获取战役记录(int 战役编号)
    {
        return 战役记录列表.Find(x => x.战役编号 == 战役编号);
    }
}

/// <summary>
/// One mail entry's id, send time and its viewed, claimed and deleted flags, stored in the save's
/// mail dictionaries.
/// </summary>
[ProtoContract]
public class 邮件记录
{
    [ProtoMember(1)]
    public long 邮件id;
    [ProtoMember(2)]
    public DateTime 发送时间;
    [ProtoMember(3)]
    public bool 已查看;
    [ProtoMember(4)]
    public bool 已领取;
    [ProtoMember(5)]
    public bool 已删除;

    /// <summary>
    /// The parameterless constructor lets protobuf-net create the object before it fills the tagged
    /// fields.
    /// </summary>
    public 邮件记录() { }

    /// <summary>
    /// Argument order is id, time, then the viewed, claimed and deleted flags. Swapping the three
    /// bools would silently mark the wrong state.
    /// </summary>
    public 邮件记录(long id, DateTime time, bool read, bool rec, bool del) {
        this.邮件id = id;
        this.发送时间 = time;
        this.已查看 = read;
        this.已领取 = rec;
        this.已删除 = del;
    }
}

/// <summary>
/// Every field that shares a name with 玩家存档数据 keeps that class's tag, for example 金钱 is 2 and
/// 段位历史最佳 is 303 in both. The only exception is 付费次数, and fields found only here use 999–1004.
/// </summary>
[ProtoContract]
public class GM显示玩家数据
{
    [ProtoMember(999)]
    public int 所在服务器 { get; set; }
    [ProtoMember(1003)]
    public string 名称 { get; set; }
    [ProtoMember(1004)]
    public string 账号 { get; set; }
    [ProtoMember(2)]
    public int 金钱 { get; set; }
    [ProtoMember(3)]
    public int 活力 { get; set; }
    /// <summary>
    /// This count and 拥有卡牌数 have no save counterpart, so they take tags above the save's bands.
    /// </summary>
    [ProtoMember(1001)]
    public int 套牌数 { get; set; }
    [ProtoMember(1000)]
    public int 拥有卡牌数 { get; set; }
    [ProtoMember(8)]
    public int 娱乐PVP次数 { get; set; }
    [ProtoMember(9)]
    public int 娱乐PVP获胜次数 { get; set; }
    [ProtoMember(14)]
    public int 总通关次数 { get; set; }
    [ProtoMember(15)]
    public int 总获胜次数 { get; set; }
    [ProtoMember(17)]
    public int 总挑战次数 { get; set; }
    [ProtoMember(22)]
    public int 粉尘 { get; set; }
    [ProtoMember(301)]
    public int 段位分数 { get; set; }
    [ProtoMember(302)]
    public int 段位参赛次数 { get; set; }
    [ProtoMember(303)]
    public int 段位历史最佳 { get; set; }
    [ProtoMember(304)]
    public int 段位获胜场次 { get; set; }
    [ProtoMember(403)]
    public DateTime 角色创建时间 { get; set; }
    [ProtoMember(501)]
    public int 星海今日通关数 { get; set; }
    [ProtoMember(503)]
    public int 远征星海胜场数 { get; set; }
    [ProtoMember(605)]
    public int 开包数量 { get; set; }
    [ProtoMember(608)]
    public StarOceanDifficultyLevelEnum 本次星海难度 { get; set; }
    [ProtoMember(609)]
    public int 本日金库失败数 { get; set; }
    [ProtoMember(610)]
    public int 本日金库获胜次数 { get; set; }
    [ProtoMember(612)]
    public int 最高战力 { get; set; }
    /// <summary>
    /// A string here under tag 1002, whereas the save stores 付费次数 as an enum-keyed dictionary under
    /// tag 617. The two cannot share a tag because their wire types differ.
    /// </summary>
    [ProtoMember(1002)]
    public String 付费次数 { get; set; }
    [ProtoMember(619)]
    public int 总金币收益 { get; set; }

    [ProtoMember(620)]
    public int 总粉尘收益 { get; set; }

    [ProtoMember(622)]
    public int 周赛获胜次数 { get; set; }

    [ProtoMember(624)]
    public int 上周赛获胜次数 { get; set; }

    [ProtoMember(625)]
    public int 本次限制赛获胜次数 { get; set; }

    [ProtoMember(627)]
    public int 限制赛失败次数 { get; set; }
    [ProtoMember(633)]
    public int 周赛最佳名次 { get; set; }

    [ProtoMember(634)]
    public int 周赛季军次数 { get; set; }
    [ProtoMember(635)]
    public int 周赛亚军次数 { get; set; }
    [ProtoMember(636)]
    public int 周赛冠军次数 { get; set; }

    [ProtoMember(637)]
    public int 金库全胜次数 { get; set; }

    [ProtoMember(638)]
    public int 限制赛全胜次数 { get; set; }
    [ProtoMember(639)]
    public int 普通星海通关次数 { get; set; }
    [ProtoMember(640)]
    public int 噩梦星海通关次数 { get; set; }
    [ProtoMember(641)]
    public int 地狱星海通关次数 { get; set; }

}

/// <summary>
/// 卡牌数据
/// </summary>
[ProtoContract]
public class 卡牌数据
{
    [ProtoMember(1)]
    public int ID;
    [ProtoMember(2)]
    public int 杀死单位数量;
    [ProtoMember(3)]
    public int 对玩家造成伤害;
    [ProtoMember(4)]
    public int 胜利次数;
    [ProtoMember(5)]
    public int 参战次数;

    public 卡牌数据() { }
    /// <summary>
    /// Starts 参战次数 at 1, so a freshly created record already counts one battle while the other
    /// counters are 0.
    /// </summary>
    public 卡牌数据(int cid)
    {
        ID = cid;
        杀死单位数量 = 0;
        对玩家造成伤害 = 0;
        胜利次数 = 0;
        参战次数 = 1;
    }

    /// <summary>
    /// Adds each of the four counters from data into this record; ID is left unchanged. Example:
    /// kills 2 plus 3 gives 5, and battles 1 plus 1 gives 2.
    /// </summary>
    public void 增加(卡牌数据 data)
    {
        杀死单位数量 += data.杀死单位数量;
        对玩家造成伤害 += data.对玩家造成伤害;
        胜利次数 += data.胜利次数;
        参战次数 += data.参战次数;
    }
}

/// <summary>
/// 商店刷新信息
/// </summary>
[ProtoContract]
public class 商店刷新数据
{
    [ProtoMember(1)]
    public int 刷新次数;
    [ProtoMember(2)]
    public DateTime 最后一次刷新时间;

    public 商店刷新数据() { }
    /// <summary>
    /// Sets the refresh count and the time of the last refresh in that order.
    /// </summary>
    public 商店刷新数据(int times, DateTime time) {
        this.刷新次数 = times;
        this.最后一次刷新时间 = time;
    }
}

/// <summary>
/// 玩家账号数据对象
/// </summary>
[ProtoContract]
public class 玩家注册详细信息
{
    [ProtoMember(1)]
    public string 账号名;
    [ProtoMember(2)]
    public string 注册平台;
    [ProtoMember(3)]
    public string 设备平台;
    [ProtoMember(4)]
    public string 设备id;
    [ProtoMember(5)]
    public string 国家;
    [ProtoMember(6)]
    public string 系统语言;


    public 玩家注册详细信息() { }
    /// <summary>
    /// The area argument is stored in 国家; the six strings are assigned in parameter order.
    /// </summary>
    public 玩家注册详细信息(string acc,string replat,string devplat,string device_id,string area,string sys_lang)
    {
        账号名 = acc;
        注册平台 = replat;
        设备平台 = devplat;
        设备id = device_id;
        国家 = area;
        系统语言 = sys_lang;
    }
}
