/*
 * Action casts the incoming message to ResJinkuCompleteVictoryRewardMessage and passes it to
 * GameCenter.treasurePVPSystem's matching handler.
 */
using Selrifen.NetWorker;


/// <summary>
/// 连胜奖励回复
/// </summary>
public class ResJinkuCompleteVictoryRewardHandler : Handler {


	public override void Action()
	{
	    ResJinkuCompleteVictoryRewardMessage realmsg = (ResJinkuCompleteVictoryRewardMessage)message;

		GameCenter.treasurePVPSystem.onResJinkuCompleteVictoryRewardHandler(realmsg);
	}
}
