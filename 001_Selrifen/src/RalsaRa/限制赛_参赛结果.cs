namespace RalsaRa
{
    public enum 限制赛_参赛结果
    {
    }
}
