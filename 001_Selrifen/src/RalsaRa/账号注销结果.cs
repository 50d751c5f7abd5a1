namespace RalsaRa
{
    public enum 账号注销结果
    {
        账号其他地方登录,
        账号被封禁,
        系统关闭,
        客户端无心跳,
    }
}
