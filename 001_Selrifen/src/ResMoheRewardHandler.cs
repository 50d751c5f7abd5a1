using Selrifen.NetWorker;

/// <summary>
/// 魔盒战斗奖励
/// </summary>
public class ResMoheRewardHandler : Handler {

	public override void Action()
	{
		ResMoheRewardMessage realmsg = (ResMoheRewardMessage)message;
		GameCenter.magicBoxSystem.onResMoheRewardHandler(realmsg);
	}
}
