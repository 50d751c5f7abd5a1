using Selrifen.NetWorker;

/// <summary>
/// 挑战失败
/// </summary>
public class ResChallengeErrorHandler : Handler {

	public override void Action()
	{
		ResChallengeErrorMessage realmsg = (ResChallengeErrorMessage)message;
		GameCenter.socialSystem.OnChallengeError(realmsg);
	}
}
