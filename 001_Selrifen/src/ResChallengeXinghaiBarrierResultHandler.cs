/*
 * Casts the received message to ResChallengeXinghaiBarrierResultMessage and forwards it to
 * GameCenter.oceanStarSystem; a message of any other type makes the cast throw.
 */
using UnityEngine;
using Selrifen.NetWorker;

public class ResChallengeXinghaiBarrierResultHandler: Handler {

	public ResChallengeXinghaiBarrierResultHandler() 
	{

	}

	public override void Action() {
		ResChallengeXinghaiBarrierResultMessage msg = (ResChallengeXinghaiBarrierResultMessage)message;
        GameCenter.oceanStarSystem.onResChallengeXinghaiBarrierResultHandler(msg);
	}
}
