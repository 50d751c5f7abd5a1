/*
 * Casts the incoming message to ResChallengeBattleMessage and broadcasts it, together with a false
 * flag, under UIEventDefine.UIPVEEnterFight through the EventManager singleton.
 */
using System;
using Selrifen.NetWorker;

public class ResChallengeBattleHandler:Handler {
    public ResChallengeBattleHandler():base(){
    }
	
	public override void Action() {
		ResChallengeBattleMessage msg = (ResChallengeBattleMessage)message;

		Singleton<EventManager>.Instance.Broadcast<bool, object>(UIEventDefine.UIPVEEnterFight,false,msg);
	}
}
