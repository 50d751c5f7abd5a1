using Selrifen.NetWorker;

/// <summary>
/// 删除套牌返回
/// </summary>
public class ResDeleteCardGroupHandler : Handler {

	public override void Action()
	{
		ResDeleteCardGroupMessage realmsg = (ResDeleteCardGroupMessage)message;
		GameCenter.cardSystem.OnResRemoveDeckCallback(realmsg.GroupId);
	}
}
