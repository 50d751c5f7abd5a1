using Selrifen.NetWorker;

/// <summary>
/// 私聊记录
/// </summary>
public class ResChatsHandler : Handler {

	public override void Action()
	{
		ResChatsMessage realmsg = (ResChatsMessage)message;
		GameCenter.socialSystem.OnFriendChatHistory(realmsg);
	}
}
