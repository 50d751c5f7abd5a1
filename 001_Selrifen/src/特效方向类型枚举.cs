public enum 特效方向类型枚举
{
    无,
    面向目标
}
