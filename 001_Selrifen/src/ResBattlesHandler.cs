/*
 * Casts the received message to ResBattlesMessage and passes it to
 * GameCenter.campaignSystem.OnResBattles.
 */
using System;
using Selrifen.NetWorker;

public class ResBattlesHandler:Handler {
    public ResBattlesHandler():base(){
    }
	
	public override void Action() {
		ResBattlesMessage msg = (ResBattlesMessage)message;
		GameCenter.campaignSystem.OnResBattles(msg);
	}
}
