using Selrifen.NetWorker;

/// <summary>
/// 收到聊天
/// </summary>
public class ResChatMessage : Message {

	public ClientChatInfo Chat { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteBean (buf, Chat);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Chat = (ClientChatInfo)ReadBean (buf, "ClientChatInfo");
		return true;
	}

	public override int GetId()
	{
		return 131101;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
