/*
 * Casts the received message to ResJifenScoreRewardMessage and passes it to
 * pvpSystem.OnScoreRewardMessage. The cast throws if message holds another type.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 积分赛排名奖励回报.
/// </summary>
public class ResJifenScoreRewardHandler:Selrifen.NetWorker.Handler{
	
	public ResJifenScoreRewardHandler():base(){
	}
	
	public override void Action(){
		ResJifenScoreRewardMessage resJifenScoreRewardMessage = (ResJifenScoreRewardMessage)message;
        GameCenter.pvpSystem.OnScoreRewardMessage(resJifenScoreRewardMessage);
	}

}
