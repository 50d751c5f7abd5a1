/*
 * Plain data holder with public fields and no methods, describing one rank list tab and its
 * second-level entries.
 */
namespace  FistGameProtocol
{


public class RankListConfig
{
    public int titleIndex; //标签页序号
    public string titleName; //标签名称
    public string[] secondName; //标签页的二级目录名称
    public int[] secondId; //标签页的二级目录ID

    public string RankName; //主目录的名称
    public string secondIcon; //主目录的Icon
}
}
