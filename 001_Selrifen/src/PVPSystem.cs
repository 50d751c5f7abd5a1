/*
 * Client-side state and message handling for the PVP modes. It sends enter, match, cancel and
 * score-refresh requests through Networker and handles the server replies. Reply handlers turn
 * absolute server timestamps into remaining times, which Update(delta) counts down to zero. They
 * also store scores and ranks on Player.PlayerData, queue reward entries for the fun-match result
 * screen, and broadcast UI refresh events. One search dialog handle, m_messageboxTime, is opened
 * when matching starts and closed by the match replies, by match failure and by UnInitialization.
 */
using System.Collections.Generic;
using System;
using Selrifen.NetWorker;
using UnityEngine;

public class PVPSystem
{

    public static int PlayerMaxPVPLevel = 39;


    /// <summary>
    /// Rewards and their captions for the fun-match result screen, kept index-aligned with one
    /// caption per reward. Wins append to them, and only a lost fun match clears them in this code.
    /// </summary>
    public List<Reward> YuLeReward = new List<Reward>();
    public List<string> YuLeString = new List<string>();
    public List<Reward> JiFenReward = new List<Reward>();
    public List<string> JiFenString = new List<string>();
    public int PVPRank = 0;
    /// <summary>
    /// Set from season history; zero means no past season rank, which is what isCanGetRankAward
    /// checks.
    /// </summary>
    public int PVPOldRank = 0;
    public int CurrencyGetAwardTime = 0;
    /// <summary>
    /// Remaining time until each mode opens, in server-time units; Update counts these down and
    /// holds them at zero.
    /// </summary>
    public float RankOpenTime = 0;
    public float NewbieOpenTime = 0;
    public float WeekOpenTime = 0;
    public int YuLeRewardTimes = 0;
    public int JiFenRewardTimes = 0;
    public int AddPVPJiFenScroe = 0; // 每次PVP获得的积分量
    public int ContinuousWinTimes = 0;
    public float SeasonTime = 0; //赛季时间
    /// <summary>
    /// The open search dialog, or null; it is closed before being replaced, so at most one is kept.
    /// </summary>
    public MessageBoxTime m_messageboxTime = null;
    public bool isOpenNewbie = false;
    public bool isOpenRank = false;
    public bool isOpenWeek = false;

    public bool isCanGetRankAward()
    {
        return PVPOldRank > 0;
    }

    //发送请求开始匹配阶段协议
    public void EnterPVP(FightType type)
    {
        ReqEnterPvpMessage msg = new ReqEnterPvpMessage();
        msg.FightType = (int)type;
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    //发送竞技场和娱乐赛的匹配
    public void MatchPvp(FightType type, long DeckId)
    {
        ReqMatchPvpMessage msg = new ReqMatchPvpMessage();
        msg.FightType = (int)type;
        msg.CardGroupId = DeckId;
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    //申请刷新积分赛的积分(上线后，刷新一次)
    public void RequestJiFenScore() {
        ReqJifenScoreMessage msg = new ReqJifenScoreMessage();
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    //申请刷新娱乐赛的记录(玩家刷新/战斗胜利，刷新一次)
    public void RequestYuLeWinTimes()
    {
        ReqYuleWinTimesMessage msg = new ReqYuleWinTimesMessage();
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    //返回进入PVP阶段的协议 
    public void ResEnterPVP(ResEnterPvpMessage msg)
    {
        // Each remaining time is EnterTime minus current server time; for example, EnterTime 5000
        // at server time 4940 gives 60. The fun match is marked open whatever Result says, but the
        // ranked and weekly modes only when Result is 0.
        switch ((FightType)msg.FightType)
        {
            case FightType.PVP娱乐赛:
                NewbieOpenTime = msg.EnterTime - GameCenter.heartSystem.ServerTime;
				isOpenNewbie = true;
                break;
            case FightType.PVP积分赛:
                RankOpenTime = msg.EnterTime - GameCenter.heartSystem.ServerTime;
				isOpenRank = msg.Result == 0 ? true : false;
                break;
            case FightType.PVP周赛:
                WeekOpenTime = msg.EnterTime - GameCenter.heartSystem.ServerTime;
				isOpenWeek = msg.Result == 0 ? true : false;
                break;
        }
        //PVP界面刷新
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPRefresh);
    }

    //匹配协议（阶段二）
    public void ResMatchPVP(ResMatchPvpMessage msg)
    {
        FLogger.LogError("ResMatchPvpMessage 匹配结果 = " + msg.Result);
        MessageTipControl.Instance.EndLoading();
        // Any previous search dialog is closed first, so the handle never refers to an old window.
        if (m_messageboxTime)
        {
            m_messageboxTime.CloseWin();
            m_messageboxTime = null;
        }
        switch (msg.Result)
        {
            case 0:
                // The search timeout defaults to 60. The vault mode uses its configured limit, and
                // the meteor-fist and weekly modes share the weekly limit.
                double match = 60;
                switch ((FightType)msg.FightType)
                {
                    case FightType.PVP金库:
                        match = GameDatas.clientGameData.金库匹配时间上限;
                        break;
                    case FightType.PVP流星拳赛:
                        match = GameDatas.clientGameData.周赛匹配时间上限;
                        break;
                    case FightType.PVP周赛:
                        match = GameDatas.clientGameData.周赛匹配时间上限;
                        break;
                }
                // The dialog's cancel button calls CancelMatch, which sends the cancel request.
                m_messageboxTime = MessageBox.ShowMessage("提示", "搜索对手", (int)match, MessageBoxButtonChoice.Ok, CancelMatch, null, null, "取消");
                break;
            case 1:
                MessageBox.ShowMessage("提示", "状态错误");
                break;
            case 2:
                MessageBox.ShowMessage("提示", "抱歉，活动未开放");
                break;
            case 3:
                MessageBox.ShowMessage("提示", "抱歉，未解锁该功能");
                break;
            case 10:
                MessageBox.ShowMessage("提示", "抱歉，没有该卡组信息");
                break;
            case 11:
                MessageBox.ShowMessage("提示", "抱歉，卡组不能使用");
                break;
            case 12:
                MessageBox.ShowMessage("提示", "卡组战斗力不够");
                break;
            case 13:
                MessageBox.ShowMessage("提示", "匹配次数已达上限");
                break;
            case 15:
                MessageBox.ShowMessage("提示", "胜利次数已达上线");
                break;
            case 16:
                MessageBox.ShowMessage("提示", "失败次数已达上线");
                break;
            case 21:
                MessageBox.ShowMessage("提示", "卡组必须使用两个种族");
                break;
            case 22:
                MessageBox.ShowMessage("提示", "该卡组的种族不能使用");
                break;
            default:
                MessageBox.ShowMessage("提示", "匹配失败");
                break;
        }
    }

    public void SelectDeck(int index)
    {
        Player.当前套牌编号 = index;
        // Stored under a per-account key, so the chosen deck index is kept in PlayerPrefs.
        PlayerPrefs.SetInt(ClientSetting.Account + "DeckIndex", Player.当前套牌编号);
    }

    public void Initialization()
    {

    }

    /// <summary>
    /// Each timer shrinks by delta while positive. A step that overshoots leaves a negative value
    /// that the next call clamps to zero; for example, 0.5 minus 0.7 gives -0.2, then 0.
    /// </summary>
    public void Update(float delta)
    {
        if (NewbieOpenTime > 0)
            NewbieOpenTime -= delta;
        else if (NewbieOpenTime < 0)
            NewbieOpenTime = 0;

        if (RankOpenTime > 0)
            RankOpenTime -= delta;
        else if (RankOpenTime < 0)
            RankOpenTime = 0;

        if (WeekOpenTime > 0)
            WeekOpenTime -= delta;
        else if (WeekOpenTime < 0)
            WeekOpenTime = 0;

        if (SeasonTime > 0)
            SeasonTime -= delta;
        else if (SeasonTime < 0)
            SeasonTime = 0;

    }

    //积分赛战斗结束
    public void OnRewardMessage(ResJifenRewardMessage msg)
    {
        // The best grade is overwritten, and the score change is added to the stored score.
        Player.PlayerData.PVP_DanBest = msg.MaxGrade;
        Player.PlayerData.PVP_DanIntegral += (int)msg.ChangeScore;
        Player.AddRewards(msg.Rewards);
        GameMainSystem.战斗前页面 = 战斗前页面类型.积分赛;

        // Below the reward cap, the first reward is shown. Exactly at the cap, that reward is
        // shown with the cap notice; above the cap, a zero gold reward is shown with the notice. A
        // loss only zeroes AddPVPJiFenScroe.
        if (msg.Win == 1)
        {
            JiFenRewardTimes = msg.RewardTimes;
            AddPVPJiFenScroe = (int)msg.ChangeScore;
            if (JiFenRewardTimes < GameDatas.clientGameData.PVP最大奖励次数)
                GameMain.Instance.打开奖励界面((奖励类型)msg.Rewards[0].RewardType, msg.Rewards[0].RewardNumber, GameMain.Instance.ShowPVPResult, AddPVPJiFenScroe, "对战获胜");
            else if (JiFenRewardTimes == GameDatas.clientGameData.PVP最大奖励次数 && msg.Rewards != null && msg.Rewards.Count > 0)
                GameMain.Instance.打开奖励界面((奖励类型)msg.Rewards[0].RewardType, msg.Rewards[0].RewardNumber, GameMain.Instance.ShowPVPResult, AddPVPJiFenScroe, "对战获胜", LanguageTool.GetTextByKey("PVP超过奖励次数", GameDatas.clientGameData.PVP最大奖励次数));
            else
                GameMain.Instance.打开奖励界面(奖励类型.金币, 0, GameMain.Instance.ShowPVPResult, AddPVPJiFenScroe, "对战获胜", LanguageTool.GetTextByKey("PVP超过奖励次数", GameDatas.clientGameData.PVP最大奖励次数));
        }
        else
            AddPVPJiFenScroe = 0;

        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPJiFenRefresh);
    }

    //领取赛季奖励返回
    public void OnScoreRewardMessage(ResJifenScoreRewardMessage msg)
    {
        Player.AddRewards(msg.Rewards, true);
        MessageBox.ShowReward(msg.Rewards);

        // Asks for season info afterwards; its reply, OnScoreRewardInfoMessage, updates PVPOldRank
        // and so isCanGetRankAward.
        ReqJifenScoreRewardInfoMessage m = new ReqJifenScoreRewardInfoMessage();
        Networker.Instance.SendMessage(m, m.GetId());
    }

    //查看赛季信息
    public void OnScoreRewardInfoMessage(ResJifenScoreRewardInfoMessage msg)
    {
        Player.PlayerData.HistoryRank = Player.获取玩家段位(msg.HistoryScore);
        // A history score of 0 leaves PVPOldRank at 0, although HistoryRank is still set from that
        // score.
        PVPOldRank = msg.HistoryScore > 0 ? Player.PlayerData.HistoryRank : 0;
    }

    //取消匹配
    public void CancelMatch()
    {
        ReqCancelMatchPvpMessage msg = new ReqCancelMatchPvpMessage();
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    //进入比赛
    public void onResMatchHandler(ResMatchMessage msg)
    {
        if (m_messageboxTime)
        {
            m_messageboxTime.CloseWin();
            m_messageboxTime = null;
        }
        // Records which lobby page to return to after the battle; other fight types leave the
        // previous value.
        switch ((FightType)msg.FightType)
        {
            case FightType.PVP娱乐赛:
                GameMainSystem.战斗前页面 = 战斗前页面类型.娱乐赛;
                break;
            case FightType.PVP积分赛:
                GameMainSystem.战斗前页面 = 战斗前页面类型.积分赛;
                break;
            case FightType.PVP金库:
                GameMainSystem.战斗前页面 = 战斗前页面类型.金库;
                break;
            case FightType.PVP周赛:
                GameMainSystem.战斗前页面 = 战斗前页面类型.周赛;
                break;
            case FightType.PVP流星拳赛:
                GameMainSystem.战斗前页面 = 战斗前页面类型.流星拳赛;
                break;
        }
    }

    //娱乐赛 返回Type为2
    public void onResYuleLevelRewardHandler(ResYuleLevelRewardMessage msg)
    {
        // Adds the level-up rewards, refreshes the fun-match view, then broadcasts the new level
        // together with its rewards.
        Player.AddRewards(msg.Rewards);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPYuLeRefresh);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPYuLeUp, msg.YuleLevel, msg.Rewards);
    }

    //娱乐赛 返回Type为1
    public void onResYuleRewardHandler(ResYuleRewardMessage msg)
    {
        Player.PlayerData.YuLeWinTime = msg.WinTimes;
        Player.AddRewards(msg.Rewards);
        GameMainSystem.战斗前页面 = 战斗前页面类型.娱乐赛;
        if (msg.Win == 1)
        {
            YuLeRewardTimes = msg.RewardTimes;
            // Every reward gets a caption: the plain win text below the cap, otherwise the cap
            // notice.
            for (int i = 0; i < msg.Rewards.Count; i++)
            {
                YuLeReward.Add(msg.Rewards[i]);
                if (YuLeRewardTimes < GameDatas.clientGameData.PVP最大奖励次数)
                    YuLeString.Add(LanguageTool.GetTextByKey("对战获胜"));
                else if (YuLeRewardTimes == GameDatas.clientGameData.PVP最大奖励次数 && msg.Rewards != null && msg.Rewards.Count > 0)
                    YuLeString.Add(LanguageTool.GetTextByKey("PVP超过奖励次数", GameDatas.clientGameData.PVP最大奖励次数));
                else
                    YuLeString.Add(LanguageTool.GetTextByKey("PVP超过奖励次数", GameDatas.clientGameData.PVP最大奖励次数));
            }

            // At or past the cap with nothing queued, a zero-valued placeholder reward and the cap
            // notice are added, so the result screen still has an entry.
            if (YuLeRewardTimes >= GameDatas.clientGameData.PVP最大奖励次数 && YuLeReward.Count <= 0)
            {
                Reward reward = new Reward();
                reward.RewardType = 0;
                reward.RewardId = 0;
                reward.RewardNumber = 0;
                YuLeReward.Add(reward);
                YuLeString.Add(LanguageTool.GetTextByKey("PVP超过奖励次数", GameDatas.clientGameData.PVP最大奖励次数));
            }
            T_funMatchBean beanData = SrcFactory.t_funMatchContainer.GetBean(Player.PlayerData.YuLeLevel);
            if (msg.WinTimes == getYuLeTotalUpgroundCount(Player.PlayerData.YuLeLevel))
            {
            }

        }
        else
        {
            // A loss discards any queued rewards and captions. During the tutorial, the
            // exit-battle guide step is queued for when the battle ends.
            YuLeReward.Clear();
            YuLeString.Clear();
            if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
            {
                GameMain.Instance.AddOverBattleOver(delegate ()
                {
                    UIGuideManagerForm.Instance.DoGuideUI(UIGuide.退出战斗, 0);
                });
            }
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPYuLeRefresh);
    }

    //匹配失败
    public void onResMatchFailedHandler(ResMatchFailedMessage msg)
    {
        if (m_messageboxTime)
        {
            m_messageboxTime.CloseWin();
            m_messageboxTime = null;
        }
        FLogger.LogError("返回匹配失败 == ", (FightType)msg.FightType, "  ==  == ", msg.Reason);
        // Only reasons 1 to 3 show a message; other reasons just close the dialog and log.
        switch (msg.Reason)
        {
            case 1:
                MessageBox.ShowMessage("提示", "状态错误");
                break;
            case 2:
                MessageBox.ShowMessage("提示", "活动未开放");
                break;
            case 3:
                MessageBox.ShowMessage("提示", "匹配对手超时");
                break;
        }
    }

    //刷新积分赛
    public void onResJifenScoreHandler(ResJifenScoreMessage msg)
    {
        Player.PlayerData.PVP_DanIntegral = (int)msg.Score;
        Player.PlayerData.PVP_DanBest = msg.MaxGrade;
        ContinuousWinTimes = msg.ContinuousWinTimes;
        // The season end becomes a remaining time that Update counts down.
        SeasonTime = msg.SeasonTime - GameCenter.heartSystem.ServerTime;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPJiFenRefresh);

    }


    /// <summary>
    /// Sums Upgrade over rows 1 to level of the fun-match table and skips missing rows. Rows with
    /// Upgrade 3 and 5 give 8 for level 2, and a level below 1 gives 0.
    /// </summary>
    public int getYuLeTotalUpgroundCount(int level)
    {
        int total = 0;
        for (int i = 1; i <= level; i++)
        {
            T_funMatchBean node = SrcFactory.t_funMatchContainer.GetBean(i);
            if (node != null)
                total += node.Upgrade;
        }
        return total;
    }


    public void UnInitialization()
    {
        // Closes the search dialog if one is still open.
        if (m_messageboxTime)
        {
            m_messageboxTime.CloseWin();
            m_messageboxTime = null;
        }
    }
}
