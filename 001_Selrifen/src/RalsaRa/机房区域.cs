namespace RalsaRa
{
    public enum 机房区域
    {
    }
}
