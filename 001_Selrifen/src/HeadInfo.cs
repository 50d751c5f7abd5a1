using Selrifen.NetWorker;

/// <summary>
/// 头像信息(Limit 为到期时间, 0 为永久)
/// </summary>
public class HeadInfo : Bean {

	public int HeadId { get; set; }
	public int Limit { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, HeadId);
		WriteInt (buf, Limit);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		HeadId = ReadInt (buf);
		Limit = ReadInt (buf);
		return true;
	}
}
