using Selrifen.NetWorker;

/// <summary>
/// 魔盒抽卡失败
/// </summary>
public class ResDrawMoheFailMessage : Message {

	public int Reason { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, Reason);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Reason = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 128105;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
