public enum 赛事类型
{
    远征星海,
    金库争夺
}
