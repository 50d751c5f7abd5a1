/*
 * Declares protobuf message and settings types for paid orders, marquee broadcasts, weekly-event
 * ranking rewards, fixed per-mode diamond rewards and AI match weighting, several of which are
 * MiscGameData fields. They are plain data, and their only code is constructors. 订单记录 carries no
 * serialization attributes and pairs a 消息_请求订单 with an expiry time.
 */
using System;
using ProtoBuf;

//一条付费订单结果

[ProtoContract]
public class 消息_付费订单结果
{
	[ProtoMember( 1 )]
	public 付费订单结果枚举 结果;
	[ProtoMember( 2 )]
	public 消息_请求订单 订单信息;

	/// <summary>
	/// This constructor must be written out, because the one-argument constructor removes the
	/// implicit parameterless one, and protobuf-net needs a parameterless constructor by default.
	/// </summary>
	public 消息_付费订单结果() { }

	public 消息_付费订单结果( 付费订单结果枚举 r )
	{
		结果 = r;
	}
}

[ProtoContract]
public class 消息_请求广播跑马灯
{
	[ProtoMember( 1 )]
	public 走马灯模板枚举 模板;
	[ProtoMember( 2 )]
	public string[] 参数;

	public 消息_请求广播跑马灯() { }

	public 消息_请求广播跑马灯( 走马灯模板枚举 r, string[] c )
	{
		模板 = r;
		参数 = c;
	}

}

//一条请求订单

[ProtoContract]
public class 消息_请求订单
{
	[ProtoMember( 1 )]
	public string playeracc;
	[ProtoMember( 2 )]
	public string 付费类型;
	[ProtoMember( 3 )]
	public string 订单号;
	[ProtoMember( 4 )]
	public string 签名;
	[ProtoMember( 5 )]
	public int 价格;
}

/// <summary>
/// This class has neither ProtoContract nor [Serializable]. It stores a reference to the order
/// message, not a copy, so later changes to that message show through here.
/// </summary>
public class 订单记录
{
	public DateTime 过期时间;
	public 消息_请求订单 订单;

	public 订单记录( 消息_请求订单 msg, DateTime t )
	{
		订单 = msg;
		过期时间 = t;
	}
}


[Serializable]
[ProtoContract]
public class 周赛排名奖励
{
	[ProtoMember(1)]
	public int 最低名次;
	[ProtoMember(2)]
	public int 金币;
	[ProtoMember(3)]
	public int 粉尘;
	[ProtoMember(4)]
	public int 橙卡;
	[ProtoMember(5)]
	public int 紫卡;
}

[ProtoContract]
public class 消息_周赛排名奖励
{
	[ProtoMember(1)]
	public int 名次;
	[ProtoMember(2)]
	public int 金币;
	[ProtoMember(3)]
	public int 粉尘;
	[ProtoMember(4)]
	public System.Collections.Generic.List<int> 卡;
}

[ProtoContract]
public class 消息_微信订单消息
{
	[ProtoMember(1)]
	public string 商户号;
	[ProtoMember(2)]
	public string 预支付交易会话ID;
	[ProtoMember(4)]
	public string 随机字符串;
	[ProtoMember(6)]
	public string 签名;
	[ProtoMember(7)]
	public string 付费玩家账号;
	[ProtoMember(8)]
	public string 时间戳;
}

[Serializable]
[ProtoContract]
public class 比赛活动固定奖励
{
	[ProtoMember(1)]
	public int 积分赛获胜奖励钻石;
	[ProtoMember(2)]
	public int 积分赛失败奖励钻石;
	[ProtoMember(3)]
	public int 娱乐赛获胜奖励钻石;
	[ProtoMember(4)]
	public int 娱乐赛失败奖励钻石;
	[ProtoMember(5)]
	public int 黄金周赛获胜奖励钻石;
	[ProtoMember(6)]
	public int 黄金周失败奖励钻石;
	[ProtoMember(7)]
	public int 金库获胜奖励钻石;
	[ProtoMember(8)]
	public int 金库失败奖励钻石;
	[ProtoMember(9)]
	public int 魔盒获胜奖励钻石;
	[ProtoMember(10)]
	public int 魔盒失败奖励钻石;
	[ProtoMember(11)]
	public int 星海获胜奖励钻石;
	[ProtoMember(12)]
	public int 星海失败奖励钻石;
}
[Serializable]
[ProtoContract]
public class 魔盒对决AI
{
	[ProtoMember(1)]
	public int 随机种族的最小数量;
	[ProtoMember(2)]
	public int 随机种族的最大数量;
	[ProtoMember(3)]
	public int 随到白卡的权重;
	[ProtoMember(4)]
	public int 随到蓝卡的权重;
	[ProtoMember(5)]
	public int 随到紫卡的权重;
	[ProtoMember(6)]
	public int 随到橙卡的权重;
	[ProtoMember(7)]
	public int 紫卡保底数量;
}

[Serializable]
[ProtoContract]
public class 历练等级的数量
{
	/// <summary>
	/// 金库开放设置 and 周赛开放设置 each declare their own nested 匹配AI with the same two fields. The three are
	/// separate types, so an entry from one cannot be assigned to another.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class 匹配AI
	{
		[ProtoMember(1)]
		public int 匹配AI段位;
		[ProtoMember(2)]
		public int 匹配AI权重;
	}

	[ProtoMember(1)]
	public int 匹配战力上限;
	[ProtoMember(2)]
	public 匹配AI[] 匹配AI配置;
}

[Serializable]
[ProtoContract]
public class 金库开放设置
{
	[Serializable]
	[ProtoContract]
	public class 匹配AI
	{
		[ProtoMember( 1 )]
		public int 匹配AI段位;
		[ProtoMember( 2 )]
		public int 匹配AI权重;
	}

	[ProtoMember( 1 )]
	public 匹配AI[] 匹配AI配置;
}

[Serializable]
[ProtoContract]
public class 周赛开放设置
{
	[Serializable]
	[ProtoContract]
	public class 匹配AI
	{
		[ProtoMember( 1 )]
		public int 匹配AI段位;
		[ProtoMember( 2 )]
		public int 匹配AI权重;
	}

	[ProtoMember( 1 )]
	public 匹配AI[] 匹配AI配置;
}
