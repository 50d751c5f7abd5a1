using Selrifen.NetWorker;

/// <summary>
/// 请求修改套牌名
/// </summary>
public class ReqSetCardGroupNameMessage : Message {

	public long GroupId { get; set; }
	public string Name { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, GroupId);
		WriteString (buf, Name);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		GroupId = ReadId (buf);
		Name = ReadString (buf);
		return true;
	}

	public override int GetId()
	{
		return 103204;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
