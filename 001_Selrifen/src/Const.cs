/// <summary>
/// Declares shared enumerations: event kinds, payment modes, reward buff kinds, description kinds,
/// difficulty tiers and custom statistics event names.
/// </summary>
public enum EventType
{
	玩家赛事记录更新,
	远征星海数据更新,
	握手完毕,
	玩家数据更新,
	OnDisconnect,
	OnConnect,
	ConnectError,
	玩家状态更新,
	LoginOut,
	玩家选择卡组
}
/// <summary>
/// Members carry explicit integer values, so casting to int yields these fixed numbers, with 无 as
/// 0.
/// </summary>
public enum 付费模式
{
	//	应用外支付
	无 = 0,
	支付宝 = 1,
	微信 = 2,
	//应用内支付
	AppStore = 3,
}
public enum 奖励buff类型
{
	每日任务加buff = 0,
	彩蛋体力增加 = 1,
	所有金币加buff = 2,
	抽卡粉尘转换率加buff = 3,

}
public enum 描述类型
{
	金币 = 0,
	粉尘 = 1,
	新手包 = 2,
	启程包 = 3,
	专家包 = 4,
}
public enum 星海难度
{
	普通 = 0,
	噩梦 = 1,
	地狱 = 2,
}
public enum 自定义统计事件
{
	Register,
	BuyGoods,
	GoldVictory,//金币模式胜利
	GoldFailure,//金币模式失败
	OpenPackCount,
	RankPVP,//天梯模式
	GreenHandTask,
	GoldFight,//金币模式
	StarOcean,//星海
	StarFinish,//星海完成
	WeekTour,//周赛
	WeekVictory,//周赛
	AchievementFinish,//完成全部成就
	GetCard,//获取卡牌基于牌名
}
