/// <summary>
/// Pre-battle screen kinds with None as zero, adding 流星拳赛 beyond the screen list.
/// </summary>
public enum 战斗前页面类型
{
	None,
	娱乐赛,
	积分赛,
	PVE,
	金库,
	星海,
	周赛,
	流星拳赛,
	社区
}
