/// <summary>
/// Lists the selectable screens, numbered from zero, so a default value is 主界面.
/// </summary>
public enum 当前页面类型
{
	主界面,
	娱乐赛,
	积分赛,
	PVE,
	金库,
	星海,
	周赛
}
