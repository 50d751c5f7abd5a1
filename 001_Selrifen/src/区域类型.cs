/// <summary>
/// 0 为不限区域
/// </summary>
public enum 区域类型
{
    我区域 = 1,
    敌区域 = 2,
}
