using Selrifen.NetWorker;

/// <summary>
/// 匹配成功
/// </summary>
public class ResMatchMessage : Message {

	public int FightType { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, FightType);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		FightType = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 120105;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
