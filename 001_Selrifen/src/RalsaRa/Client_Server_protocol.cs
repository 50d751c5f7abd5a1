/*
 * Declares the protobuf-net message contracts that client and server exchange. They cover login
 * and registration, decks, card packs, single cards, the black market, rankings, task rewards,
 * mail, expedition, weekly tournament and GM results. Each class is a plain data holder whose
 * [ProtoMember] fields are written on the wire under their tag numbers, while fields without that
 * attribute stay local to the process that sets them. Every class has a parameterless constructor,
 * explicit or implicit, which protobuf-net uses by default to create the instance before filling
 * fields. The convenience constructors only copy arguments into fields. The generic ProtoMsg
 * wrappers let two or three such messages travel as one payload.
 */
using System;
using RalsaRa;
using ProtoBuf;
using UnityEngine;
using System.Collections.Generic;

	#region 消息_PVE关卡结果
	[ProtoContract]
	public class PVE关卡结果
	{
		/// <summary>
		/// The tag number, not the field name, identifies a value on the wire. A field can be
		/// renamed freely, but changing or reusing a number breaks decoding against the other side.
		/// </summary>
		[ProtoMember(1)]
		public bool 是否获胜;
		[ProtoMember(2)]
		public int 战役ID;
		[ProtoMember(3)]
		public int 关卡ID;

		public PVE关卡结果()
		{
			
		}
	}
	#endregion
	#region
	[ProtoContract]
	public class OpenTime
	{
		[ProtoMember(1)]
		public string StartTime;
		[ProtoMember(2)]
		public string EndTime;
	}
	[ProtoContract]
	public class 消息_查询PVP开放时间结果
	{
		/// <summary>
		/// DateTime is not a native protobuf scalar. protobuf-net writes it in its own encoding, so
		/// both ends must read it with protobuf-net.
		/// </summary>
		[ProtoMember(1)]
		public DateTime 服务器开放时间;
		/// <summary>
		/// The initializer runs in the parameterless constructor that protobuf-net calls. A message
		/// that carries no time slots therefore arrives with an empty list rather than null.
		/// </summary>
		[ProtoMember(2)]
		public List<OpenTime> 开放日PVP时间段=new List<OpenTime>();
		[ProtoMember(3)]
		public List<OpenTime> 平日PVP时间段 = new List<OpenTime>();

		public 消息_查询PVP开放时间结果()
		{
			
		}
	}
	#endregion
	#region
	/// <summary>
	/// 请求挑战远征星海结果
	/// </summary>
	[ProtoContract]
	public class 消息_请求挑战远征星海结果
	{
		[ProtoMember(1)]
		public int 结果;
		[ProtoMember(2)]
		public int 战役编号;//第几批次
		[ProtoMember(3)]
		public int 关卡编号;//第几关

		public 消息_请求挑战远征星海结果()
		{

		}
		/// <summary>
		/// Only sets the result code, so 战役编号 and 关卡编号 stay 0.
		/// </summary>
		public 消息_请求挑战远征星海结果(int result)
		{
			this.结果 = result;
		}
		public 消息_请求挑战远征星海结果(int result,int battle, int 关卡)
		{
			this.结果 = result;
			this.战役编号 = battle;
			this.关卡编号 = 关卡;

		}
	}
	#endregion
	#region 消息_周赛战斗结果
	[ProtoContract]
	public class 消息_周赛战斗结果
	{
		[ProtoMember(1)]
		public bool 获胜;
		[ProtoMember(2)]
		public List<int> 淘汰种族;
		[ProtoMember(3)]
		public int 复活种族;
		/// <summary>
		/// A negative race argument means "none" and is not added. For example, win=true, 种族1=3,
		/// 种族2=-1 gives 淘汰种族=[3]. 复活种族 is always set to -1 here.
		/// </summary>
		public 消息_周赛战斗结果(bool win, int 种族1, int 种族2)
		{
			获胜 = win;
			淘汰种族 = new List<int>();
			if (种族1 >= 0)
				淘汰种族.Add(种族1);
			if (种族2 >= 0)
				淘汰种族.Add(种族2);
			复活种族 = -1;
		}
		/// <summary>
		/// Leaves 淘汰种族 null and 复活种族 0. Protobuf writes nothing for an empty list, so a result
		/// built with no eliminated races decodes with 淘汰种族 null, not an empty list.
		/// </summary>
		public 消息_周赛战斗结果()
		{
			
		}
	}
	#endregion
	#region 消息_限制赛魔盒结果
	[ProtoContract]
	public class 限制赛_魔盒结果
	{
		[ProtoMember(1)]
		public 限制赛_开启魔盒结果枚举 结果;
		[ProtoMember(2)]
		public List<int> 新卡牌;
		[ProtoMember(3)]
		public int 下包种族预测;
		public 限制赛_魔盒结果()
		{
			
		}
	}

	#endregion
	#region 消息_好玩积分排名列表数据
	/// <summary>
	/// Also marked System.Serializable, so Unity's own serializer can store ranking rows as well as
	/// protobuf-net.
	/// </summary>
	[ProtoContract][System.Serializable]
	public class 排行榜
	{
		[ProtoMember(1)]
		public int 排名;
		[ProtoMember(2)]
		public ulong 玩家ID;
		[ProtoMember(3)]
		public int 排名变化;
		[ProtoMember(4)]
		public string 姓名;
		[ProtoMember(5)]
		public int 段位;
		public 排行榜()
		{
			
		}
		/// <summary>
		/// change defaults to 0 when the caller gives no rank movement.
		/// </summary>
		public 排行榜(int rank, ulong ID, string name, int grade, int change = 0)
		{
			排名 = rank;
			玩家ID = ID;
			排名变化 = change;
			姓名 = name;
			段位 = grade;
		}
	}
	#endregion
	#region 登陆信息
	//登录验证
	[ProtoContract]
	public class 登录验证信息
	{
		[ProtoMember(1)]
		public string 账号;
		[ProtoMember(2)]
		public string 密码;
		[ProtoMember(3)]
		public int 注册所在区域;
		[ProtoMember(4)]
		public long IPID;//将ip转换为int型 用于反作弊,账号创建时生成后台,登录时重新生成 中途切换通道/当ip不在限制区域时才生成												
		[ProtoMember(5)]
		public string 渠道;//账号通道
		[ProtoMember(6)]
		public string 安卓id;
		[ProtoMember(7)]
		public string IOSid;
		[ProtoMember(8)]
		public string 国家;
		[ProtoMember(9)]
		public string 语言;
		[ProtoMember(10)]
		public string 设备平台;
		[ProtoMember(11)]
		public string 系统版本号;
		[ProtoMember(12)]
		public string 设备型号;

		public 登录验证信息()
		{
			
		}
		/// <summary>
		/// Arguments map to fields in declaration order. All twelve must be passed, and null
		/// strings are stored as given.
		/// </summary>
		public 登录验证信息(string name, string pw, int area, long ip, string channel, string andorid, string ios, string ctry, string lan, string dev, string sys, string devtype )
		{
			账号 = name;
			密码 = pw;
			注册所在区域 = area;
			IPID = ip;
			渠道 = channel;
			安卓id = andorid;
			IOSid = ios;
			国家 = ctry;
			语言 = lan;
			设备平台 = dev;
			系统版本号 = sys;
			设备型号 =devtype;

		}
	}
	#endregion
	#region 进入战场信息
	[ProtoContract]
	public class BattleInitData
	{
		[ProtoMember(1)]
		public int 战斗类型;
		[ProtoMember(2)]
		public int 战斗关卡;
		[ProtoMember(3)]
		public string 对手名称;
	}
	#endregion
	#region mjp
	/// <summary>
	/// Only 名称 (tag 1) and Deck (tag 2) are serialized. On the receiving side GroupId, Race1Num,
	/// Race2Num, 可用 and 战斗力 come back as 0/false, and 种族1/种族2 come back as -1 from their
	/// initializers.
	/// </summary>
	[ProtoContract][System.Serializable]
	public class 套牌
	{
		[ProtoMember(1)]
		public string 名称;
		public long GroupId;
		[ProtoMember(2)]
		public List<int> Deck=new List<int>();
		public int 种族1=-1;
		public int 种族2=-1;
		public int Race1Num;
		public int Race2Num;
		public bool 可用;
		public int 战斗力;

		public 套牌()
		{

		}
		/// <summary>
		/// Builds a deck from a 固定套牌, taking only its name and a new list of its card
		/// configuration. Races stay -1 and GroupId stays 0.
		/// </summary>
		public 套牌(固定套牌 初始套牌)
		{
			this.名称 = 初始套牌.套牌名;
			this.Deck= new List<int>(初始套牌.玩家套牌配置);
		}
		/// <summary>
		/// Copies every field, serialized or not. Deck gets a new list, so adding or removing cards
		/// in the copy does not change the source deck.
		/// </summary>
		public 套牌(套牌 ro套牌)
		{
			this.GroupId = ro套牌.GroupId;
			this.名称 = ro套牌.名称;
			this.Deck = new List<int>(ro套牌.Deck);
			this.种族1 = ro套牌.种族1;
			this.种族2 = ro套牌.种族2;
			this.Race1Num = ro套牌.Race1Num;
			this.Race2Num = ro套牌.Race2Num;
			this.可用 = ro套牌.可用;
			this.战斗力 = ro套牌.战斗力;
		}
	}
	#endregion
	#region 添加GM 命令抽取加强包,种族以及成就
	[ProtoContract]
	public class GM命令执行结果

	{
		[ProtoMember(1)]
		public GM命令执行结果枚举 GM执行类型;
		[ProtoMember(2)]
		public 领取结果 结果;
		public GM命令执行结果(GM命令执行结果枚举 类型, 领取结果 result)
		{
			this.GM执行类型 = 类型;
			this.结果 = result;
		}
		public GM命令执行结果()
		{
		}
	}
	#endregion
	#region 玩家头像激活
	/// <summary>
	/// 玩家激活头像
	/// </summary>
	[ProtoContract]
	public class 消息_激活头像
	{
		[ProtoMember(1)]
		public int 头像ID;
		[ProtoMember(2)]
		public DateTime 到期时间;
		[ProtoMember(3)]
		public bool 永久;
		public 消息_激活头像()
		{

		}
		public 消息_激活头像(int id, DateTime time)
		{
			this.头像ID = id;
			this.到期时间 = time;
		}
	}
	#endregion
	#region 消息_邮件发放
namespace RalsaRa{
	/// <summary>
	/// 新邮件
	/// </summary>
	[ProtoContract]
	public class MailData
	{
		[ProtoMember(1)]
		public long 邮件id;
		[ProtoMember(2)]
		public string 发送者;
		[ProtoMember(3)]
		public string 标题;//邮件标题
		[ProtoMember(4)]
		public string 主体;//邮件正文
		[ProtoMember(5)]
		public string 附件;//邮件附件
		[ProtoMember(6)]
		public string 目标;//邮件接收者
		[ProtoMember(7)]
		public bool 已读;//邮件已读标记
		[ProtoMember(8)]
		public bool 已领取;//邮件已领取标记
		[ProtoMember(9)]
		public bool 已删除;//邮件已删除标记

		[ProtoMember(10)]
		public DateTime 过期时间;//邮件到期时间
		[ProtoMember(11)]
		public DateTime 创建时间;//邮件创建时间
		[ProtoMember(12)]
		public string 参数;
		public MailData()
		{

		}
		public MailData(long id, string sender, string title, string content, string attach, string tars, DateTime deadline, DateTime createtime, string param)
		{
			邮件id = id;
			发送者 = sender;
			标题 = title;
			主体 = content;
			附件 = attach;
			目标 = tars;
			过期时间 = deadline;
			创建时间 = createtime;
			参数 = param;
		}
	}
}
	#endregion
	#region 消息_远征星海结果
	[ProtoContract]
	public class 消息_远征星海结果
	{
		[ProtoMember(1)]
		public bool 是否获胜;
		[ProtoMember(2)]
		public int 奖励数量;
		[ProtoMember(3)]
		public int 星海批次;
		[ProtoMember(4)]
		public int 失败种族1;
		[ProtoMember(5)]
		public int 失败种族2;
		public 消息_远征星海结果()
		{
			
		}
	}
	#endregion
	#region 消息_赛事受利奖励
	[ProtoContract]
	public class 消息_赛事胜利奖励
	{
		[ProtoMember(1)]
		public int 奖励数量;
		[ProtoMember(2)]
		public bool 是否获胜;
		[ProtoMember(3)]
		public int 剩余负场;
		[ProtoMember(4)]
		public 奖励类型 关卡奖励类型;
		[ProtoMember(5)]
		public int 赛事编号;
		[ProtoMember(6)]
		public int 已胜利场次;

		public 消息_赛事胜利奖励()
		{
			
		}
	}
	#endregion
	#region
	/// <summary>
	/// 进入远征星海结果
	/// </summary>
	[ProtoContract]
	public class 消息_请求进入远征星海结果
	{
		[ProtoMember(1)]
		public int 结果;
		[ProtoMember(2)]
		public List<int> 无法使用种族;
		[ProtoMember(3)]
		public List<int> 已通关关卡编号;
		[ProtoMember(4)]
		public List<活动特殊关卡> 关卡列表;

		public 消息_请求进入远征星海结果()
		{

		}
		public 消息_请求进入远征星海结果(int result, List<int> 无法使用, List<int> 已通关, List<活动特殊关卡> 关卡)
		{
			this.结果 = result;
			this.无法使用种族 = 无法使用;
			this.已通关关卡编号 = 已通关;
			this.关卡列表 = 关卡;
		}
	}
	#endregion
	#region 玩家使用方案
	[ProtoContract]
	public class 卡牌使用方案
	{
		/// <summary>
		/// Tags need not follow declaration order. 卡牌ID uses tag 6, though it is declared first.
		/// </summary>
		[ProtoMember(6)]
		public int 卡牌ID;
		[ProtoMember(1)]
		public int 卡牌guID;
		[ProtoMember(2)]
		public int 使用回合;
		[ProtoMember(3)]
		public int 位置X;
		[ProtoMember(4)]
		public int 位置Y;
		/// <summary>
		/// Per the field comment, false is the position kind and true the ID kind.
		/// </summary>
		[ProtoMember(5)]
		public bool 单位类型;//0位置类型 1ID类型
		public 卡牌使用方案()
		{
			
		}
		public 卡牌使用方案(int ID ,int GUID, int 回合, int X, int Y, bool 是单位类型)
		{
			this.卡牌ID = ID;
			this.卡牌guID = GUID;
			this.使用回合 = 回合;
			this.位置X = X;
			this.位置Y = Y;
			this.单位类型 = 是单位类型;
		}
	}
	#endregion
	#region 消息_军营_操作套牌
	/// <summary>
	/// 保存套牌相关信息结果
	/// </summary>
	[ProtoContract]
	public class 消息_保存套牌相关信息结果
	{
		[ProtoMember(1)]
		public 结果信息 结果;
		[ProtoMember(2)]
		public 套牌 deckInfo;
		[ProtoMember(3)]
		public int deckIndex;
		public 消息_保存套牌相关信息结果()
		{

		}
		

		/// <summary>
		/// Overloads set only the fields they take. Any unset deckIndex stays 0 and any unset
		/// deckInfo stays null.
		/// </summary>
		public 消息_保存套牌相关信息结果(结果信息 result, 套牌 temp)
		{
			this.结果 = result;
			this.deckInfo = temp;
		}
		public 消息_保存套牌相关信息结果(结果信息 result)
		{
			this.结果 = result;
		}
		public 消息_保存套牌相关信息结果(结果信息 result, int index)
		{
			this.结果 = result;
			this.deckIndex = index;
		}
		public 消息_保存套牌相关信息结果(结果信息 result,套牌 temp,int index)
		{
			this.结果 = result;
			this.deckIndex = index;
			this.deckInfo = temp;
		}
	}
	/// <summary>
	/// 修改套牌名
	/// </summary>
	[ProtoContract]
	public class 消息_修改套牌名
	{
		[ProtoMember(1)]
		public string 套牌名;
		[ProtoMember(2)]
		public int 套牌索引值;
		public 消息_修改套牌名()
		{

		}
		public 消息_修改套牌名(string text, int index)
		{
			this.套牌名 = text;
			this.套牌索引值 = index;
		}
	}
	/// <summary>
	/// 保存当前套牌
	/// </summary>
	[ProtoContract]
	public class 消息_保存当前套牌
	{
		[ProtoMember(1)]
		public int 套牌索引值;
		[ProtoMember(2)]
		public 套牌 Deck;
		public 消息_保存当前套牌()
		{

		}
		/// <summary>
		/// Leaves Deck null, so only the index is sent.
		/// </summary>
		public 消息_保存当前套牌(int index)
		{
			this.套牌索引值 = index;
		}
	}
	#endregion
	#region GM功能
	[ProtoContract]
	public class 消息_临时加钱
	{
		[ProtoMember(1)]
		public int coin;
		[ProtoMember(2)]
		public int diamond;
		[ProtoMember(3)]
		public int crystal;
		public 消息_临时加钱()
		{

		}
		public 消息_临时加钱(int addCoin,int addDiamond,int addCrystal)
		{
			this.coin = addCoin;
			this.diamond = addDiamond;
			this.crystal = addCrystal;
		}
	}
	#endregion
	#region 进入卡包购买界面
	[ProtoContract]
	public class 消息_进入卡包购买
	{
		/// <summary>
		/// protobuf-net omits zero-valued fields by default. If a sender sets this to 0, nothing is
		/// written and the receiver's initializer gives 1.
		/// </summary>
		[ProtoMember(1)]
		public int 进入卡包购买=1;
		public 消息_进入卡包购买()
		{
			
		}
		public 消息_进入卡包购买(int index)
		{
			this.进入卡包购买 = index;
		}
	}
	[ProtoContract]
	public class 消息_进入卡包购买结果
	{
		[ProtoMember(1)]
		public int Coin;
		[ProtoMember(2)]
		public int Diamond;
		[ProtoMember(3)]
		public int 结果;
		[ProtoMember(4)]
		public int PackDiamond;
		[ProtoMember(5)]
		public int PackCoin;
		[ProtoMember(6)]
		public List<int> cardList=new List<int>();

		public 消息_进入卡包购买结果()
		{
			
		}
		/// <summary>
		/// The result enum is stored as its int value. PackDiamond and PackCoin are not set here
		/// and stay 0.
		/// </summary>
		public 消息_进入卡包购买结果(int coin,int diamond,RalsaRa.结果信息 result, List<int> packList)
		{
			this.Coin = coin;
			this.Diamond = diamond;
			// The cast keeps the field an int on the wire. Readers must cast back to 结果信息 to
			// compare.
			this.结果 = (int)result;
			// Stores the caller's list itself, not a copy.
			this.cardList = packList;
		}
	}
	#endregion
	#region 购买卡包信息
	[ProtoContract]
	public class 消息_购买卡包
	{
		[ProtoMember(1)]
		public int 购买卡包索引;
		[ProtoMember(2)]
		public int 卡包花费金币;
		[ProtoMember(3)]
		public int 卡包花费钻石;
		[ProtoMember(4)]
		public string 卡包版本;
		[ProtoMember(5)]
		public bool 是否免费购买;
		public 消息_购买卡包()
		{
			
		}
		public 消息_购买卡包(string version,int index,int coin,int diamond,bool isFree=false)
		{
			this.卡包版本 = version;
			this.购买卡包索引 = index;
			this.卡包花费金币 = coin;
			this.卡包花费钻石 = diamond;
			this.是否免费购买 = isFree;
		}
	}
	#endregion
	#region 单卡购买
	[ProtoContract]
	public class 消息_购买单卡
	{
		[ProtoMember(1)]
		public int cardIndex;
		[ProtoMember(2)]
		public int cardId;
		public 消息_购买单卡()
		{
			
		}
		public 消息_购买单卡(int index,int id)
		{
			this.cardIndex = index;
			this.cardId = id;
		}
	}
	#endregion
	#region 单卡刷新钻石数量
	[ProtoContract]
	public class 消息_查询刷新钻石结果
	{
		[ProtoMember(1)]
		public int diamond;
		[ProtoMember(2)]
		public int playerDiamond;
		public 消息_查询刷新钻石结果()
		{
			
		}
		public 消息_查询刷新钻石结果(int refreshDiamond,int Diamond)
		{
			this.diamond = refreshDiamond;
			this.playerDiamond = Diamond;
		}
	}
	#endregion
	#region 购买单卡结果
	[ProtoContract]
	public class 消息_购买单卡结果
	{
		[ProtoMember(1)]
		public int index;
		[ProtoMember(2)]
		public 购买单卡结果枚举 结果;
		public 消息_购买单卡结果()
		{
			
		}
	}
	#endregion
	#region 购买卡包失败
	/// <summary>
	/// 购买卡包
	/// </summary>
	[ProtoContract]
	public class 消息_购买卡包请求
	{
		[ProtoMember(1)]
		public int 购买卡包ID;
		[ProtoMember(2)]
		public int 本日付费购买此卡包次数;
		public 消息_购买卡包请求()
		{
			
		}
	}
	/// <summary>
	/// 购买卡包结果
	/// </summary>
	[ProtoContract]
	public class 消息_购买卡包结果
	{
		[ProtoMember(2)]
		public 购买卡包结果枚举 结果;
		[ProtoMember(3)]
		public int 购买卡包ID;
		[ProtoMember(4)]
		public int 本日付费购买此卡包次数;
		/// <summary>
		/// cardPack carries tag 1, though it is declared after tags 2 to 4.
		/// </summary>
		[ProtoMember(1)]
		public List<int> cardPack=new List<int>();
		public 消息_购买卡包结果()
		{
			
		}
	}
	#endregion
	#region 黑市消息体
	[ProtoContract]
	public class 消息_进入黑市商店结果
	{
		[ProtoMember(1)]
		public int Crystal;
		[ProtoMember(2)]
		public int RefreshDiamond;
		/// <summary>
		/// RefreshCards and CardRecord are arrays that the constructor stores by reference. A null
		/// array is not written, so it decodes as null.
		/// </summary>
		[ProtoMember(3)]
		public int[] RefreshCards;
		[ProtoMember(5)]
		public bool[] CardRecord;
		/// <summary>
		/// TimeSpan is encoded by protobuf-net in its own format, as with DateTime. The refresh
		/// result below sends an int RefreshFlag instead.
		/// </summary>
		[ProtoMember(4)]
		public TimeSpan RefreshSpan;
		public 消息_进入黑市商店结果()
		{
			
		}
		public 消息_进入黑市商店结果(int playerCrystal, int refreshDiamond, int[] tempList,bool[] records, TimeSpan tempFlag)
		{
			this.Crystal = playerCrystal;
			this.RefreshDiamond = refreshDiamond;
			this.RefreshCards = tempList;
			this.CardRecord = records;
			this.RefreshSpan = tempFlag;
		}
	}
	[ProtoContract]
	public class 消息_刷新黑市商店结果
	{
		[ProtoMember(1)]
		public int Crystal;
		[ProtoMember(2)]
		public int RefreshDiamond;
		[ProtoMember(3)]
		public int[] RefreshCards;
		[ProtoMember(4)]
		public int RefreshFlag;
		[ProtoMember(5)]
		public int 结果;
		public 消息_刷新黑市商店结果()
		{
			
		}
		public 消息_刷新黑市商店结果(int playerCrystal,int refreshDiamond,int[] tempList,int tempFlag,结果信息 result)
		{
			this.Crystal = playerCrystal;
			this.RefreshDiamond = refreshDiamond;
			this.RefreshCards = tempList;
			this.RefreshFlag = tempFlag;
			// Same enum-to-int conversion as in 消息_进入卡包购买结果.
			this.结果 = (int)result;
		}
	}
	#endregion
	#region 排行榜消息体

	#region 1 . 查询排行榜
	[ProtoContract]
	public class 消息_查询排行榜
	{
		[ProtoMember(1)]
		public int titleIndex;//一级标题 0 玩家排名 1 队伍排名
		[ProtoMember(2)]
		public int secondIndex;//二级 0 等级排名 1 队伍排名
		public 消息_查询排行榜()
		{
			
		}
		public 消息_查询排行榜(int title,int second)
		{
			this.titleIndex = title;
			this.secondIndex = second;
		}
	}
	/// <summary>
	/// Has no ProtoContract or ProtoMember attributes, so protobuf-net cannot serialize it as
	/// declared. It is a plain in-process holder.
	/// </summary>
	public class playerRankInfo
	{
		public int playerID;
		public string playerName;
		public int playerRankNow;
		public int changeRankNum;
		public int RankNum;
	}
	#endregion
	#region 2 . 查询排行榜结果
	[ProtoContract]
	public class 消息_查询排行榜结果
	{
		[ProtoMember(1)]
		public 排行榜 playerRank;
		[ProtoMember(2)]
		public List<排行榜> playerRankList = new List<排行榜>();
		public 消息_查询排行榜结果()
		{
			
		}
		public 消息_查询排行榜结果(排行榜 player, List<排行榜> tempList)
		{
			playerRank = player;
			playerRankList = tempList;
		}
	}
	#endregion
	#endregion
	#region 领取任务奖励
	/// <summary>
	/// 请求领取奖励
	/// </summary>
	[ProtoContract]
	public class 消息_领取任务奖励
	{
		[ProtoMember(1)]
		public 任务枚举 任务编号;
		[ProtoMember(2)]
		public int taskIndex;
		public 消息_领取任务奖励()
		{
			
		}
		public 消息_领取任务奖励(任务枚举 id,int index)
		{
			this.任务编号 = id;
			this.taskIndex = index;
		}
	}
	/// <summary>
	/// 领取奖励结果
	/// </summary>
	[ProtoContract]
	public class 消息_领取任务奖励结果
	{
		[ProtoMember(1)]
		public 结果信息 结果;
		[ProtoMember(2)]
		public 奖励类型 奖励;
		[ProtoMember(3)]
		public int 奖励数量;
		[ProtoMember(4)]
		public string 奖励名;
		[ProtoMember(5)]
		public int 解锁卡包ID;
		[ProtoMember(6)]
		public int 解锁卡包数量;
		[ProtoMember(7)]
		public int CardId;
		public 消息_领取任务奖励结果()
		{
			
		}
		public 消息_领取任务奖励结果(结果信息 result)
		{
			this.结果 = result;
		}
		/// <summary>
		/// Optional arguments default to packIndex -1, packNum 0 and id 0. A reward with no pack to
		/// unlock therefore carries 解锁卡包ID -1.
		/// </summary>
		public 消息_领取任务奖励结果(结果信息 result,奖励类型 reward,int num,string name,int packIndex=-1,int packNum=0,int id=0)
		{
			this.结果 = result;
			this.奖励 = reward;
			this.奖励数量 = num;
			this.奖励名 = name;
			this.解锁卡包ID = packIndex;
			this.解锁卡包数量 = packNum;
			this.CardId = id;
		}
	}
	#endregion
	#region 账号相关
	/// <summary>
	/// 修改密码结果
	/// </summary>
	[ProtoContract]
	public class 消息_密码修改结果
	{
		[ProtoMember(1)]
		public string 账号;
		[ProtoMember(2)]
		public 密码修改结果 结果;
		[ProtoMember(3)]
		public string 新密码;
	}
	/// <summary>
	/// 修改密码请求
	/// </summary>
	[ProtoContract]
	public class 消息_密码修改请求
	{
		[ProtoMember(1)]
		public string 账号;
		[ProtoMember(2)]
		public string 新密码;
		[ProtoMember(3)]
		public int 验证码;
		[ProtoMember(4)]
		public long IPID;
	}
	/// <summary>
	/// 账号注册
	/// </summary>
	[ProtoContract]
	public class 消息_账号注册
	{
		[ProtoMember(1)]
		public string 账号;
		[ProtoMember(2)]
		public string 密码;
		[ProtoMember(3)]
		public string 电子邮件;
		[ProtoMember(4)]
		public int 注册所在区域;
		[ProtoMember(5)]
		public long IPID;//将ip转换为int型 用于反作弊,账号创建时生成后台,登录时重新生成 中途切换通道/当ip不在限制区域时才生成	
	}
	/// <summary>
	/// 账号登录
	/// </summary>
	[ProtoContract]
	public class 消息_账号登录
	{
		[ProtoMember(1)]
		public string 账号;
		[ProtoMember(2)]
		public string 密码;
		/// <summary>
		/// Tag 3 is not used here. Tags 4 to 14 follow on from 密码 at tag 2.
		/// </summary>
		[ProtoMember(4)]
		public int 游戏大版本号;
		[ProtoMember(5)]
		public int 游戏中版本号;
		[ProtoMember(6)]
		public int 游戏小版本号;
		[ProtoMember(7)]
		public string 渠道;
		[ProtoMember(8)]
		public string Android_ID;
		[ProtoMember(9)]
		public string IOS_ID;
		[ProtoMember(10)]
		public string 国家;
		[ProtoMember(11)]
		public string 语言;
		[ProtoMember(12)]
		public string 设备平台;
		[ProtoMember(13)]
		public string 系统版本号;
		[ProtoMember(14)]
		public string 设备型号;
		/// <summary>
		/// No ProtoMember attribute, so IP is never sent. Any value exists only where it was
		/// assigned locally.
		/// </summary>
		public string IP; 
			
	}
	/// <summary>
	/// 好玩平台登录
	/// </summary>
	[ProtoContract]
	public class 消息_好玩平台登录
	{
		[ProtoMember(1)]
		public string token;
		[ProtoMember(2)]
		public int 游戏大版本号;
		[ProtoMember(3)]
		public int 游戏中版本号;
		[ProtoMember(4)]
		public int 游戏小版本号;
	}
	/// <summary>
	/// 创建角色结果
	/// </summary>
	[ProtoContract]
	public class 消息_创建角色结果
	{
		[ProtoMember(1)]
		public 创建角色结果枚举 创建结果;
		[ProtoMember(2)]
		public ulong 玩家ID;
		[ProtoMember(3)]
		public string 玩家名称;
		[ProtoMember(4)]
		public string 邮件地址;
	}
	#endregion

	#region MyRegion
	[ProtoContract]
	public class toPcMsg
	{
		/// <summary>
		/// Holds an already-serialized payload as raw bytes, sent together with a player ID and a
		/// MsgType value.
		/// </summary>
		[ProtoMember(1)]
		public byte[] msg;
		[ProtoMember(2)]
		public ulong playerID;
		[ProtoMember(3)]
		public MsgType type;

		public toPcMsg()
		{
		}

		/// <summary>
		/// topc is stored as playerID. The byte array is kept by reference, not copied.
		/// </summary>
		public toPcMsg(byte[] msg1,ulong topc,MsgType t)
		{
			this.msg = msg1;
			this.playerID = topc;
			this.type = t;


		}
	}
	#endregion
	/// <summary>
	/// Generic pair wrapper that sends two values under tags 1 and 2 in one message. T and T1 must
	/// themselves be types protobuf-net can serialize.
	/// </summary>
	[ProtoContract]
	public class ProtoMsg<T, T1>
	{
		[ProtoMember(1)]
		public T m1;
		[ProtoMember(2)]
		public T1 m2;
		public ProtoMsg()
		{
		}

		public ProtoMsg(T msg1, T1 msg2)
		{
			this.m1 = msg1;
			this.m2 = msg2;
		}
	}

    /// <summary>
    /// Three-value variant of the wrapper, using tags 1 to 3. It is a separate class chosen by the
    /// number of type arguments.
    /// </summary>
    [ProtoContract]
    public class ProtoMsg<T, T1,T2>
    {
        [ProtoMember(1)]
        public T m1;
        [ProtoMember(2)]
        public T1 m2;
        [ProtoMember(3)]
        public T2 m3;
        public ProtoMsg()
        {
        }

        public ProtoMsg(T msg1, T1 msg2,T2 msg3)
        {
            this.m1 = msg1;
            this.m2 = msg2;
            this.m3 = msg3;
        }
    }
