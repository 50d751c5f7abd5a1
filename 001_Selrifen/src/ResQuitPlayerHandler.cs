/*
 * Action casts the message to ResQuitPlayerMessage and does nothing further with it.
 */
using Selrifen.NetWorker;


public class ResQuitPlayerHandler : Handler {


	public override void Action()
	{
	    ResQuitPlayerMessage realmsg = (ResQuitPlayerMessage)message;


	}
}
