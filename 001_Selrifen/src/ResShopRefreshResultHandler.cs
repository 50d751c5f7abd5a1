/*
 * Passes the refresh reply's shop type, count and result to shopSystem.ShopRefreshResult. It then
 * broadcasts UIShop_Refresh with the shop type, so the event fires only after that call returns.
 */
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResShopRefreshResultHandler : Handler {
	
	public ResShopRefreshResultHandler(){
	}

	public override void Action ()
	{
		ResShopRefreshResultMessage o = (ResShopRefreshResultMessage)message;
        GameCenter.shopSystem.ShopRefreshResult(o.ShopType,o.RefreshTimes, o.Result);
        Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIShop_Refresh,o.ShopType);
    }
}
