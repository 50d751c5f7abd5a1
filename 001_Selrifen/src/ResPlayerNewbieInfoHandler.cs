/*
 * Casts the incoming message to ResPlayerNewbieInfoMessage and hands it whole to Player.InitGuide.
 */
using System;
using Selrifen.NetWorker;

public class ResPlayerNewbieInfoHandler:Handler {
    public ResPlayerNewbieInfoHandler():base(){
    }
	
	public override void Action() {
		ResPlayerNewbieInfoMessage msg = (ResPlayerNewbieInfoMessage)message;
		Player.InitGuide(msg);
	}
}
