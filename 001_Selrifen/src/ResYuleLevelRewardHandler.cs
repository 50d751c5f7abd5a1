/*
 * Casts the received message to ResYuleLevelRewardMessage and forwards it to
 * GameCenter.pvpSystem.onResYuleLevelRewardHandler.
 */
using UnityEngine;
using Selrifen.NetWorker;

public class ResYuleLevelRewardHandler: Handler {

	public ResYuleLevelRewardHandler() 
	{

	}

	public override void Action() {
		ResYuleLevelRewardMessage msg = (ResYuleLevelRewardMessage)message;
        GameCenter.pvpSystem.onResYuleLevelRewardHandler(msg);
	}
}
