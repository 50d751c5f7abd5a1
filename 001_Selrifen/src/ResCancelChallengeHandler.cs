using Selrifen.NetWorker;

/// <summary>
/// 挑战已取消
/// </summary>
public class ResCancelChallengeHandler : Handler {

	public override void Action()
	{
		ResCancelChallengeMessage realmsg = (ResCancelChallengeMessage)message;
		GameCenter.socialSystem.OnChallengeCancel(realmsg);
	}
}
