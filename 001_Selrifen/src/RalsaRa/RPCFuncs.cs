/*
 * Routes incoming RPC messages by function name to handler slots. RPCTYPE lists the callable
 * functions, and RPCFuncs holds one RpcFunc field per entry with that function's argument and
 * result types. Call switches on the message's 函数名, hands the matching field together with the
 * message to the link's DoRPCFunc, and returns the bytes it produces. The rest of the file
 * declares protobuf contracts for server registration, and for the match requests and match
 * results passed between servers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace RalsaRa
{
    /// <summary>
    /// Each value needs a case in RPCFuncs.Call; a value without one is handled by the test
    /// handler.
    /// </summary>
    public enum RPCTYPE
    {
        test,
        限制赛参赛,
        限制赛_开启魔盒,
        限制赛_保存套牌,
        GM_SeacchPC,
        GM_GiveGift,
    }

    public class RPCFuncs
    {
        public RpcFunc<int, int> test;

        public RpcFunc<int, 限制赛_参赛结果> 限制赛参赛;

        public RpcFunc<int, 限制赛_魔盒结果> 限制赛_开启魔盒;

        public RpcFunc<List<int>, 限制赛_保存套牌结果枚举> 限制赛_保存套牌;

        //ReSharper disable once InconsistentNaming
        public RpcFunc<string, GM显示玩家数据> GM_SeacchPC;

        public RpcFunc<GM发放物资, string> GM_GiveGift;

        /// <summary>
        /// Adding a function takes three matching edits: a RPCTYPE value, a field with the right
        /// argument and result types, and a case here. The field is passed as it is, so a field
        /// that was never assigned reaches DoRPCFunc as null.
        /// </summary>
        internal byte[] Call(RPCmsg rpc, LinkInClient link)
        {
            switch (rpc.函数名)
            {

                case RPCTYPE.test:
                    return link.DoRPCFunc(test, rpc);

                case RPCTYPE.限制赛参赛:
                    return link.DoRPCFunc(限制赛参赛, rpc);

                case RPCTYPE.限制赛_开启魔盒:
                    return link.DoRPCFunc(限制赛_开启魔盒, rpc);

                case RPCTYPE.限制赛_保存套牌:
                    return link.DoRPCFunc(限制赛_保存套牌, rpc);

                case RPCTYPE.GM_SeacchPC:
                    return link.DoRPCFunc(GM_SeacchPC, rpc);

                case RPCTYPE.GM_GiveGift:
                    return link.DoRPCFunc(GM_GiveGift, rpc);

                // Any value not listed above falls back to the test handler instead of failing.
                default:
                    return link.DoRPCFunc(test, rpc);
            }
        }
    }
}


public class ServerPublic
{
    public const string serverToken = "SERVER_TOKEN_PLACEHOLDER";
}

[ProtoContract]
public class 消息_服务器注册
{
    [ProtoMember(1)]
    public int 类型;

    [ProtoMember(2)]
    public string IP地址;

    [ProtoMember(3)]
    public string 暗号;

    public 消息_服务器注册()
    {

    }

    /// <summary>
    /// When no token is passed, the ServerPublic.serverToken constant is used.
    /// </summary>
    public 消息_服务器注册(int role, string ip, string token = ServerPublic.serverToken)
    {
        this.类型 = role;
        this.IP地址 = ip;
        this.暗号 = token;
    }
}

[ProtoContract]
public class 消息_服务器注册结果
{
    [ProtoMember(1)]
    public int 结果;

    //0=成功
    //1=站点配置为空
    //2=没有该站点
    //3=该站点服务器已满

    [ProtoMember(2)]
    public string 结果描述;

    public 消息_服务器注册结果()
    {

    }

    public 消息_服务器注册结果(int result, string desc)
    {
        this.结果 = result;
        this.结果描述 = desc;
    }
}




[ProtoContract]
public class 消息_G2M匹配信息
{
    [ProtoMember(2)]
    public ulong ID;
    [ProtoMember(3)]
    public string 名称;
    [ProtoMember(6)]
    public int 参考分;  //服务器中的积分  完成将计算会回赋给玩家
    [ProtoMember(7)]
    public int 国家;
    [ProtoMember(8)]
    public List<int> 套牌;
    [ProtoMember(9)]
    public int 参考次数;//参考次数(新赛季重置为0) //完成将计算会回赋给玩家
    [ProtoMember(10)]
    public int 匹配ID;//如果匹配成功则会通知发送者 和被匹配到的玩家这个时间戳
    [ProtoMember(11)]
    public int 段位;//段位和排名永远一致
    [ProtoMember(12)]
    public bool 新手;
    [ProtoMember(13)]
    public int 头像;
    [ProtoMember(14)]
    public int 阶位;//只和胜负结果趋势有关
}


[ProtoContract]
public class 消息_M2G匹配对手结果
{
    [ProtoMember(1)]
    public int 战场中index;//在战场中属于哪一方
    [ProtoMember(2)]
    public ulong 对手ID;
    [ProtoMember(3)]
    public string 对手名称;
    [ProtoMember(4)]
    public M2G匹配对手结果 结果;
    [ProtoMember(5)]
    public int 对手所在服务器ID;//可能不跟自己一样 要向不同的服务器发出玩家进入战场的消息
    [ProtoMember(6)]
    public int 对手积分;
    [ProtoMember(7)]
    public int 对手国家;
    [ProtoMember(8)]
    public List<int> 对手套牌;
    [ProtoMember(9)]
    public int 对手匹配ID;//如果匹配成功则会通知发送者 和被匹配到的玩家这个时间戳
    [ProtoMember(10)]
    public int 对手段位;
    [ProtoMember(11)]
    public int 对手头像;
}
