/*
 * Declares protobuf reply messages for buying a level pack and for ranked-pack info and claims.
 * Both result messages list what was granted as 领取结果 entries.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class 消息_购买等级礼包结果
{
	[ProtoMember( 1 )]
	public int 礼包ID;
	[ProtoMember( 2 )]
	public int 结果;
	[ProtoMember(3)]
	public List<领取结果> 领取结果列表;
}

[ProtoContract]
public class 消息_积分赛礼包信息
{
	[ProtoMember( 1 )]
	public int 积分赛段位;
	[ProtoMember( 2 )]
	public int 领取周期;
	[ProtoMember( 3 )]
	public int 当前周期;
}

[ProtoContract]
public class 消息_领取积分赛礼包结果
{
	[ProtoMember( 1 )]
	public int 积分赛段位;
	[ProtoMember( 2 )]
	public int 结果;
	[ProtoMember( 3 )]
	public List<领取结果> 领取结果列表;
}

[ProtoContract]
public class 领取结果
{
	[ProtoMember( 1 )]
	public int 领取类型;
	[ProtoMember( 2 )]
	public int ID;
	[ProtoMember( 3 )]
	public int 数量;

	/// <summary>
	/// This constructor must be written out, because declaring the three-argument one removes the
	/// implicit parameterless constructor that protobuf-net needs by default.
	/// </summary>
	public 领取结果() { }

	public 领取结果( int type, int id, int num )
	{
		领取类型 = type;
		ID = id;
		数量 = num;
	}
}
