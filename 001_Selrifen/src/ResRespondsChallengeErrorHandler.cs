using Selrifen.NetWorker;

/// <summary>
/// 接受挑战失败
/// </summary>
public class ResRespondsChallengeErrorHandler : Handler {

	public override void Action()
	{
		ResRespondsChallengeErrorMessage realmsg = (ResRespondsChallengeErrorMessage)message;
		GameCenter.socialSystem.OnRespondsChallengeError(realmsg);
	}
}
