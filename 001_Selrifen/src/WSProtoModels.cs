/*
 * Declares protobuf messages for the client connection: the reconnect handshake and its result, a
 * player data query, pushed player status, a broadcast, the login notice, a heartbeat, a reward
 * grant and the PVP open schedule. Only the PVP schedule carries logic. It keeps the start of the
 * latest window in UTC and steps it forward by whole cycles, so that 为PVP开启时间 can test the current
 * time against it.
 */
using System;
using ProtoBuf;
using Object = System.Object;


[ProtoContract]
public class 消息_重连握手数据
{
    [ProtoMember(1)]
    public string 账号;

    [ProtoMember(2)]
    public string 会话令牌;

    [ProtoMember(3)]
    public int 游戏大版本号;

    [ProtoMember(4)]
    public int 游戏中版本号;

    [ProtoMember(5)]
    public int 游戏小版本号;

    [ProtoMember(6)]
    public string 安卓id;

    [ProtoMember(7)]
    public string IOSid;

    [ProtoMember(8)]
    public string 国家;

    [ProtoMember(9)]
    public string 语言;

    [ProtoMember(10)]
    public string 设备平台;

    [ProtoMember(11)]
    public string 系统版本号;

    [ProtoMember(12)]
    public string 设备型号;

}

[ProtoContract]
public class 消息_重连握手结果数据
{
    [ProtoMember(1)]
    public string 会话令牌;

    //0成功，1该账户已在游戏
    [ProtoMember(2)]
    public int 结果;

    public 消息_重连握手结果数据()
    {

    }

    public 消息_重连握手结果数据(string Token, int Result)
    {
        this.会话令牌 = Token;
        this.结果 = Result;
    }
}

[ProtoContract]
public class 消息_查询玩家数据
{
    //0文件夹名，1ID
    [ProtoMember(1)]
    public int 查询方式;

    public 消息_查询玩家数据()
    {

    }

    public 消息_查询玩家数据(int type)
    {
        查询方式 = type;
    }
}

[ProtoContract]
public class 消息_推送玩家状态
{
    //玩家的活力
    [ProtoMember(1)]
    public uint 活力;

    //玩家的钻石
    [ProtoMember(2)]
    public int 钻石;

    //0普通，1在亡灵界
    [ProtoMember(3)]
    public int 玩家状态;


    [ProtoMember(4)]
    public float 恢复体力间隔秒数;



    public 消息_推送玩家状态()
    {

    }

    /// <summary>
    /// Player state and the recovery interval default to 0 when left out.
    /// </summary>
    public 消息_推送玩家状态(uint MP, int diamond, int playerState = 0, float temp = 0f)
    {
        活力 = MP;
        钻石 = diamond;
        玩家状态 = playerState;
        恢复体力间隔秒数 = temp;
    }
}

[ProtoContract]
public class 消息_推送广播
{
    [ProtoMember(1)]
    public string Info; //发送的内容

    [ProtoMember(2)]
    public int 间隔时间;

    public 消息_推送广播()
    {

    }

    public 消息_推送广播(string info, int timer)
    {
        Info = info;
        间隔时间 = timer;
    }
}

[ProtoContract]
public class 消息_登录系统公告
{
    [ProtoMember(1)]
    public string 内容;
    [ProtoMember(2)]
    public int 补偿金钱;
    [ProtoMember(3)]
    public bool 是否已领取补偿;
}

[ProtoContract]
public class 消息_心跳检测
{
    [ProtoMember(1)]
    public string 测试文本;
    [ProtoMember(2)]
    public long 计数器;
    public 消息_心跳检测() { }
    public 消息_心跳检测(string text, long tick)
    {
        测试文本 = text;
        计数器 = tick;
    }
}

[ProtoContract]
public class 消息_获得奖励
{
    [ProtoMember(1)]
    public int 金钱;

    [ProtoMember(2)]
    public int 钻石;

    [ProtoMember(3)]
    public int 卡牌1;

    [ProtoMember(4)]
    public int 卡牌2;

    [ProtoMember(5)]
    public string 奖励标题;

    [ProtoMember(6)]
    public string 奖励说明;
}

[ProtoContract]
public class 消息_PVP开放时间
{
    [ProtoMember(1)]
    public double 间隔分钟;

    [ProtoMember(2)]
    public double 开放持续分钟;

    [ProtoMember(3)]
    public DateTime 最近开放UTC时间;

    /// <summary>
    /// Each pass moves the start forward by one full cycle, duration plus interval, until the
    /// window ending at start plus duration is no longer in the past. Example with interval 60,
    /// duration 30, start 10:00 and now 11:45: 10:30 is past, so the start becomes 11:30; 12:00 is
    /// not past, so the loop stops with the window open.
    /// </summary>
    public void 重算下次开放时间()
    {
        while (最近开放UTC时间.AddMinutes(开放持续分钟) < DateTime.UtcNow)
        {
            最近开放UTC时间 = 最近开放UTC时间.AddMinutes(开放持续分钟 + 间隔分钟);
        }
    }

    /// <summary>
    /// True only while now lies strictly between the start and the start plus duration; it does not
    /// move the start itself.
    /// </summary>
    public bool 为PVP开启时间
    {
        get
        {
            return 最近开放UTC时间 < DateTime.UtcNow
                && 最近开放UTC时间.AddMinutes(开放持续分钟) > DateTime.UtcNow;
        }
    }
}
