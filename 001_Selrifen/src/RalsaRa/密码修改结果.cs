namespace RalsaRa
{
    public enum 密码修改结果
    {
    }
}
