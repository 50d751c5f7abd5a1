/*
 * Casts the received message to ResXinghaiBarriersMessage and forwards it to
 * GameCenter.oceanStarSystem.onResXinghaiBarriersHandler.
 */
using UnityEngine;
using Selrifen.NetWorker;

public class ResXinghaiBarriersHandler: Handler {

	public ResXinghaiBarriersHandler() 
	{

	}

	public override void Action() {
		ResXinghaiBarriersMessage msg = (ResXinghaiBarriersMessage)message;
        GameCenter.oceanStarSystem.onResXinghaiBarriersHandler(msg);
	}
}
