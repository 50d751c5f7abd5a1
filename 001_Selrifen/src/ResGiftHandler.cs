/*
 * Handles one gift: casts the message to ResGiftMessage and passes its GiftInfo to the gift
 * system's GetGiftMap.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 礼包信息.
/// </summary>
public class ResGiftHandler:Selrifen.NetWorker.Handler{
	
	public ResGiftHandler():base(){
	}
	
	public override void Action(){
		ResGiftMessage resGiftMessage = (ResGiftMessage)message;
        GameCenter.giftSystem.GetGiftMap(resGiftMessage.Gifts);
	}

}
