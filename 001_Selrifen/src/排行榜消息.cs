/*
 * Keeps ranking lists sorted by score, highest first, with entries identified by name. Also
 * declares the messages that carry such lists for weekly and points events, split by last and
 * current period and by normal and newcomer boards.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class 消息_排行榜
{
    /// <summary>
    /// This field has no ProtoMember, so the version number is not part of the serialized message.
    /// </summary>
    public int 排行榜版本号;
    [ProtoMember(2)]
    public List<排行榜单位> 排行榜数据;
}

[ProtoContract]
public class 排行榜单位
{
    /// <summary>
    /// 排入list,排不进前maxCount名时返回false,排名为999
    /// </summary>
    public bool 排入list(List<排行榜单位> list, int maxCount, out int 排名)
    {
        //移除自己
        list.RemoveAll(x => x.名称 == 名称);

        //找插入位置
        int i = list.Count - 1;
        // Scans from the end for the last entry scoring at least this one, so on a tie the
        // existing entries stay ahead. Example: scores 100, 80, 50, maxCount 3, own score 90: the
        // scan stops at index 0, the entry goes in at 1 with rank 2, and 50 is dropped.
        for (; i >= 0; i--)
        {
            if (list[i].分数 >= 分数)
            {
                break;
            }
        }
        //i就是插入点
        if (i >= maxCount - 1)
        {   //最后位置都不如该玩家 插入失败
            // Reached when the insert point would fall at or past the last allowed place; the
            // entry removed by name above stays removed.
            排名 = 999;
            return false;
        }

        list.Insert(i + 1, this);
        // The new entry sits at i + 1, so its 1-based rank is i + 2; an empty list gives rank 1.
        排名 = i + 2;

        if (list.Count > maxCount)
        {   //把超出最大数量的删掉 在上面的保证了不会删掉自己
            list.RemoveAt(maxCount);
        }
        return true;
    }


    /// <summary>
    /// 返回移除的数量 一般排行榜中只会有1
    /// </summary>
    public int 移出list(List<排行榜单位> list)
    {
        return list.RemoveAll(x => x.名称 == 名称);
    }

    [ProtoMember(1)]
    public int 分数;
    [ProtoMember(2)]
    public string 名称;
    [ProtoMember(3)]
    public int 刷新日;
    [ProtoMember(4)]
    public bool 新手;
    [ProtoMember(5)]
    public bool 上一次新手;

}


[ProtoContract]
public class 消息_周赛排行榜初始化
{
    [ProtoMember(1)]
    public int 周赛周期;
    [ProtoMember(2)]
    public List<排行榜单位> 上次周赛排行榜列表;
    [ProtoMember(3)]
    public List<排行榜单位> 本次周赛排行榜列表;
    [ProtoMember(4)]
    public List<排行榜单位> 上次周赛新手排行榜列表;
    [ProtoMember(5)]
    public List<排行榜单位> 本次周赛新手排行榜列表;

    public 消息_周赛排行榜初始化(int 周赛周期, List<排行榜单位> 上次周赛排行榜列表,
        List<排行榜单位> 上次周赛新手排行榜列表, List<排行榜单位> 本次周赛排行榜列表,
        List<排行榜单位> 本次周赛新手排行榜列表)
    {
        this.周赛周期 = 周赛周期;
        this.上次周赛排行榜列表 = 上次周赛排行榜列表;
        this.本次周赛排行榜列表 = 本次周赛排行榜列表;
        this.上次周赛新手排行榜列表 = 上次周赛新手排行榜列表;
        this.本次周赛新手排行榜列表 = 本次周赛新手排行榜列表;
    }

    public 消息_周赛排行榜初始化()
    {

    }
}


[ProtoContract]
public class 消息_积分赛排行榜初始化
{
    [ProtoMember(1)]
    public int 积分赛周期;

    [ProtoMember(2)]
    public List<排行榜单位> 上次积分赛排行榜列表;
    [ProtoMember(3)]
    public List<排行榜单位> 本次积分赛排行榜列表;
    [ProtoMember(4)]
    public List<排行榜单位> 上次积分赛新手排行榜列表;
    [ProtoMember(5)]
    public List<排行榜单位> 本次积分赛新手排行榜列表;

    public 消息_积分赛排行榜初始化(int 积分赛周期, List<排行榜单位> 上次积分赛排行榜列表,
        List<排行榜单位> 上次积分赛新手排行榜列表, List<排行榜单位> 本次积分赛排行榜列表,
        List<排行榜单位> 本次积分赛新手排行榜列表)
    {
        this.积分赛周期 = 积分赛周期;
        this.上次积分赛排行榜列表 = 上次积分赛排行榜列表;
        this.本次积分赛排行榜列表 = 本次积分赛排行榜列表;
        this.上次积分赛新手排行榜列表 = 上次积分赛新手排行榜列表;
        this.本次积分赛新手排行榜列表 = 本次积分赛新手排行榜列表;
    }

    public 消息_积分赛排行榜初始化()
    {

    }
}
