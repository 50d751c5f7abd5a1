/*
 * Casts the received message to ResYuleRewardMessage and passes it to
 * GameCenter.pvpSystem.onResYuleRewardHandler.
 */
using UnityEngine;
using Selrifen.NetWorker;

public class ResYuleRewardHandler: Handler {

	public ResYuleRewardHandler() 
	{

	}

	public override void Action() {
		ResYuleRewardMessage msg = (ResYuleRewardMessage)message;
        GameCenter.pvpSystem.onResYuleRewardHandler(msg);
	}
}
