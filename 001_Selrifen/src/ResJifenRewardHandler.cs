/*
 * Casts the received message to ResJifenRewardMessage and forwards it whole to
 * pvpSystem.OnRewardMessage.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 积分赛结果.
/// </summary>
public class ResJifenRewardHandler:Selrifen.NetWorker.Handler{
	
	public ResJifenRewardHandler():base(){
	}
	
	public override void Action(){
		ResJifenRewardMessage resJifenRewardMessage = (ResJifenRewardMessage)message;
        GameCenter.pvpSystem.OnRewardMessage(resJifenRewardMessage);
	}

}
