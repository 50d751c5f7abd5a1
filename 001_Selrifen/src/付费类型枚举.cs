public enum 付费类型枚举
{
    梅基的幻术盒,
}
