/// <summary>
/// Language keys of the random tips a loading text shows (TextAni Random mode picks 0..8).
/// </summary>
public enum TextAniContent
{
    加载提示1,
    加载提示2,
    加载提示3,
    加载提示4,
    加载提示5,
    加载提示6,
    加载提示7,
    加载提示8,
    加载提示9,
}
