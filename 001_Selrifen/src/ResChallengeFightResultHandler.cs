using Selrifen.NetWorker;

/// <summary>
/// 挑战战斗结果
/// </summary>
public class ResChallengeFightResultHandler : Handler {

	public override void Action()
	{
		ResChallengeFightResultMessage realmsg = (ResChallengeFightResultMessage)message;
		GameCenter.socialSystem.OnChallengeFightResult(realmsg);
	}
}
