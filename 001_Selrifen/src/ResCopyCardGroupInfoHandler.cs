using Selrifen.NetWorker;

/// <summary>
/// 复制套牌返回
/// </summary>
public class ResCopyCardGroupInfoHandler : Handler {

	public override void Action()
	{
		ResCopyCardGroupInfoMessage realmsg = (ResCopyCardGroupInfoMessage)message;
		GameCenter.cardSystem.OnReqCopyDeckCallback(realmsg);
	}
}
