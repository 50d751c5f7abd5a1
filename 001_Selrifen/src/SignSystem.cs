/// <summary>
/// 七日签到系统
/// </summary>
public class SignSystem
{
    //本轮已签到天数
    public int SignTimes;
    //签到轮数
    public int SignRounds;
    //今日是否已签到 0未签 1已签
    public int SignDeal;

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        SignTimes = 0;
        SignRounds = 0;
        SignDeal = 0;
    }

    public void GetSignInfo(ResSigninInfoMessage msg)
    {
        SignTimes = msg.SiginTimes;
        SignRounds = msg.SigninRound;
        SignDeal = msg.SigninDeal;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISignIn_Tip);
    }

    public void ResSignReward(ResSigninRewardMessage msg)
    {
        if (msg.Result != 0)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISignIn_Click);
            return;
        }
        SignTimes = msg.SiginTimes;
        SignRounds = msg.SigninRound;
        SignDeal = 1;
        GameCenter.gameMainSystem.signInfo = msg;
        Player.AddRewards(msg.Rewards);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISignIn_Refresh, msg);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISignIn_Click);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISignIn_Tip);
    }

    public void Update(float delta)
    {
    }
}
