using Selrifen.NetWorker;

/// <summary>
/// 收到挑战
/// </summary>
public class ResChallengeHandler : Handler {

	public override void Action()
	{
		ResChallengeMessage realmsg = (ResChallengeMessage)message;
		GameCenter.socialSystem.OnChallengeRequest(realmsg);
	}
}
