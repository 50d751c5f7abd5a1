/*
 * Casts the received message to ResChallengeXinghaiBarrierMessage and hands it to
 * GameCenter.oceanStarSystem; the cast throws if another message type is attached.
 */
using UnityEngine;
using Selrifen.NetWorker;

public class ResChallengeXinghaiBarrierHandler: Handler {

	public ResChallengeXinghaiBarrierHandler() 
	{

	}

	public override void Action() {
		ResChallengeXinghaiBarrierMessage msg = (ResChallengeXinghaiBarrierMessage)message;
        GameCenter.oceanStarSystem.onResChallengeXinghaiBarrierHandler(msg);
	}
}
