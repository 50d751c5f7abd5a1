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

    public void Update()
    {
    }
}
