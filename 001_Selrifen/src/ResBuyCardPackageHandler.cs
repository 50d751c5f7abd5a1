using Selrifen.NetWorker;

/// <summary>
/// 购买卡包返回
/// </summary>
public class ResBuyCardPackageHandler : Handler {

	public override void Action()
	{
		ResBuyCardPackageMessage realmsg = (ResBuyCardPackageMessage)message;
		GameCenter.cardPackageSystem.BuyPackCallback(realmsg);
	}
}
