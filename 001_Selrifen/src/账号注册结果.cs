public enum 账号注册结果
{
}
