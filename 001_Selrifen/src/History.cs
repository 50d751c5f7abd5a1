/*
 * Protobuf-serialized battle replay records. The summary type copies four fields of a saved
 * replay. The cache holds the full replays, references to the lowest-scoring and oldest ones, and
 * a list of summaries. 重计算录像缓存 rebuilds the references and the summaries from the replay list, so
 * it has to be rerun after that list changes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗录像的梗概文件
/// </summary>
[ProtoContract]
public class 战斗录像梗概
{
    [ProtoMember(1)]
    public int 双方分数和;
    [ProtoMember(2)]
    public DateTime 录像时间;
    [ProtoMember(3)]
    public 玩家状态 玩家信息;
    [ProtoMember(4)]
    public long ID;
    public 战斗录像梗概()
    {
    }
    /// <summary>
    /// 从录像生成
    /// </summary>
    /// <param name="当前录像"></param>
    public 战斗录像梗概(战斗录像存档 当前录像)
    {
        双方分数和 = 当前录像.双方分数和;
        录像时间 = 当前录像.录像时间;
        玩家信息 = 当前录像.玩家信息;
        ID = 当前录像.ID;
    }
}

/// <summary>
/// 战斗缓存文件
/// </summary>
[ProtoContract]
public class 战斗录像缓存
{
    [ProtoMember(1)]
    public List<战斗录像存档> 战斗录像列表 = new List<战斗录像存档>();
    [ProtoMember(2)]
    public 战斗录像存档 分数最低录像;//当前保留的录像中分数最低的录像，若后续有分数更低的录像超过文件数，则删除该录像，生成新的分数最低录像
    [ProtoMember(3)]
    public 战斗录像存档 时间最早录像;
    [ProtoMember(4)]
    public List<战斗录像梗概> 录像梗概列表;
    /// <summary>
    /// 计算分数最低和时间最早的录像
    /// </summary>
    public void 重计算录像缓存()
    {
        // An empty list gets an empty summary list but keeps the previous lowest and oldest
        // references.
        if (战斗录像列表.Count == 0)
        {
            录像梗概列表 = new List<战斗录像梗概>();
            return;
        }
        时间最早录像 = 战斗录像列表[0];
        分数最低录像 = 战斗录像列表[0];
        for (int i = 1; i < 战斗录像列表.Count; i++)
        {
            // The comparisons are strict, so on a tie the entry earliest in the list is kept.
            if (战斗录像列表[i].录像时间 < 时间最早录像.录像时间)
            {
                时间最早录像 = 战斗录像列表[i];
            }
            if (战斗录像列表[i].双方分数和 < 分数最低录像.双方分数和)
            {
                分数最低录像 = 战斗录像列表[i];
            }
        }
        录像梗概列表 = new List<战斗录像梗概>();
        foreach (战斗录像存档 录像 in 战斗录像列表)
        {
            录像梗概列表.Add(new 战斗录像梗概(录像));
        }
    }
}
