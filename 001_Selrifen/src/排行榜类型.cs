/// <summary>
/// Four ranking boards; an unset value defaults to 段位排行榜.
/// </summary>
public enum 排行榜类型
{
	段位排行榜,
	金库排行榜,
	周赛排行榜,
	拳赛排行榜
}
