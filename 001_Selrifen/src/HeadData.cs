/// <summary>
/// 头像数据
/// </summary>
public class HeadData
{
    public T_headBean headCfg;
    //卡牌的种族、稀有度、费用,用于排序
    public int race;
    public int rarity;
    public int cost;
    public bool isHave;
    public bool isPermanent;
    //到期时间
    public long dateTime;
}
