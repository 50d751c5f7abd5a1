/*
 * Casts the received message to ResJifenScoreRewardInfoMessage and forwards it to
 * pvpSystem.OnScoreRewardInfoMessage. The handler itself reads no fields.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 积分赛排名奖励.
/// </summary>
public class ResJifenScoreRewardInfoHandler:Selrifen.NetWorker.Handler{
	
	public ResJifenScoreRewardInfoHandler():base(){
	}
	
	public override void Action(){
		ResJifenScoreRewardInfoMessage resJifenScoreRewardInfoMessage = (ResJifenScoreRewardInfoMessage)message;
        GameCenter.pvpSystem.OnScoreRewardInfoMessage(resJifenScoreRewardInfoMessage);
	}

}
