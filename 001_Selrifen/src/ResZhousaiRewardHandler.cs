using Selrifen.NetWorker;

/// <summary>
/// 周赛战斗奖励
/// </summary>
public class ResZhousaiRewardHandler : Handler {

	public override void Action()
	{
		ResZhousaiRewardMessage realmsg = (ResZhousaiRewardMessage)message;
		GameCenter.weekPVPSystem.onResZhousaiRewardHandler(realmsg);
	}
}
