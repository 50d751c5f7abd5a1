namespace RalsaRa
{
    public enum 结果信息
    {
    }
}
