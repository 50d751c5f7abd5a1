public enum 重连情况枚举
{
    None,
    战斗掉线重连,
}
