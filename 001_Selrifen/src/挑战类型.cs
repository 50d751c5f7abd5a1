/// <summary>
/// Whether a challenge is 全服 or 私人; a default value means 全服.
/// </summary>
public enum 挑战类型
{
	全服,
	私人
}

/// <summary>
/// Possible challenge replies; 无 is zero, separate from both 成功 and 成功进入挑战.
/// </summary>
public enum 挑战结果
{
	无,
	成功,
	超时,
	对方不在线,
	挑战已经取消,
	应战者不正确,
	对方已下线,
	已经开始战斗,
	套牌不合法,
	已经在挑战中,
	对手不在线,
	成功进入挑战,
	服务器异常,
	挑战取消,
	对方已在挑战中,
	挑战被拒绝
}
