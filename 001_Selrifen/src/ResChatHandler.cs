using Selrifen.NetWorker;

/// <summary>
/// 收到聊天
/// </summary>
public class ResChatHandler : Handler {

	public override void Action()
	{
		ResChatMessage realmsg = (ResChatMessage)message;
		GameCenter.socialSystem.OnReceiveChatMsg(realmsg);
	}
}
