using Selrifen.NetWorker;

/// <summary>
/// 领取邮件附件返回
/// </summary>
public class ResGetMailItemsHandler : Handler {

	public override void Action()
	{
		ResGetMailItemsMessage realmsg = (ResGetMailItemsMessage)message;
		GameCenter.emailSystem.GetMailItems(realmsg.Rewards);
	}
}
