/*
 * When Result is 0, adds the rewards to the player and then shows them; any other Result does
 * nothing here.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResLivenessRewardHandler : Handler
{
	public ResLivenessRewardHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResLivenessRewardMessage)message;
		if (msg.Result == 0) {
			Player.AddRewards(msg.Rewards);
			MessageBox.ShowReward(msg.Rewards);
		}
	}
}
