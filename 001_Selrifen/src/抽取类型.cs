/// <summary>
/// The two pack kinds that can be opened; the default is 卡牌包.
/// </summary>
public enum 抽取类型
{
	卡牌包,
	碎片包
}
