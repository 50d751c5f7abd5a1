using Selrifen.NetWorker;

/// <summary>
/// 聊天信息及发送者信息
/// </summary>
public class ClientChatInfo : Bean {

	public ChatInfo Chat { get; set; }
	public ShowInfo ShowInfo { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteBean (buf, Chat);
		WriteBean (buf, ShowInfo);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Chat = (ChatInfo)ReadBean (buf, "ChatInfo");
		ShowInfo = (ShowInfo)ReadBean (buf, "ShowInfo");
		return true;
	}
}
