using Selrifen.NetWorker;

/// <summary>
/// 魔盒全胜奖励
/// </summary>
public class ResMoheCompleteVictoryRewardHandler : Handler {

	public override void Action()
	{
		ResMoheCompleteVictoryRewardMessage realmsg = (ResMoheCompleteVictoryRewardMessage)message;
		GameCenter.magicBoxSystem.onResMoheCompleteVictoryRewardHandler(realmsg);
	}
}
