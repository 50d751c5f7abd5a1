/*
 * Casts the received message to ResBuyGoodsResultMessage and hands the whole object to
 * shopSystem.BuyOneCardCallback.
 */
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResBuyGoodsResultHandler : Handler {
	
	public ResBuyGoodsResultHandler(){
	}

	public override void Action ()
	{
		ResBuyGoodsResultMessage o = (ResBuyGoodsResultMessage)message;
        GameCenter.shopSystem.BuyOneCardCallback(o);
    }
}
