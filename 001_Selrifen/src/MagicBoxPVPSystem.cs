/*
 * Holds the client-side state of the magic box match mode and exchanges it with the server. The
 * Request methods only send messages. The on...Handler methods receive the replies, overwrite the
 * public fields from them and broadcast UI events through EventManager so views refresh.
 * onResMoheWinTimesHandler is the main state refresh, replacing counts and card lists wholesale,
 * while the failure handlers end the loading tip and show a dialog per reason code. Update counts
 * NewbieOpenTime down each frame toward zero after onResEnterPvpHandler sets it.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 限制赛系统
/// </summary>
public class MagicBoxPVPSystem
{
    public int OpenTimes;
    public int FreeTimes;
    /// <summary>
    /// Starts true, so the first state refresh that reports an open match does not broadcast the
    /// join event; InitMagicBoxData sets it to false.
    /// </summary>
    public bool IsJoined = true;
    public bool IsOpen;
    public float NewbieOpenTime;
    public int FailTimes;
    public int WinTimes;
    public int OpenBoxCount;
    public List<int> NewCardsInBox = new List<int>();
    public List<int> CardsInBox = new List<int>();
    public List<int> CardsAddToBox = new List<int>();
    public List<int> CardsRemove = new List<int>();
    /// <summary>
    /// -1 marks no next race; InitMagicBoxData resets it to this value.
    /// </summary>
    public int NextRace = -1;
    public List<Reward> WinReward = new List<Reward>();

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialization()
    {
    }

    /// <summary>
    /// 帧更新
    /// </summary>
    /// <param name="delta"></param>
    public void Update(float delta)
    {
        // Counts down by delta and, on the call after it passes below zero, clamps the overshoot
        // to zero: 0.5 minus 0.8 gives -0.3, then 0 on the next call.
        if (NewbieOpenTime > 0)
        {
            NewbieOpenTime -= delta;
        }
        else if (NewbieOpenTime < 0)
        {
            NewbieOpenTime = 0;
        }
    }

    /// <summary>
    /// Resets counters, join state and box card lists, but leaves OpenTimes, FreeTimes, WinReward
    /// and the pending CardsAddToBox and CardsRemove lists as they were.
    /// </summary>
    public void InitMagicBoxData()
    {
        FailTimes = 0;
        WinTimes = 0;
        IsJoined = false;
        OpenBoxCount = 0;
        NewCardsInBox = new List<int>();
        CardsInBox = new List<int>();
        NextRace = -1;
    }

    #region 请求协议
    /// <summary>
    /// 请求参赛
    /// </summary>
    public void RequestJoinMagicBox(int joinType)
    {
        // Sends the OpenTimes value last received in onResMoheWinTimesHandler along with the
        // requested join type.
        ReqMoheOpenMessage msg = new ReqMoheOpenMessage();
        msg.OpenType = joinType;
        msg.OpenTimes = OpenTimes;
        Networker.Instance.SendMessage(msg,msg.GetId());
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    public void RequestWinTimes()
    {
        ReqMoheWinTimesMessage msg = new ReqMoheWinTimesMessage();
        Networker.Instance.SendMessage(msg,msg.GetId());
    }

    /// <summary>
    /// 保存编辑的配置
    /// </summary>
    public void ReuqestSaveBoxCard(List<int> removeCards, List<int> addCards)
    {
        ReqMoheSaveMessage msg = new ReqMoheSaveMessage();
        msg.AddCards = addCards;
        msg.RemoveCards = removeCards;
        Networker.Instance.SendMessage(msg,msg.GetId());
    }

    /// <summary>
    /// 请求抽卡
    /// </summary>
    public void RequestDrawBoxCard()
    {
        ReqMoheDrawMessage msg = new ReqMoheDrawMessage();
        Networker.Instance.SendMessage(msg,msg.GetId());
    }
    #endregion


    #region 响应协议
    /// <summary>
    /// 响应 限时赛什么时候开启
    /// </summary>
    /// <param name="msg"></param>
    public void onResEnterPvpHandler(ResEnterPvpMessage msg)
    {
        // Result 0 means open; the remaining time is the entry time minus the current server time,
        // which Update then counts down.
        IsOpen = msg.Result == 0;
        NewbieOpenTime =  msg.EnterTime - GameCenter.heartSystem.ServerTime;

        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIMagicBoxRefresh);
    }

    /// <summary>
    /// 响应限时赛参赛结果
    /// </summary>
    /// <param name="msg"></param>
    public void onResOpenMoheFailMessage(ResOpenMoheFailMessage msg)
    {
        // Reasons 1 to 4 get a dialog; any other reason is only logged after the loading tip ends.
        MessageTipControl.Instance.EndLoading();
        FLogger.LogError("限制赛_参赛结果_ = " +msg.Reason);
        switch (msg.Reason)
        {
            case 1:
                MessageBox.ShowMessage("提示", "金币不足无法报名魔盒对决", MessageBoxButtonChoice.Ok, null, null);
                break;
            case 2:
                MessageBox.ShowMessage("提示", "活力不足无法报名魔盒对决", MessageBoxButtonChoice.Ok, null, null);
                break;
            case 3:
                MessageBox.ShowMessage("提示", "前一场魔盒对决未结束", MessageBoxButtonChoice.Ok, null, null);
                break;
            case 4:
                MessageBox.ShowMessage("提示", "魔盒未解锁", MessageBoxButtonChoice.Ok, null, null);
                break;
        }
    }

    /// <summary>
    /// 响应抽卡
    /// </summary>
    /// <param name="msg"></param>
    public void onResDrawMoheFailHandler(ResDrawMoheFailMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        FLogger.LogError("限制赛_抽卡结果_"+ msg.Reason);
        switch (msg.Reason)
        {
            case 1:
                MessageBox.ShowMessage("提示", "魔盒抽卡已经抽完", MessageBoxButtonChoice.Ok, null, null);
                break;
            case 2:
                MessageBox.ShowMessage("提示", "上次抽卡未保存", MessageBoxButtonChoice.Ok, null, null);
                break;
        }
    }

    /// <summary>
    /// 响应保存
    /// </summary>
    /// <param name="msg"></param>
    public void onResSaveMoheFailHandler(ResSaveMoheFailMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        // Reason 0 only broadcasts the save event, since the switch below has no case for it;
        // reasons 1 to 3 show errors and other values show nothing.
        if (msg.Reason == 0)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIMagicBoxSave);
        }
        switch (msg.Reason)
        {
            case 1:
                MessageBox.ShowMessage("提示", "魔盒保存错误卡牌数量错误", MessageBoxButtonChoice.Ok, null, null);
                break;
            case 2:
                MessageBox.ShowMessage("提示", "魔盒保存错误添加卡牌错误", MessageBoxButtonChoice.Ok, null, null);
                break;
            case 3:
                MessageBox.ShowMessage("提示", "魔盒保存错误移除卡牌错误", MessageBoxButtonChoice.Ok, null, null);
                break;
        }
    }

    /// <summary>
    /// 响应 魔盒参赛奖励
    /// </summary>
    /// <param name="msg"></param>
    public void onResMoheRewardHandler(ResMoheRewardMessage msg)
    {
        // The pre-battle page is set on a win and on a loss alike.
        GameMainSystem.战斗前页面 = 战斗前页面类型.流星拳赛;
        if (msg.Win == 1)
        {
            // On a win the message's reward list is kept for display and credited to the player;
            // any other Win value broadcasts the failure event and empties WinReward.
            WinReward = msg.Rewards;
            Player.AddRewards(msg.Rewards);
        }
        else
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIMagicBoxFail);
            WinReward.Clear();
        }
        FailTimes = msg.FailTimes;
        WinTimes = msg.WinTimes;
    }

    public void onResMoheCompleteVictoryRewardHandler(ResMoheCompleteVictoryRewardMessage msg)
    {
        Player.AddRewards(msg.Rewards);
        // All rewards are credited, but only the first one's type, id and number go into the
        // victory event.
        if (msg.Rewards.Count > 0)
        {
            Singleton<EventManager>.Instance.Broadcast<int, int, int>(UIEventDefine.UIMagicBoxVictory, msg.Rewards[0].RewardType, msg.Rewards[0].RewardId, msg.Rewards[0].RewardNumber);
        }
        else
        {
            FLogger.LogError("ResMoheCompleteVictoryRewardMessage is empty");
        }
    }

    /// <summary>
    /// 响应 获取时间、抽卡次数、卡牌数组
    /// </summary>
    /// <param name="msg"></param>
    public void onResMoheWinTimesHandler(ResMoheWinTimesMessage msg)
    {
        MessageTipControl.Instance.EndLoading();

        OpenTimes = msg.OpenTimes;
        OpenBoxCount = msg.DrawTimes;
        // Checked before IsJoined is updated, so the join event fires only on a change from not
        // joined to an open match.
        if (!IsJoined && msg.Opening == 1)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIMagicBoxJoin);
        }
        IsJoined = msg.Opening == 1;
        WinTimes = msg.WinTimes;
        FailTimes = msg.FailTimes;
        // The card lists are replaced with the message's own lists, while the local pending add
        // and remove edits are cleared.
        NewCardsInBox = msg.SelectCards;
        CardsInBox = msg.Cards;
        NextRace = msg.NextRace;
        FreeTimes = msg.FreeTimes;
        CardsAddToBox.Clear();
        CardsRemove.Clear();
        // Cards offered for selection trigger the open event; otherwise a plain refresh is
        // broadcast.
        if (msg.SelectCards.Count > 0)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIMagicBoxOpen);
        }
        else
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIMagicBoxRefresh);
        }

    }
    #endregion
}
