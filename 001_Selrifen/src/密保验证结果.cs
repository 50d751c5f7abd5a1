public enum 密保验证结果
{
}
