public enum 付费订单结果枚举
{
}
