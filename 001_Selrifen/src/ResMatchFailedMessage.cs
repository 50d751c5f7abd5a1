using Selrifen.NetWorker;

/// <summary>
/// 匹配失败
/// </summary>
public class ResMatchFailedMessage : Message {

	public int FightType { get; set; }
	public int Reason { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, FightType);
		WriteInt (buf, Reason);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		FightType = ReadInt (buf);
		Reason = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 120106;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
