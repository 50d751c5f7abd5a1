namespace RalsaRa
{
    public enum 购买单卡结果枚举
    {
    }
}
