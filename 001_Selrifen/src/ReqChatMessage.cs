using Selrifen.NetWorker;

/// <summary>
/// 发送聊天
/// </summary>
public class ReqChatMessage : Message {

	public int ChatType { get; set; }
	public string Content { get; set; }
	public long Receiver { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, ChatType);
		WriteString (buf, Content);
		WriteId (buf, Receiver);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		ChatType = ReadInt (buf);
		Content = ReadString (buf);
		Receiver = ReadId (buf);
		return true;
	}

	public override int GetId()
	{
		return 131201;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
