using Selrifen.NetWorker;

/// <summary>
/// 魔盒参赛
/// </summary>
public class ReqMoheOpenMessage : Message {

	public int OpenType { get; set; }
	public int OpenTimes { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, OpenType);
		WriteInt (buf, OpenTimes);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		OpenType = ReadInt (buf);
		OpenTimes = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 128201;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
