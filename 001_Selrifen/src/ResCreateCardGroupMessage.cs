using Selrifen.NetWorker;

/// <summary>
/// 创建套牌返回
/// </summary>
public class ResCreateCardGroupMessage : Message {

	public long GroupId { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, GroupId);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		GroupId = ReadId (buf);
		return true;
	}

	public override int GetId()
	{
		return 103101;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
