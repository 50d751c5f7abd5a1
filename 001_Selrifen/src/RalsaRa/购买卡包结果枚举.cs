namespace RalsaRa
{
    public enum 购买卡包结果枚举
    {
    }
}
