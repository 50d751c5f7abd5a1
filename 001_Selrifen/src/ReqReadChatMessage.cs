using Selrifen.NetWorker;

/// <summary>
/// 已读聊天
/// </summary>
public class ReqReadChatMessage : Message {

	public long ChatId { get; set; }
	public long SenderId { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, ChatId);
		WriteId (buf, SenderId);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		ChatId = ReadId (buf);
		SenderId = ReadId (buf);
		return true;
	}

	public override int GetId()
	{
		return 131202;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
