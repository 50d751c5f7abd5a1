namespace RalsaRa
{
    public enum 创建角色结果枚举
    {
    }
}
