/*
 * Declares protobuf result messages for security verification and account registration; the
 * registration result has a constructor that sets the result and the ID, with the ID defaulting to
 * 0.
 */
using ProtoBuf;

[ProtoContract]
public class 密保验证LS结果
{
    [ProtoMember(1)]
    public string 账号;
    [ProtoMember(2)]
    public int 验证码;
    [ProtoMember(3)]
    public 密保验证结果 结果;
    [ProtoMember(4)]
    public long 禁止注册时间;
    [ProtoMember(5)]
    public string 邮箱;
}

[ProtoContract]
public class 账号注册LS结果
{

    [ProtoMember(1)]
    public string 账号;
    [ProtoMember(2)]
    public ulong ID;
    [ProtoMember(3)]
    public 账号注册结果 结果;
    [ProtoMember(4)]
    public long 禁止注册时间;

    public 账号注册LS结果()
    {

    }

    public 账号注册LS结果(账号注册结果 resu, ulong id=0)
    {
        this.结果 = resu;
        this.ID = id;
    }
}
