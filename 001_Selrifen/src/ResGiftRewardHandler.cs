/*
 * Handles a gift claim result: casts the message to ResGiftRewardMessage and passes the whole
 * message to the gift system's ShowGiftReward.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 领取礼包的结果.
/// </summary>
public class ResGiftRewardHandler:Selrifen.NetWorker.Handler{
	
	public ResGiftRewardHandler():base(){
	}
	
	public override void Action(){
		ResGiftRewardMessage resGiftRewardMessage = (ResGiftRewardMessage)message;
        GameCenter.giftSystem.ShowGiftReward(resGiftRewardMessage);
	}

}
