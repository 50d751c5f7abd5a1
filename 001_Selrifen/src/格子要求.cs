/// <summary>
/// 0 为没有要求
/// </summary>
public enum 格子要求
{
    无单位 = 1,
    有单位 = 2,
}
