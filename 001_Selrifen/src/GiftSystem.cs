/// <summary>
/// 礼包系统(月卡每日礼包等)
/// </summary>
public class GiftSystem
{
    private Map<int, GiftInfo> mapGifts = new Map<int, GiftInfo>();

    public Map<int, GiftInfo> MapGifts
    {
        get { return mapGifts; }
    }

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        mapGifts.Clear();
    }

    public void GetGiftMap(GiftInfo gift)
    {
        mapGifts[gift.GiftId] = gift;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.GetMonthCardRefresh);
    }

    /// <summary>
    /// 领取礼包返回
    /// </summary>
    public void ShowGiftReward(ResGiftRewardMessage msg)
    {
        if (msg.Result == 0)
        {
            Player.AddRewards(msg.Rewards);
            MessageBox.ShowReward(msg.Rewards);
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.GetMonthCardRefresh);
    }

    public void Update(float delta)
    {
    }
}
