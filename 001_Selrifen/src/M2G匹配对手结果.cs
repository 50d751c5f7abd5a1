public enum M2G匹配对手结果
{
}
