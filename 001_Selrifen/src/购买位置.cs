public enum 购买位置
{
    粉尘商铺 = 1,
    粉尘秘店 = 2,
}
