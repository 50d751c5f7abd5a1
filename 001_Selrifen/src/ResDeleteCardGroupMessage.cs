using Selrifen.NetWorker;

/// <summary>
/// 删除套牌返回
/// </summary>
public class ResDeleteCardGroupMessage : Message {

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
		return 103102;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
