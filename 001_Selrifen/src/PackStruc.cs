/// <summary>
/// 卡包商店中一个卡包的信息
/// </summary>
public class PackStruc
{
    public T_cardshopBean cardBean;
    //已购买次数
    public int extractNum;
    public int curDiamondCost;
    public int curGoldCost;
}
