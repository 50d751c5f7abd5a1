using Selrifen.NetWorker;

/// <summary>
/// 挑战超时
/// </summary>
public class ResChallengeOverdueHandler : Handler {

	public override void Action()
	{
		ResChallengeOverdueMessage realmsg = (ResChallengeOverdueMessage)message;
		GameCenter.socialSystem.OnChallengeTimeOut(realmsg);
	}
}
