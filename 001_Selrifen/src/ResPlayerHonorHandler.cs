/*
 * Stores the received PlayerHonor on Player.PlayerData.playerHonor, replacing any previous value,
 * and only then broadcasts UIEventDefine.UIHonorRefresh so that listeners read the new data.
 */
using System;
using Selrifen.NetWorker;

public class ResPlayerHonorHandler:Handler {
    public ResPlayerHonorHandler():base(){
    }
	
	public override void Action() {
		ResPlayerHonorMessage msg = (ResPlayerHonorMessage)message;

        Player.PlayerData.playerHonor = msg.Honor;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIHonorRefresh);
	}
}
