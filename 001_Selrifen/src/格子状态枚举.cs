public enum 格子状态枚举
{
    正常,
    冰封
}
