/*
 * Casts the incoming message to ResChallengeBattleResultMessage and forwards it unchanged to
 * GameCenter.pveSystem.OnChallengeBattleResult.
 */
using System;
using Selrifen.NetWorker;

public class ResChallengeBattleResultHandler:Handler {
    public ResChallengeBattleResultHandler():base(){
    }
	
	public override void Action() {
		ResChallengeBattleResultMessage msg = (ResChallengeBattleResultMessage)message;
		GameCenter.pveSystem.OnChallengeBattleResult( msg );
	}
}
