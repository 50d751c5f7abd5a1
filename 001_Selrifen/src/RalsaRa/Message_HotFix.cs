/*
 * Declares protobuf-net message contracts for gift and reward claims, shops, mail attachments,
 * friends, one-on-one duels, tasks, activity, server load reports, lamp messages and notices. Each
 * class only holds data. The serializer writes and reads each member by the number in its
 * ProtoMember attribute, not by its name or declaration order, so both ends must agree on every
 * number. Result messages carry a List<领取结果> of granted items. The duel messages nest 玩家简要信息, 套牌
 * and 挑战信息 as sub-messages.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

//领取礼包
[ProtoContract]
public class 消息_领取礼包结果
{
    [ProtoMember(1)]
    public int 礼包ID;

    [ProtoMember(2)]
    public int 结果;

    /// <summary>
    /// An empty list writes nothing to the stream, so after deserialization this field is null
    /// rather than an empty list, and readers must check for null before iterating.
    /// </summary>
    [ProtoMember(3)]
    public List<领取结果> 领取结果列表;
}

[ProtoContract]
public class 消息_合成碎片结果
{
    [ProtoMember(1)]
    public int 碎片ID;

    [ProtoMember(2)]
    public int 结果;
}

//--------以下仅HOTFIX

//领取积分礼包
[ProtoContract]
public class 消息_领取积分礼包
{
    [ProtoMember(1)]
    public int 礼包ID;

    [ProtoMember(2)]
    public int 选择奖励Index;
}

[ProtoContract]
public class 消息_领取积分礼包结果
{
    [ProtoMember(1)]
    public int 礼包ID;

    [ProtoMember(2)]
    public int 结果;

    /// <summary>
    /// This list follows the same rule as the other 领取结果 lists: if it was sent empty, it arrives as
    /// null.
    /// </summary>
    [ProtoMember(3)]
    public List<领取结果> 领取结果列表;
}

//商店信息(开商店/刷新次数回包--------------------------------------------------------------------
[ProtoContract]
public class 消息_商店信息结果
{
    [ProtoMember(1)]
    public int 商店类型;

    [ProtoMember(2)]
    public int 次数;
}

//刷新商店商品
[ProtoContract]
public class 消息_刷新商店商品
{
    [ProtoMember(1)]
    public int 商店类型;

    [ProtoMember(2)]
    public int 次数;
}

//刷新商店商品
[ProtoContract]
public class 消息_刷新商店商品结果
{
    [ProtoMember(1)]
    public int 商店类型;

    [ProtoMember(2)]
    public int 结果;

    [ProtoMember(3)]
    public int 次数;
}

//商店刷新得到的物品列表
[ProtoContract]
public class 消息_刷新商店商品列表
{
    [ProtoMember(1)]
    public int 商店类型;

    /// <summary>
    /// The array is written as repeated values, and a null or zero-length array writes nothing. On
    /// the receiving side, 商品列表 then stays null.
    /// </summary>
    [ProtoMember(2)]
    public int[] 商品列表;
}

//购买商店商品
[ProtoContract]
public class 消息_购买商店商品
{
    [ProtoMember(1)]
    public int 商店类型;

    [ProtoMember(2)]
    public int 摊位Index;

    [ProtoMember(3)]
    public int 物品ID;
}

//购买商店商品的结果
[ProtoContract]
public class 消息_购买商店商品结果
{
    [ProtoMember(1)]
    public int 商店类型;

    [ProtoMember(2)]
    public int 摊位Index;

    [ProtoMember(3)]
    public int 结果;

    /// <summary>
    /// An empty 购买结果列表 arrives as null, so a successful 结果 does not guarantee a non-null list.
    /// </summary>
    [ProtoMember(4)]
    public List<领取结果> 购买结果列表;
}

//---------邮件附件领取---------------
[ProtoContract]
public class 消息_领取邮件附件结果
{
    [ProtoMember(1)]
    public long 邮件ID;

    [ProtoMember(2)]
    public int 结果;

    [ProtoMember(3)]
    public List<领取结果> 领取结果列表;
}

//--增——好友系统

/// <summary>
/// 客户端向服务器询问，我可以加他为好友吗
/// </summary>
[ProtoContract]
public class 消息_好友添加验证
{
    [ProtoMember(1)]
    public string 我的账号;

    [ProtoMember(2)]
    public string 好友账号名;

    /// <summary>
    /// protobuf-net creates instances through a parameterless constructor when reading, so this
    /// empty constructor must remain alongside the two-argument one.
    /// </summary>
    public 消息_好友添加验证() { }

    public 消息_好友添加验证(string 我的账号, string 好友账号名)
    {
        this.我的账号 = 我的账号;
        this.好友账号名 = 好友账号名;
    }
};

/// <summary>
/// 客户端向服务器询问，我可以加他为好友吗
/// </summary>
[ProtoContract]
public class 消息_好友添加验证按名字
{
    [ProtoMember(1)]
    public string 我的账号;

    [ProtoMember(2)]
    public string 好友名字;

    /// <summary>
    /// The serializer needs this empty constructor to build the object during deserialization.
    /// </summary>
    public 消息_好友添加验证按名字() { }

    public 消息_好友添加验证按名字(string 我的账号, string 好友名字)
    {
        this.我的账号 = 我的账号;
        this.好友名字 = 好友名字;
    }
};


[ProtoContract]
public class 消息_好友添加验证结果
{
    [ProtoMember(1)]
    public string 我的账号;

    [ProtoMember(2)]
    public string 好友账号名;

    [ProtoMember(3)]
    public string 好友名字;

    [ProtoMember(4)]
    public int 好友等级;

    [ProtoMember(5)]
    public int 好友头像;

    [ProtoMember(6)]
    public int 国家;

    /// <summary>
    /// A false value matches the protobuf default and is not written, so a missing field and an
    /// offline flag read back the same.
    /// </summary>
    [ProtoMember(7)]
    public bool 在线;

    [ProtoMember(8)]
    public int 结果;

}

/// <summary>
/// 客户端向服务器询问，我的这些好友能不在线
/// </summary>
[ProtoContract]
public class 消息_好友验证
{
    [ProtoMember(1)]
    public string 我的账号;

    /// <summary>
    /// When this list is null or empty, no account names are written, and the receiver sees null.
    /// </summary>
    [ProtoMember(2)]
    public List<string> 好友账号列表;

    public 消息_好友验证()
    {

    }

    public 消息_好友验证(string 我的账号, List<string> 好友账号列表)
    {
        this.我的账号 = 我的账号;
        this.好友账号列表 = 好友账号列表;
    }
}


/// <summary>
/// 服务器返回客户端查询，我的这些好友在不在线
/// </summary>
[ProtoContract]
public class 消息_好友验证结果
{
    [ProtoMember(1)]
    public string 我的账号;

    /// <summary>
    /// Each element is encoded as a nested 玩家简要信息 sub-message that uses that class's own tags 1–6.
    /// </summary>
    [ProtoMember(2)]
    public List<玩家简要信息> 好友账号列表;
}


/// <summary>
/// 单挑好友的在线状态变更消息
/// </summary>
[ProtoContract]
public class 消息_好友信息变更
{
    [ProtoMember(1)]
    public string 好友账号名;

    [ProtoMember(2)]
    public string 好友名字;

    [ProtoMember(3)]
    public int 好友等级;

    [ProtoMember(4)]
    public int 好友头像;

    [ProtoMember(5)]
    public int 国家;

    [ProtoMember(6)]
    public bool 在线;

    public 消息_好友信息变更()
    {

    }

    /// <summary>
    /// The constructor assigns all six fields in tag order. For example, (acc, name, 5, 2, 1, true)
    /// fills tags 1 to 6 with those values.
    /// </summary>
    public 消息_好友信息变更(string acc, string name, int lv, int head, int country, bool online)
    {
        好友账号名 = acc;
        好友名字 = name;
        好友等级 = lv;
        好友头像 = head;
        国家 = country;
        在线 = online;
    }

}

[ProtoContract]
public class 玩家简要信息
{
    [ProtoMember(1)]
    public string 账号名;

    [ProtoMember(2)]
    public string 名字;

    [ProtoMember(3)]
    public int 等级;

    [ProtoMember(4)]
    public int 头像;

    [ProtoMember(5)]
    public int 国家;

    [ProtoMember(6)]
    public bool 在线;

    public 玩家简要信息() { }

    /// <summary>
    /// This constructor does not set 在线, so the flag stays false until it is assigned separately.
    /// </summary>
    public 玩家简要信息(string acc, string name, int lv, int head, int country)
    {
        账号名 = acc;
        名字 = name;
        等级 = lv;
        头像 = head;
        国家 = country;
    }
}



//-------------------------以下为1v1决斗消息----
[ProtoContract]
public class 消息_挑战
{
    [ProtoMember(1)]
    public int 套牌索引值;

    //如果没有应战者账户名，则说明挑战者就是自己
    [ProtoMember(2)]
    public string 应战者账号;
}

[ProtoContract]
public class 消息_S2L挑战
{
    //挑战者信息
    [ProtoMember(1)]
    public string 挑战者账号;

    [ProtoMember(2)]
    public ulong 挑战者ID;

    [ProtoMember(3)]
    public int 挑战者服务器ID;

    /// <summary>
    /// This nested message is written length-delimited with its own tag numbering. A null reference
    /// is simply omitted.
    /// </summary>
    [ProtoMember(4)]
    public 玩家简要信息 挑战者信息;

    [ProtoMember(5)]
    public 套牌 挑战者套牌;


    //应战者信息
    [ProtoMember(6)]
    public string 应战者账号;
}





[ProtoContract]
public class 消息_应战
{
    [ProtoMember(1)]
    public int 套牌索引值;

    /// <summary>
    /// 挑战ID has the same Int64 type as 挑战ID in 消息_S2L应战 and 挑战信息, so the value can be copied
    /// between them without conversion.
    /// </summary>
    [ProtoMember(2)]
    public Int64 挑战ID;
}

[ProtoContract]
public class 消息_S2L应战
{
    //应战者信息
    [ProtoMember(1)]
    public string 应战者账号;

    [ProtoMember(2)]
    public ulong 应战者ID;

    [ProtoMember(3)]
    public int 应战者服务器ID;

    [ProtoMember(4)]
    public 玩家简要信息 应战者信息;

    [ProtoMember(5)]
    public 套牌 应战者套牌;


    //挑战的ID，唯一标示，在挑战发起时服务器产生，之后每次消息传递双方都会带着这个ID
    [ProtoMember(6)]
    public Int64 挑战ID;
}

[ProtoContract]
public class 消息_L2S挑战结果
{
    [ProtoMember(1)]
    public int 战场中index;

    [ProtoMember(2)]
    public string 对手账号;

    [ProtoMember(3)]
    public ulong 对手ID;

    /// <summary>
    /// Tag 4 is not used in this class. Tags need not be contiguous, so 结果 keeps number 5 and the
    /// following fields keep 6 to 10.
    /// </summary>
    [ProtoMember(5)]
    public L2G挑战结果 结果;

    [ProtoMember(6)]
    public int 对手所在服务器ID;

    [ProtoMember(7)]
    public 玩家简要信息 对手信息;

    [ProtoMember(8)]
    public List<int> 对手套牌;

    [ProtoMember(9)]
    public 套牌 我方套牌;

    [ProtoMember(10)]
    public 挑战信息 信息;

    /// <summary>
    /// This constructor sets only 结果. Every other field keeps its default (null references, zero
    /// numbers) until the sender fills it in.
    /// </summary>
    public 消息_L2S挑战结果(L2G挑战结果 结果)
    {
        this.结果 = 结果;
    }

    public 消息_L2S挑战结果() { }

}



/// <summary>
/// 挑战信息 combines the per-side fields of 消息_S2L挑战 and 消息_S2L应战 (account, ID, server ID, brief info
/// and deck for each side) with the challenge ID, type, expiry and winner. It uses its own tag
/// numbering, which differs from both of those messages.
/// </summary>
[ProtoContract]
public class 挑战信息
{
    //挑战
    [ProtoMember(1)]
    public Int64 挑战ID;

    //挑战者信息
    [ProtoMember(2)]
    public string 挑战者账号;

    [ProtoMember(3)]
    public ulong 挑战者ID;

    [ProtoMember(4)]
    public int 挑战者服务器ID;

    [ProtoMember(5)]
    public 玩家简要信息 挑战者信息;

    [ProtoMember(6)]
    public 套牌 挑战者套牌;

    //应战者信息
    [ProtoMember(7)]
    public string 应战者账号;

    [ProtoMember(8)]
    public ulong 应战者ID;

    [ProtoMember(9)]
    public int 应战者服务器ID;

    [ProtoMember(10)]
    public 玩家简要信息 应战者信息;

    [ProtoMember(11)]
    public 套牌 应战者套牌;

    //其他信息
    [ProtoMember(12)]
    public 挑战类型 类型;

    /// <summary>
    /// protobuf-net encodes DateTime in its own format and does not carry DateTime.Kind by default,
    /// so compare expiry times in one consistent kind.
    /// </summary>
    [ProtoMember(13)]
    public DateTime 过期时间;

    //胜利方，0表示未决出胜负
    [ProtoMember(14)]
    public int 胜利方;

}










[ProtoContract]
public class 等级礼包数据
{
    [ProtoMember(1)]
    public int ID;

    /// <summary>
    /// This field uses the same DateTime encoding as 过期时间 in 挑战信息, so the Kind of the value is not
    /// kept across serialization.
    /// </summary>
    [ProtoMember(2)]
    public DateTime limitTime;

    public 等级礼包数据() { }

    public 等级礼包数据(int id, DateTime lt)
    {
        this.ID = id;

        this.limitTime = lt;

    }
}





//--增：查看私聊消息
[ProtoContract]
public class 消息_查看私聊消息
{
    [ProtoMember(1)]
    public long ID;

    [ProtoMember(2)]
    public string 发送者账号;

    public 消息_查看私聊消息()
    {

    }

    public 消息_查看私聊消息(long id, string acc)
    {
        this.ID = id;
        this.发送者账号 = acc;
    }

}



//--增：战斗内留言
[ProtoContract]
public class 消息_战斗内消息
{
    /// <summary>
    /// Unlike 消息_查看私聊消息, where ID is a long, ID here is a string, so IDs from the two messages
    /// cannot be used interchangeably.
    /// </summary>
    [ProtoMember(1)]
    public string ID;

    [ProtoMember(2)]
    public string sender;

    public 消息_战斗内消息()
    {

    }

    public 消息_战斗内消息(string id, string account)
    {
        this.ID = id;
        this.sender = account;
    }


}



//--增：卡牌点评
[ProtoContract]
public class 消息_卡牌评论
{
    [ProtoMember(1)]
    public int cardID;

    [ProtoMember(2)]
    public string sender;

    [ProtoMember(3)]
    public string comment;

    public 消息_卡牌评论()
    {

    }

    public 消息_卡牌评论(int id, string account, string cmt)
    {
        this.cardID = id;
        this.sender = account;
        this.comment = cmt;
    }
}









//任务配置
[Serializable]
[ProtoContract]
public class TaskConfig
{
    /// <summary>
    /// TaskIndex is declared first but carries tag 4. Only the number matters on the wire, so
    /// reordering the declarations is harmless, while renumbering breaks existing data. The class
    /// is also marked Serializable, so its public fields can be serialized by .NET and Unity as
    /// well as by protobuf-net.
    /// </summary>
    [ProtoMember(4)]
    public int TaskIndex;

    [ProtoMember(1)]
    public 任务枚举 TaskId;

    [ProtoMember(2)]
    public 任务类型 TaskType;

    [ProtoMember(3)]
    public string TaskDesc;

    /// <summary>
    /// TaskCount, RewardType, IconName and RewardNum are four independent arrays, and nothing in
    /// this class ties their lengths together.
    /// </summary>
    [ProtoMember(5)]
    public int[] TaskCount;

    [ProtoMember(6)]
    public 奖励类型[] RewardType;

    [ProtoMember(7)]
    public string[] IconName;

    [ProtoMember(8)]
    public int[] RewardNum;

    /// <summary>
    /// Tag 9 is unused, so GotoFace is written with number 10.
    /// </summary>
    [ProtoMember(10)]
    public 界面枚举 GotoFace;
}

//任务进度
[ProtoContract]
public class TaskSave
{
    /// <summary>
    /// Both initializers equal the protobuf zero default, so an omitted field still reads back as
    /// 0.
    /// </summary>
    [ProtoMember(1)]
    public int 进度 = 0;

    [ProtoMember(2)]
    public int 已领取奖品阶段 = 0;
}




[ProtoContract]
public class 消息_每日任务刷新
{
    /// <summary>
    /// 今日任务 and 今日任务种族 are separate lists whose lengths are not linked here. Either list arrives as
    /// null when it was sent empty.
    /// </summary>
    [ProtoMember(1)]
    public List<任务枚举> 今日任务;

    [ProtoMember(2)]
    public List<int> 今日任务种族;
}


[ProtoContract]
public class 消息_任务进度更新
{
    [ProtoMember(1)]
    public 任务枚举 任务;

    [ProtoMember(2)]
    public int 进度;
    public 消息_任务进度更新()
    {
    }
    /// <summary>
    /// The constructor sets the task and its progress value together. For example, (t, 3) sends tag
    /// 1 = t and tag 2 = 3.
    /// </summary>
    public 消息_任务进度更新(任务枚举 t, int v)
    {
        this.任务 = t;
        this.进度 = v;
    }
}

[ProtoContract]
public class 消息_领取任务结果
{
    [ProtoMember(1)]
    public 任务枚举 任务;

    [ProtoMember(2)]
    public int 领取阶段;

    /// <summary>
    /// Enum fields are written as their underlying integer value, so changing a member's number in
    /// 领取任务结果枚举 changes how existing messages are read.
    /// </summary>
    [ProtoMember(3)]
    public 领取任务结果枚举 结果;

    [ProtoMember(4)]
    public List<领取结果> 领取结果列表;

}

[ProtoContract]
public class 消息_返回活跃信息
{
    [ProtoMember(1)]
    public int 天活跃度;
    [ProtoMember(2)]
    public int 周活跃度;
    /// <summary>
    /// Null or empty claim arrays are not written and read back as null, not as zero-length arrays.
    /// </summary>
    [ProtoMember(3)]
    public int[] 天活跃领奖;
    [ProtoMember(4)]
    public int[] 周活跃领奖;
}

[ProtoContract]
public class 消息_返回活跃领奖信息
{
    [ProtoMember(1)]
    public int ID;

    [ProtoMember(2)]
    public List<领取结果> 领取结果列表;

    [ProtoMember(3)]
    public int 领奖结果;
}



namespace RalsaRa
{
    [ProtoContract]
    public class 上报服务器状态
    {
        /// <summary>
        /// Ten independent counters use tags 1 to 10, and a counter of zero is omitted from the
        /// stream.
        /// </summary>
        [ProtoMember(1)]
        public int 在线人数;
        [ProtoMember(2)]
        public int 登录中人数;
        [ProtoMember(3)]
        public int 娱乐赛人数;
        [ProtoMember(4)]
        public int PVE人数;
        [ProtoMember(5)]
        public int 金库人数;
        [ProtoMember(6)]
        public int 星海人数;
        [ProtoMember(7)]
        public int 周赛人数;
        [ProtoMember(8)]
        public int 流星拳赛人数;
        [ProtoMember(9)]
        public int 匹配超时人数;
        [ProtoMember(10)]
        public int 积分赛人数;
    }

    [ProtoContract]
    public class LampMsg
    {
        /// <summary>
        /// 类型 is sent as the enum's integer value, and the entries of 参数 are sent as repeated
        /// strings in array order.
        /// </summary>
        [ProtoMember(1)]
        public 走马灯模板枚举 类型;

        [ProtoMember(2)]
        public String[] 参数;

        public LampMsg()
        {
        }

        /// <summary>
        /// The params array is stored as given. For example, new LampMsg(t, "a", "b") sets 参数 to a
        /// two-element array, while new LampMsg(t) stores a zero-length array, which arrives as
        /// null on the other side.
        /// </summary>
        public LampMsg(走马灯模板枚举 t, params String[] p)
        {
            this.类型 = t;
            this.参数 = p;
        }
    }

    /// <summary>
    /// 公告
    /// </summary>
    [ProtoContract]
    public class Notice
    {
        /// <summary>
        /// ID
        /// </summary>
        [ProtoMember(1)]
        public int ID { get; set; }

        //---------标题

        /// <summary>
        /// 标题
        /// </summary>
        [ProtoMember(100)]
        public string 中文标题 { get; set; }

        /// <summary>
        /// Titles use tags 100 to 104 and contents use 200 to 204, with the languages in the same
        /// order in both blocks. Adding 100 to a title's tag gives the matching content tag: 英文标题
        /// is 101 and 英文内容 is 201.
        /// </summary>
        [ProtoMember(101)]
        public string 英文标题 { get; set; }

        [ProtoMember(102)]
        public string 俄文标题 { get; set; }

        [ProtoMember(103)]
        public string 法文标题 { get; set; }

        [ProtoMember(104)]
        public string 德文标题 { get; set; }
        //---------内容

        /// <summary>
        /// 内容
        /// </summary>
        [ProtoMember(200)]
        public string 中文内容 { get; set; }

        [ProtoMember(201)]
        public string 英文内容 { get; set; }

        [ProtoMember(202)]
        public string 俄文内容 { get; set; }

        [ProtoMember(203)]
        public string 法文内容 { get; set; }

        [ProtoMember(204)]
        public string 德文内容 { get; set; }

        //---------礼品

        /// <summary>
        /// 奖品类型
        /// </summary>
        [ProtoMember(4)]
        public 公告奖品类型 奖品类型 { get; set; }

        /// <summary>
        /// 奖品数量
        /// </summary>
        [ProtoMember(5)]
        public int 奖品数量 { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [ProtoMember(6)]
        public DateTime 发布时间 { get; set; }

        /// <summary>
        /// 是否已失效
        /// </summary>
        [ProtoMember(7)]
        public bool 已失效 { get; set; }


        public override string ToString()
        {
            // This produces the publish time in brackets followed by the Chinese title. The date
            // text follows the current culture because no format provider is given, and a null
            // 中文标题 produces just the bracketed time.
            return string.Format("[{0}]{1}", 发布时间, 中文标题);
        }
    }
}
