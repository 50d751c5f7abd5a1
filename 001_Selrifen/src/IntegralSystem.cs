/// <summary>
/// 积分奖励系统
/// </summary>
public class IntegralSystem
{
    //已领取的积分奖励: 奖励id -> 选择的礼包序号
    private Map<int, int> integralRewards = new Map<int, int>();

    public Map<int, int> IntegralRewards
    {
        get { return integralRewards; }
    }

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        integralRewards.Clear();
    }

    public void ResIntegralReward(ResCardPointRewardMessage msg)
    {
        if (msg.Result == 0)
        {
            integralRewards[msg.RewardId] = msg.SelectIndex;
            Player.AddRewards(msg.Rewards);
            MessageBox.ShowReward(msg.Rewards);
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIIntegral_Refresh);
    }

    public void Update()
    {
    }
}
