using Selrifen.NetWorker;

/// <summary>
/// 修改套牌名返回
/// </summary>
public class ResSetCardGroupNameResultHandler : Handler {

	public override void Action()
	{
		ResSetCardGroupNameResultMessage realmsg = (ResSetCardGroupNameResultMessage)message;
		GameCenter.cardSystem.OnReqChangeDeckNameCallback(realmsg);
	}
}
