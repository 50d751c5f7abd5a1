/*
 * Action casts the message to ResJinkuRewardMessage and hands it to
 * GameCenter.treasurePVPSystem.onResJinkuRewardHandler.
 */
using Selrifen.NetWorker;


/// <summary>
/// 金库的挑战次数等信息回复
/// </summary>
public class ResJinkuRewardHandler : Handler {


	public override void Action()
	{
	    ResJinkuRewardMessage realmsg = (ResJinkuRewardMessage)message;

		GameCenter.treasurePVPSystem.onResJinkuRewardHandler(realmsg);
	}
}
