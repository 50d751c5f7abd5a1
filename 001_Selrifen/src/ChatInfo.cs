using Selrifen.NetWorker;

/// <summary>
/// 聊天信息
/// </summary>
public class ChatInfo : Bean {

	public long ChatId { get; set; }
	public int ChatType { get; set; }
	public long Sender { get; set; }
	public long Receiver { get; set; }
	public string Content { get; set; }
	public int Read { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, ChatId);
		WriteInt (buf, ChatType);
		WriteId (buf, Sender);
		WriteId (buf, Receiver);
		WriteString (buf, Content);
		WriteInt (buf, Read);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		ChatId = ReadId (buf);
		ChatType = ReadInt (buf);
		Sender = ReadId (buf);
		Receiver = ReadId (buf);
		Content = ReadString (buf);
		Read = ReadInt (buf);
		return true;
	}
}
