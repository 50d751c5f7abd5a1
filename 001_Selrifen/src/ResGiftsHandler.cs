/*
 * Handles the full gift list: casts the message to ResGiftsMessage and feeds each GiftInfo, in
 * order, to the same GetGiftMap used for a single gift.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 所有礼包列表.
/// </summary>
public class ResGiftsHandler:Selrifen.NetWorker.Handler{
	
	public ResGiftsHandler():base(){
	}
	
	public override void Action(){
		ResGiftsMessage resGiftsMessage = (ResGiftsMessage)message;
        for (int i = 0; i < resGiftsMessage.Gifts.Count; i++)
        {
            GameCenter.giftSystem.GetGiftMap(resGiftsMessage.Gifts[i]);
        }
	}

}
