public enum 宝箱类型
{
    普通,
}
