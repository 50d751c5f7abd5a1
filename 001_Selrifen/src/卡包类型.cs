namespace Ecs
{
    public enum 卡包类型
    {
    }
}
