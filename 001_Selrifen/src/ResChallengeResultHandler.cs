using Selrifen.NetWorker;

/// <summary>
/// 挑战被接受
/// </summary>
public class ResChallengeResultHandler : Handler {

	public override void Action()
	{
		ResChallengeResultMessage realmsg = (ResChallengeResultMessage)message;
		GameCenter.socialSystem.OnChallengeAccept(realmsg);
	}
}
