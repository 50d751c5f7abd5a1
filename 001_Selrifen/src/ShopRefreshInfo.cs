/*
 * Plain mutable data holder with no behaviour; callers set and read its fields directly.
 */
using System.Collections.Generic;

public class ShopRefreshInfo
{
    public 购买位置 位置;
    public int RefreshTimes;
    public int NextRefreshTime;
    /// <summary>
    /// Starts as an empty list rather than null, so goods can be added at once.
    /// </summary>
    public List<GoodsInfo> Goods = new List<GoodsInfo>();
}
