/*
 * Casts the message to ResShopRefreshTimesMessage and, when it is not null, passes its shop type
 * and refresh count to shopSystem.ShopRefreshTimes.
 */
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResShopRefreshTimesHandler : Handler {
	
	public ResShopRefreshTimesHandler(){
	}

	public override void Action ()
	{
		ResShopRefreshTimesMessage o = (ResShopRefreshTimesMessage)message;
        if(o!=null) GameCenter.shopSystem.ShopRefreshTimes(o.ShopType,o.RefreshTimes);
    }
}
