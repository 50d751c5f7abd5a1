/*
 * Holds game-wide tunable settings as one protobuf-net contract that is also marked
 * [Serializable], covering server lists, draw odds, match-making limits, event rewards, shop
 * prices and unlock thresholds. 初始化默认数据 fills a few array and RarityWeight fields with starting
 * objects, and 获取对应段位 turns a score into a tier using the 段位分数设置 thresholds. 联赛开放时间设定 answers
 * three schedule questions from a list of weekday-and-hour entries: whether an hour is open, when
 * the current run ends and when the next one starts. RarityWeight keeps four per-rarity numbers
 * and reads them back by index 0 to 3, from 普通 up to 传说.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

[ProtoContract]
[Serializable]
public class MiscGameData
{
	/// <summary>
	/// The ProtoMember number, not the declaration order, identifies each field in serialized data,
	/// so fields can be moved freely, but changing a number loses the value stored under it.
	/// </summary>
	[ProtoMember(27)]
	public int 配置版本号; // 配置的版本号
	[ProtoMember(8)]
	public List<AreaServerlist> 区域服务器配置;
	[ProtoMember(21)]
	public List<渠道对应下载地址> 各渠道新版下载地址;
	[ProtoMember(12)]
	public int 玩家初始段位分数;
	[ProtoMember(13)]
	public RarityWeight[] 抽卡稀有度概率; // 普通，稀有，史诗，传说
	[ProtoMember(14)]
	public CardConfig[] 新手包配置;
	[ProtoMember(15)]
	public int[] 段位分数设置;
	[ProtoMember(18)]
	public RarityWeight 稀有度对应战斗力;
	[ProtoMember(19)]
	public RarityWeight[] 神秘商店各栏位概率; // 普通，稀有，史诗，传说
	[ProtoMember(20)]
	public RarityWeight 粉尘购买价格; // 普通，稀有，史诗，传说
	[ProtoMember(22)]
	public RarityWeight 粉尘转换价格;
	[ProtoMember(24)]
	public int 粉尘商店刷新间隔小时数;
	[ProtoMember(112)]
	public int 封测补偿批次;
	[ProtoMember(23)]
	public int 录像过期时间 = 6; //  天
	[ProtoMember(1)]
	public int PVE战斗超时秒数 = 99; // 秒数
	[ProtoMember(2)]
	public int 玩家掉线超时秒数 = 99; // 秒数
	[ProtoMember(3)]
	public int 玩家初始活力值 = 99;
	[ProtoMember(4)]
	public int 玩家活力值上限 = 99;
	[ProtoMember(5)]
	public int 玩家活力恢复时间间隔 = 99; // 分钟
	[ProtoMember(6)]
	public int 活力气球刷间隔小时 = 12; // 小时
	[ProtoMember(7)]
	public int 活力气球回复量 = 6; // 活力
	[ProtoMember(9)]
	public int 月卡每日领取钻石数量 = 99;
	[ProtoMember(10)]
	public int 玩家PVP战斗力下限 = 99;
	[ProtoMember(11)]
	public int 远征星海解锁胜场数 = 99;
	[ProtoMember(16)]
	public int 低费生物数建议值 = 10;
	[ProtoMember(17)]
	public int 卡组生物数建议值 = 18;
	[ProtoMember(25)]
	public int 玩家套牌数上限 = 10;
	[ProtoMember(30)]
	public int 卡组张数限制 = 30;
	[ProtoMember(31)]
	public 套牌 新手卡组配置;
	[ProtoMember(32)]
	public int 原野霸主解锁胜场数;
	[ProtoMember(33)]
	public double 积分赛匹配时间上限 = 60; // 秒
	[ProtoMember(1033)]
	public double 娱乐赛匹配时间上限; // 秒
	[ProtoMember(34)]
	public float 积分赛战斗回合时间限制 = 45f; // 秒
	[ProtoMember(35)]
	public float 积分赛等待进入战场时限 = 15f; // 秒
	[ProtoMember(36)]
	public 开放时间设定 PVP开放时间设定;
	[ProtoMember(37)]
	public int 单日积分赛次数限制;
	[ProtoMember(41)]
	public int 单日娱乐赛次数限制;
	[ProtoMember(38)]
	public int 积分赛获胜奖励金币;
	[ProtoMember(39)]
	public int 积分赛失败奖励金币;
	[ProtoMember(40)]
	public int 积分赛要求战力;
	[ProtoMember(1034)]
	public float 娱乐赛战斗回合时间限制 = 45f; // 秒
	[ProtoMember(1035)]
	public float 娱乐赛等待进入战场时限 = 15f; // 秒
	[ProtoMember(44)]
	public int 娱乐赛匹配2段AI战斗力;
	[ProtoMember(42)]
	public int 娱乐赛匹配3段AI战斗力;
	[ProtoMember(43)]
	public int 娱乐赛获胜奖励金币;
	[ProtoMember(45)]
	public int 娱乐赛失败奖励金币;
	[ProtoMember(46)]
	public int 积分赛匹配分差上限;
	[ProtoMember(47)]
	public int 积分赛立即匹配人数;
	[ProtoMember(48)]
	public double 积分赛匹配最长间隔;
	[ProtoMember(49)]
	public int 积分赛匹配3段AI分数上限;
	[ProtoMember(50)]
	public int 积分赛匹配2段AI分数上限;
	[ProtoMember(51)]
	public int 积分赛匹配1段AI分数上限;
	[ProtoMember(52)]
	public int 积分赛勉强匹配人数;
	[ProtoMember(53)]
	public double 积分赛勉强匹配间隔;
	[ProtoMember(54)]
	public double 娱乐赛匹配最长间隔;
	[ProtoMember(55)]
	public int 娱乐赛立即匹配人数;
	[ProtoMember(56)]
	public int 娱乐匹配战力差上限;
	[ProtoMember(57)]
	public int 娱乐赛战力随机区间;
	[ProtoMember(58)]
	public int 抽到传说卡至少包数;
	[ProtoMember(59)]
	public int 抽到传说卡至多包数;
	[ProtoMember(60)]
	public int 抽到史诗卡至少包数;
	[ProtoMember(61)]
	public int 抽到史诗卡至多包数;
	[ProtoMember(62)]
	public int 粉尘黑市刷新间隔小时数;
	[ProtoMember(63)]
	public RarityWeight[] 黑市各栏位概率;
	[ProtoMember(64)]
	public int 黑市解锁需要开包数;
	[ProtoMember(65)]
	public int 星海解锁战力要求;
	/// <summary>
	/// 金库开放时间设定 is the only 开放时间设定 field created by an initializer; PVP开放时间设定 and 娱乐赛开放时间设定 stay
	/// null on a new instance.
	/// </summary>
	[ProtoMember(66)]
	public 开放时间设定 金库开放时间设定 = new 开放时间设定();
	[ProtoMember(67)]
	public int 金库要求战力;
	[ProtoMember(68)]
	public int 金库失败次数每日上限;
	[ProtoMember(69)]
	public int 金库胜利次数上限;
	[ProtoMember(70)]
	public double 金库匹配时间上限;  // 秒
	[ProtoMember(71)]
	public int 金库立即匹配人数;
	[ProtoMember(72)]
	public double 金库匹配最长间隔;
	[ProtoMember(73)]
	public int 金库胜利奖励金币数量;
	[ProtoMember(139)]
	public string 金库全胜奖励; // [[奖励类型,数量]]
	[ProtoMember(74)]
	public int[] 第一场PVE抓牌顺序;
	[ProtoMember(75)]
	public int[] 第二场PVE抓牌顺序;
	[ProtoMember(76)]
	public int[] 第三场PVE抓牌顺序;
	[ProtoMember(77)]
	public int 梅基的幻术盒解锁战力;
	[ProtoMember(78)]
	public int 比尔的气球解锁战力;
	[ProtoMember(79)]
	public int 海燕祝福解锁战力;
	[ProtoMember(80)]
	public int 蕾拉的许愿解锁战力;
	[ProtoMember(81)]
	public int 米拉财富解锁开包数;
	[ProtoMember(87)]
	public int 梅基的幻术盒价格;
	[ProtoMember(88)]
	public int 比尔的气球价格;
	[ProtoMember(89)]
	public int 海燕祝福价格;
	[ProtoMember(90)]
	public int 蕾拉的许愿价格;
	[ProtoMember(91)]
	public int 米拉财富价格;
	[ProtoMember(92)]
	public int 比尔的气球增加活力;
	[ProtoMember(93)]
	public int 比尔的气球增加活力上限;
	[ProtoMember(94)]
	public int 比尔的气球增加气球回复;
	[ProtoMember(95)]
	public int 海燕的祝福增加金钱;
	[ProtoMember(96)]
	public int 米拉财富增加金钱;
	[ProtoMember(97)]
	public int 蕾拉的许愿收益加成比例 = 35; // %
	[ProtoMember(98)]
	public int 梅基幻术盒粉尘加成比例 = 25; // %
	[ProtoMember(99)]
	public int 海燕的祝福收益加成比例 = 100;  // %
	[ProtoMember(108)]
	public int 梅基幻术盒增加套牌数;
	[ProtoMember(100)]
	public int 蕾拉的许愿收益上限;
	[ProtoMember(101)]
	public int 梅基幻术盒粉尘上限;
	[ProtoMember(102)]
	public 联赛开放时间设定 周赛开放时间设定;
	[ProtoMember(103)]
	public double 周赛匹配时间上限;
	[ProtoMember(104)]
	public 周赛排名奖励[] 周赛排名奖励配置;
	[ProtoMember(105)]
	public double 周赛匹配最长间隔; // 满人自动发车的时间
	[ProtoMember(106)]
	public int 周赛立即匹配人数; // 满多少直接发车
	[ProtoMember(107)]
	public int 周赛每次胜利奖励金钱;
	[ProtoMember(110)]
	public int 梅基幻术盒粉尘初始值;
	[ProtoMember(109)]
	public int 蕾拉的许愿初始金币;
	[ProtoMember(113)]
	public int 比尔的气球增加金钱;
	[ProtoMember(111)]
	public 流行拳赛相关配置 流星拳赛相关;
	[ProtoMember(120)]
	public 周赛排名奖励[] 周赛新手排名奖励配置;
	[ProtoMember(121)]
	public 开放时间设定 娱乐赛开放时间设定;
	[ProtoMember(122)]
	public int 新人持续分钟;
	[ProtoMember(123)]
	public 比赛活动固定奖励 活动固定奖励;
	[ProtoMember(124)]
	public 魔盒对决AI 魔盒对决AI配置;
	[ProtoMember(125)]
	public int 小关卡胜利获得经验;
	[ProtoMember(126)]
	public int 中关卡胜利获得经验;
	[ProtoMember(127)]
	public int 大关卡胜利获得经验;
	[ProtoMember(128)]
	public 历练等级的数量[] 历练等级数量;
	[ProtoMember(129)]
	public int 金库开放起始时间;
	[ProtoMember(130)]
	public int 金库开放结束时间;
	[ProtoMember(131)]
	public int 金库开放匹配AI最长时间间隔;
	[ProtoMember(132)]
	public int 金库开放匹配AI的最高胜利场数;
	[ProtoMember(133)]
	public 金库开放设置[] 金库匹配AI规则;
	[ProtoMember(134)]
	public int PVP最大奖励次数;
	[ProtoMember(135)]
	public int 周赛开放匹配AI最长时间间隔;
	[ProtoMember(136)]
	public int 周赛开放匹配AI的最高胜利场数;
	[ProtoMember(137)]
	public 周赛开放设置[] 周赛匹配AI规则;
	[ProtoMember(138)]
	public int 新账号初始金币数量;

	/// <summary>
	/// Sets up only the draw odds, starter packs, rarity combat power and dust prices; every other
	/// field keeps its initializer or stays null. Calling it again replaces these objects instead
	/// of resetting them in place.
	/// </summary>
	public void 初始化默认数据()
	{
		抽卡稀有度概率 = new RarityWeight[5];
		for (int i = 0; i < 5; ++i)
		{
			抽卡稀有度概率[i] = new RarityWeight();
		}
		新手包配置 = new CardConfig[2];
		for (int i = 0; i < 2; ++i)
		{
			新手包配置[i] = new CardConfig();
			新手包配置[i].初始化默认数据();
		}
		稀有度对应战斗力 = new RarityWeight { 普通 = 10, 稀有 = 30, 史诗 = 60, 传说 = 100 };
		粉尘购买价格 = new RarityWeight();
		粉尘转换价格 = new RarityWeight();
		// Only the array is allocated; its seven entries stay null, unlike the entries of 抽卡稀有度概率
		// above.
		神秘商店各栏位概率 = new RarityWeight[7];
	}

	/// <summary>
	/// Returns i + 1 for the first threshold the score is strictly below, or the array length when
	/// there is none. With thresholds {100, 200, 300}, a score of 50 gives 1, 100 gives 2 and 250
	/// gives 3. A score of 350 also gives 3, because no entry exceeds it. An empty array gives 0
	/// and a null one throws. The first larger entry wins, so the thresholds only give rising tiers
	/// when they are sorted ascending.
	/// </summary>
	public int 获取对应段位( int 段位分数 )
	{
		for( int i=0; i< 段位分数设置.Length; i++ )
		{
			if( 段位分数< 段位分数设置[i] )
			{
				return i + 1;
			}
		}
		return 段位分数设置.Length;
	}

	[ProtoContract]
	[Serializable]
	public class 流行拳赛相关配置
	{
		[ProtoMember( 1 )] public int 参赛所需活力;
		[ProtoMember( 2 )] public int 允许失败次数;
		[ProtoMember( 3 )] public int 最大胜利次数;
		[ProtoMember( 4 )] public int 可开包数;
		[ProtoMember( 5 )] public RarityWeight[] 魔盒中卡牌稀有度; // 普通，稀有，史诗，传说
		[ProtoMember( 6 )] public List<int> 不可能开出卡牌;
		[ProtoMember( 7 )] public List<int> 开启UTC时段;
		[ProtoMember( 8 )] public int 每次胜利奖励金币;
		[ProtoMember( 11 )] public int[] 种族惩罚_生命值;
		[ProtoMember( 12 )] public int[] 种族惩罚_手牌数;
		[ProtoMember( 13 )] public int 解锁需求卡牌数;
		[ProtoMember( 14 )] public int 保底紫卡包数;
		[ProtoMember( 15 )] public 限制赛宝箱奖励设置[] 一胜宝箱奖励;
		[ProtoMember( 16 )] public 限制赛宝箱奖励设置[] 三胜宝箱奖励;
		[ProtoMember( 17 )] public 限制赛宝箱奖励设置[] 六胜宝箱奖励;
		[ProtoMember( 18 )] public 限制赛宝箱奖励设置[] 九胜宝箱奖励;
		[ProtoMember( 19 )] public 限制赛宝箱奖励设置[] 十二胜宝箱奖励;
	}
}

[ProtoContract]
[Serializable]
public class 限制赛宝箱奖励设置
{
	[ProtoMember( 1 )] public 奖励类型 类型;
	[ProtoMember( 2 )] public int 权重;
	[ProtoMember( 3 )] public int 数量下限;
	[ProtoMember( 4 )] public int 数量上限;
}

[ProtoContract]
[Serializable]
public class 联赛开放时间设定
{
	[ProtoMember( 1 )]
	public 联赛开放时间设定item[] 开放时间;

	/// <summary>
	/// Compares time's own DayOfWeek and Hour with no conversion, so time must be in UTC to match
	/// 开放UTC小时. Minutes are ignored, so 20:59 matches an entry for hour 20. A null 开放时间 throws.
	/// </summary>
	public bool 为开放时间( DateTime time )
	{
		foreach( var item in 开放时间 )
		{
			if( time.DayOfWeek!= item.开放日 )
			{
				continue;
			}
			if( time.Hour!= item.开放UTC小时 )
			{
				continue;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the hour after the last consecutive open hour following time's hour; the current
	/// hour itself is not checked. Example: with today's hours {20, 21, 22} and time 20:30, 尾值 goes
	/// 20, 21, 22, so the result is 23:00 that day.
	/// </summary>
	public DateTime 本轮结束时间( DateTime time )
	{
		List<int> 时间列表 = new List<int>();
		foreach( var item in 开放时间 )
		{
			if( time.DayOfWeek != item.开放日 )
			{
				continue;
			}
			时间列表.Add( item.开放UTC小时 );
		}
		时间列表.Sort();
		int 尾值 = time.Hour;
		// The walk skips hours at or before the current one and stops at the first gap. A
		// duplicated hour also stops it, because the second copy no longer equals 尾值 + 1.
		foreach(var 值 in 时间列表)
		{
			if( 值<=time.Hour )
			{
				continue;
			}
			if( 值==尾值+1 )
			{
				尾值 = 值;
			}
			else
			{
				break;
			}
		}
		// A run that reaches 23 may continue past midnight, so the next weekday is checked, with
		// Saturday wrapping to Sunday. If that day has no hours, or its first hour is not 0, the
		// result is midnight, date + 24 hours.
		if( 尾值>=23 )
		{
			var 下一天 = (DayOfWeek)(((int)time.DayOfWeek + 1)% 7);
			时间列表.Clear();
			foreach( var item in 开放时间 )
			{
				if( 下一天 != item.开放日 )
				{
					continue;
				}
				时间列表.Add( item.开放UTC小时 );
			}
			if(时间列表.Count ==0)
			{
				return time.Date.AddHours(尾值 + 1);
			}
			时间列表.Sort();
			// The next day is counted from hour 0: hours {0, 1, 5} stop at 1, giving 02:00 the
			// next day. Only one following day is examined.
			if( 时间列表[0]==0 )
			{
				尾值 = -1;
				foreach( var 值 in 时间列表 )
				{
					if( 值==尾值+1 )
					{
						尾值 = 值;
					}
					else
					{
						break;
					}
				}
				return time.Date.AddHours( 尾值 + 1 + 24 );
			}
		}
		return time.Date.AddHours( 尾值 + 1 );
	}

	/// <summary>
	/// Places each entry in t's own week, counted from the Sunday at or before t, and moves it one
	/// week on if it is earlier than t. It then keeps the earliest slot. Example: with t on
	/// Wednesday at 10:00 and entries for Monday 20 and Thursday 20, Monday moves to next week and
	/// Thursday 20:00 of this week wins. A slot equal to t returns t itself.
	/// </summary>
	public DateTime 下轮开启时间( DateTime t )
	{
		var sunday = t.Date - TimeSpan.FromDays( ( int )t.DayOfWeek );
		// Used as the result when no entry is earlier; an empty 开放时间 returns t plus seven days.
		var ret = t.AddDays( 7f );
		foreach( var item in 开放时间 )
		{
			var time = sunday;
			time += TimeSpan.FromDays( ( int )item.开放日 );
			time += TimeSpan.FromHours( item.开放UTC小时 );
			if( time < t )
			{
				time += TimeSpan.FromDays( 7f );
			}
			if( time < ret )
			{
				ret = time;
			}
		}
		return ret;
	}
}

[ProtoContract]
[Serializable]
public class 联赛开放时间设定item
{
	/// <summary>
	/// Sunday is 0 in DayOfWeek, which 下轮开启时间 relies on when it adds this day number to the week's
	/// Sunday.
	/// </summary>
	[ProtoMember( 1 )]
	public DayOfWeek 开放日;
	[ProtoMember( 2 )]
	public int 开放UTC小时;
}

[ProtoContract]
[Serializable]
public class 开放时间设定
{
	[ProtoMember( 1 )]
	public int 初次开放UTC时间;
	[ProtoMember( 2 )]
	public double 间隔分钟数 = 2*60;
	[ProtoMember( 3 )]
	public double 开放分钟数 = 60;
}

/// <summary>
/// Tags run from 传说 (1) to 普通 (4), the reverse of the 0-to-3 index order used by Get and the
/// indexer, so a tag number is not an index.
/// </summary>
[ProtoContract]
[Serializable]
public class RarityWeight
{
	[ProtoMember( 1 )]
	public int 传说;
	[ProtoMember( 2 )]
	public int 史诗;
	[ProtoMember( 3 )]
	public int 稀有;
	[ProtoMember( 4 )]
	public int 普通;

	/// <summary>
	/// Sum of the four values; for example, the combat-power defaults give 10 + 30 + 60 + 100 =
	/// 200.
	/// </summary>
	public int Total
	{
		get{ return 传说 + 史诗 + 稀有 + 普通; }
	}

	/// <summary>
	/// Any value outside 0 to 3, including a negative one, falls back to 普通 instead of throwing.
	/// The indexer below uses the same mapping.
	/// </summary>
	public int Get(int 稀有度)
	{
		switch(稀有度)
		{
			case 0:return 普通;
			case 1:return 稀有;
			case 2: return 史诗;
			case 3: return 传说;
			default: return 普通;
		}
	}

	public int this[int index]
	{
		get
		{
			switch (index)
			{
				case 0: return 普通;
				case 1: return 稀有;
				case 2: return 史诗;
				case 3: return 传说;
				default: return 普通;
			}
		}
	}
}

[ProtoContract]
[Serializable]
public class CardConfig
{
	[ProtoMember( 1 )]
	public int 第一张;
	[ProtoMember( 2 )]
	public int 第二张;
	[ProtoMember( 3 )]
	public int 第三张;
	[ProtoMember( 4 )]
	public int 第四张;
	[ProtoMember( 5 )]
	public int 第五张;

	/// <summary>
	/// Sets all five slots to the same value; MiscGameData.初始化默认数据 calls it once for each starter
	/// pack.
	/// </summary>
	internal void 初始化默认数据()
	{
		第一张 = 1001;
		第二张 = 1001;
		第三张 = 1001;
		第四张 = 1001;
		第五张 = 1001;
	}

}
