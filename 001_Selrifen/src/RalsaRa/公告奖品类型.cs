namespace RalsaRa
{
    public enum 公告奖品类型
    {
        金币,
        粉尘,
        体力,
        卡牌,
    }
}
