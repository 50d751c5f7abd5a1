using Selrifen.NetWorker;

/// <summary>
/// 挑战被拒绝
/// </summary>
public class ResRefuseChallengeHandler : Handler {

	public override void Action()
	{
		ResRefuseChallengeMessage realmsg = (ResRefuseChallengeMessage)message;
		GameCenter.socialSystem.OnChallengeRefuse(realmsg);
	}
}
