using Selrifen.NetWorker;

/// <summary>
/// 修改套牌名返回(0 成功, 1 失败, 2 含敏感字符)
/// </summary>
public class ResSetCardGroupNameResultMessage : Message {

	public int Result { get; set; }
	public long GroupId { get; set; }
	public string Name { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, Result);
		WriteId (buf, GroupId);
		WriteString (buf, Name);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Result = ReadInt (buf);
		GroupId = ReadId (buf);
		Name = ReadString (buf);
		return true;
	}

	public override int GetId()
	{
		return 103104;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
