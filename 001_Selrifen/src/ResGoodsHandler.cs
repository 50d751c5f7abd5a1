/*
 * Casts the message to ResGoodsMessage and passes it to shopSystem.SetShopInfo.
 */
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResGoodsHandler : Handler {
	
	public ResGoodsHandler(){
	}

	public override void Action ()
	{
		ResGoodsMessage o = (ResGoodsMessage)message;
        GameCenter.shopSystem.SetShopInfo(o);
    }
}
