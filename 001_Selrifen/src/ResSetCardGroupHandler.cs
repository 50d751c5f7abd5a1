using Selrifen.NetWorker;

/// <summary>
/// 保存套牌返回
/// </summary>
public class ResSetCardGroupHandler : Handler {

	public override void Action()
	{
		ResSetCardGroupMessage realmsg = (ResSetCardGroupMessage)message;
		GameCenter.cardSystem.OnReqSaveDeckCallback();
	}
}
