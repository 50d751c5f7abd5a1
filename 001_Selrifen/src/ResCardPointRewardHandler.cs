using Selrifen.NetWorker;

/// <summary>
/// 领取抽卡积分奖励返回
/// </summary>
public class ResCardPointRewardHandler : Handler {

	public override void Action()
	{
		ResCardPointRewardMessage realmsg = (ResCardPointRewardMessage)message;
		GameCenter.integralSystem.ResIntegralReward(realmsg);
	}
}
