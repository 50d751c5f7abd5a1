/*
 * Declares protobuf contracts for event expedition maps. 远征星海 holds level pools keyed by island.
 * After the pools are filled, 初始化关卡字典 builds an index of every level by its 编号 for direct lookup.
 * The star map types describe map backgrounds and placed levels, along with their lock state.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 活动特殊关卡
/// </summary>
[ProtoContract]
[Serializable]
public class 活动特殊关卡
{
    [ProtoMember(1)]
    public int 编号;//关卡ID

    [ProtoMember(3)]
    public string 名称 = string.Empty;//关卡名称

    [ProtoMember(4)]
    public string 图标名称 = string.Empty;//关卡的图标

    [ProtoMember(7)]
    public List<int> 关卡显示敌方卡牌编号;  //cardID   显示的怪物

    [ProtoMember(21)]
    public int 关卡图标显示卡牌编号;  //cardID   显示的怪物

    [ProtoMember(8)]
    public List<int> 出场敌方卡牌编号;  //cardID   随机怪物取其中前几名

    [ProtoMember(9)]
    public List<战场初始单位> 开场敌方单位;  //一定出现的怪物

    [ProtoMember(10)]
    public int 奖励数量;

    [ProtoMember(18)]
    public 奖励类型 关卡奖励类型;  //关卡通关后奖励类型

    [ProtoMember(12)]
    public float 坐标X;   //第一关无坐标      

    [ProtoMember(13)]
    public float 坐标Y;   //第一关无坐标 

    [ProtoMember(15)]
    public string imageFlag;

    [ProtoMember(16)]
    public string imageBoss;

    [ProtoMember(17)]
    public bool 固定抓牌;
    public 活动特殊关卡()
    {
        // Replaces the empty default from the field initializer, so a new level starts with this
        // icon.
        图标名称 = "warmap_map0_boss";
    }
}

[ProtoContract]
public class 远征星海刷新
{
    [ProtoMember(2)]
    public StarOceanDifficultyLevelEnum 本次难度;

    [ProtoMember(1)]
    public List<int> 关卡表 = new List<int>();
}


[ProtoContract]
[Serializable]
public class 远征星海
{
    //岛屿对应的关卡库
    [ProtoMember(1)]
    public List<int> 岛屿对应关卡库 = new List<int>();

    //整个活动关卡表
    [ProtoMember(2)]
    public Dictionary<int, List<活动特殊关卡>> 关卡库 = new Dictionary<int, List<活动特殊关卡>>();

    //关卡ID字典
    public Dictionary<int, 活动特殊关卡> 关卡ID字典 = new Dictionary<int, 活动特殊关卡>();

    /// <summary>
    /// 关卡ID字典 has no ProtoMember and is filled only here. Call this once per filled instance: the
    /// index is not cleared first, so repeating the call throws at the first level already present.
    /// </summary>
    public void 初始化关卡字典()
    {
        foreach (var 岛屿 in 关卡库)
        {
            foreach (var 关卡 in 岛屿.Value)
            {
                try
                {
                    关卡ID字典.Add(关卡.编号, 关卡);
                }
                catch (Exception ec)
                {
                    // Dictionary.Add throws on a key already present; the rethrow names the
                    // duplicated level ID and keeps the original exception as its inner exception.
                    throw new Exception("ID=" + 关卡.编号 + "编号重复", ec);
                }
            }
        }
    }
}


[ProtoContract]
[Serializable]
public class 星海地图
{
    [ProtoMember(1)]
    public int 编号;

    [ProtoMember(2)]
    public string 名称;

    [ProtoMember(3)]
    public string 背景图精灵名;

    [ProtoMember(4)]
    public List<星海关卡> 星海关卡列表 = new List<星海关卡>();
}


[ProtoContract]
public class 星海关卡
{
    [ProtoMember(1)]
    public int 编号;
    [ProtoMember(2)]
    public float 坐标X;
    [ProtoMember(3)]
    public float 坐标Y;

    [ProtoMember(4)]
    public bool isLock;
    [ProtoMember(5)]
    public bool isPlayUnlockEffect;//这个关卡是否播放过解锁特效
    [ProtoMember(6)]
    public int 挑战需完成的关卡数;
}
