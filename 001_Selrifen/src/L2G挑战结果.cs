public enum L2G挑战结果
{
}
