using Selrifen.NetWorker;

/// <summary>
/// 礼包信息
/// </summary>
public class GiftInfo : Bean {

	public int GiftId { get; set; }
	public int DrawNum { get; set; }
	public int TotalNum { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, GiftId);
		WriteInt (buf, DrawNum);
		WriteInt (buf, TotalNum);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		GiftId = ReadInt (buf);
		DrawNum = ReadInt (buf);
		TotalNum = ReadInt (buf);
		return true;
	}
}
