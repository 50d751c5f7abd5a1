/*
 * Stores msg.BuyNum as the player's TodayBuyEnergyCount first, then passes the whole
 * ResVitalityMessage to GameCenter.pveSystem.InitStamina.
 */
using UnityEngine;
using Selrifen.NetWorker;

public class ResVitalityHandler: Handler {

	public ResVitalityHandler() 
	{

	}

	public override void Action() {
		ResVitalityMessage msg = (ResVitalityMessage)message;
        Player.PlayerData.TodayBuyEnergyCount = msg.BuyNum;
	    GameCenter.pveSystem.InitStamina(msg);
	}
}
