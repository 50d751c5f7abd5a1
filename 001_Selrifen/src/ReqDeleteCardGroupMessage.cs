using Selrifen.NetWorker;

/// <summary>
/// 请求删除套牌
/// </summary>
public class ReqDeleteCardGroupMessage : Message {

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
		return 103202;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
