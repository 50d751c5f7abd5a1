namespace RalsaRa
{
    public enum 公告查看结果
    {
        成功,
        已查看过该公告,
        无该公告ID,
        该公告已失效,
    }
}
