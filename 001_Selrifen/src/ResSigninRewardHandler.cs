/*
 * Hands the received ResSigninRewardMessage to the sign system's ResSignReward; any other message
 * type makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResSigninRewardHandler : Handler
{
	public ResSigninRewardHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResSigninRewardMessage)message;
		GameCenter.signSystem.ResSignReward(msg);
	}
}
