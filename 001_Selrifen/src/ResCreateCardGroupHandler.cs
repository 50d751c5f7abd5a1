using Selrifen.NetWorker;

/// <summary>
/// 创建套牌返回
/// </summary>
public class ResCreateCardGroupHandler : Handler {

	public override void Action()
	{
		ResCreateCardGroupMessage realmsg = (ResCreateCardGroupMessage)message;
		GameCenter.cardSystem.OnResCreateCardGroup(realmsg.GroupId);
	}
}
