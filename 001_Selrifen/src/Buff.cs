/*
 * Protobuf message with four numbered fields: an int ID, a DateTime, a bool and an int.
 */
using ProtoBuf;

[global::ProtoBuf.ProtoContract()]
public class Buff 
{
	[global::ProtoBuf.ProtoMember(1)]
	public int ID;

	[global::ProtoBuf.ProtoMember(2)]
	public System.DateTime 到期时间;

	[global::ProtoBuf.ProtoMember(3)]
	public bool 永久;

	[global::ProtoBuf.ProtoMember(4)]
	public int 数量;
}
