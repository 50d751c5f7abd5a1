/// <summary>
/// 玩家BUFF信息
/// </summary>
public class BuffInfo
{
    public int BuffId;
    public int Num;
    //到期时间(服务器秒)
    public int Limit;
}
