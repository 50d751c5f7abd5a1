namespace RalsaRa
{
    public enum 限制赛_开启魔盒结果枚举
    {
    }
}
