/*
 * Declares protobuf contracts exchanged as messages: a GM grant of a named item with its type and
 * amount, a sign-in status with round, day count and claim results, and a record of one card used
 * in a given round.
 */
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract]
public class GM发放物资
{
    [ProtoMember(1)]
    public string 名称;
    [ProtoMember(2)]
    public 物资类型 类型;
    [ProtoMember(3)]
    public int 数量;
}

[ProtoContract]
public class 消息_签到信息
{
    [ProtoMember(1)]
    public int 当前签到轮数;
    [ProtoMember(2)]
    public int 该轮签到天数;
    [ProtoMember(3)]
    public List<领取结果> 领取结果列表;
}

[ProtoContract]
public class 使用卡牌记录
{
    [ProtoMember(1)]
    public int 卡牌Guid;
    [ProtoMember(2)]
    public int 卡牌id;
    [ProtoMember(3)]
    public int 回合数;
    [ProtoMember(4)]
    public string 使用类型;

    public 使用卡牌记录() { }
    public 使用卡牌记录(int guid, int id, int round, string type)
    {
        this.卡牌Guid = guid;
        this.卡牌id = id;
        this.回合数 = round;
        this.使用类型 = type;
    }
}
