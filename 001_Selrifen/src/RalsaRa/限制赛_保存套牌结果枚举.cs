namespace RalsaRa
{
    public enum 限制赛_保存套牌结果枚举
    {
    }
}
