using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 私聊记录
/// </summary>
public class ResChatsMessage : Message {

	public List<ClientChatInfo> Chats { get; set; } = new List<ClientChatInfo>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteShort (buf, (short)Chats.Count);
		for (int i = 0; i < Chats.Count; i++)
		{
			WriteBean (buf, Chats[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		int chatsLength = ReadShort (buf);
		for (int i = 0; i < chatsLength; i++)
		{
			Chats.Add((ClientChatInfo)ReadBean (buf, "ClientChatInfo"));
		}
		return true;
	}

	public override int GetId()
	{
		return 131102;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
