public enum 物资类型
{
}
