public enum 匹配类型枚举
{
    正常发现,
    积分赛
}
