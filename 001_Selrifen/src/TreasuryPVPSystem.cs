/*
 * Holds client state for a PVP mode driven by server messages: win and fail counts, an open flag,
 * a countdown and pending reward lists. The handlers copy message fields, add rewards through
 * Player.AddRewards, and three of the four broadcast UITreasuryPVPRefresh. Update must be called
 * with elapsed time for NewbieOpenTime to count down.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
using UnityEngine;

public class TreasuryPVPSystem
{
	public bool IsCompleteVictory;

	public int WinCount;

	public int FailCount;

	public bool IsOpen;

	public float NewbieOpenTime;

	/// <summary>
	/// WinReward and RewardString grow together, one string per reward, so index i in both refers
	/// to the same reward. They are cleared together on a loss.
	/// </summary>
	public List<Reward> WinReward = new List<Reward>();

	public List<string> RewardString = new List<string>();

	public void Initialization()
	{
	}

	public void Update(float delta)
	{
		// Counts down while positive; an overshoot below zero is clamped to 0 on the next call.
		// For example, 0.5 with delta 0.8 becomes -0.3, then 0.
		if (this.NewbieOpenTime > 0f)
		{
			this.NewbieOpenTime -= delta;
		}
		else if (this.NewbieOpenTime < 0f)
		{
			this.NewbieOpenTime = 0f;
		}
	}

	/// <summary>
	/// Appends to the reward lists without clearing them, so these entries add to any earlier ones.
	/// No refresh is broadcast.
	/// </summary>
	public void onResJinkuCompleteVictoryRewardHandler(ResJinkuCompleteVictoryRewardMessage msg)
	{
		this.IsCompleteVictory = true;
		Player.AddRewards(msg.Rewards);
		int i = 0;
		int count = msg.Rewards.Count;
		while (i < count)
		{
			this.WinReward.Add(msg.Rewards[i]);
			this.RewardString.Add("金库全胜提示");
			i++;
		}
	}

	public void onResJinkuWinTimesHandler(ResJinkuWinTimesMessage msg)
	{
		this.WinCount = msg.WinTimes;
		this.FailCount = msg.FailTimes;
		Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UITreasuryPVPRefresh);
	}

	public void onResJinkuRewardHandler(ResJinkuRewardMessage msg)
	{
		this.WinCount = msg.WinTimes;
		this.FailCount = msg.FailTimes;
		Player.AddRewards(msg.Rewards);
		// On a win, sets GameMainSystem.战斗前页面 and appends the rewards; any other Win value empties
		// both lists.
		if (msg.Win == 1)
		{
			GameMainSystem.战斗前页面 = 战斗前页面类型.金库;
			int i = 0;
			int count = msg.Rewards.Count;
			while (i < count)
			{
				this.WinReward.Add(msg.Rewards[i]);
				this.RewardString.Add("恭喜您获得了以下奖励");
				i++;
			}
		}
		else
		{
			this.WinReward.Clear();
			this.RewardString.Clear();
		}
		Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UITreasuryPVPRefresh);
	}

	public void onResEnterPvpHandler(ResEnterPvpMessage msg)
	{
		this.IsOpen = (msg.Result == 0);
		// The remaining time is EnterTime minus the heartbeat server time, in whatever units those
		// two values use. Update clamps a negative result to 0.
		this.NewbieOpenTime = msg.EnterTime - GameCenter.heartSystem.ServerTime;
		Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UITreasuryPVPRefresh);
	}

	public void RequestWinTimes()
	{
		ReqJinkuWinTimesMessage reqJinkuWinTimesMessage = new ReqJinkuWinTimesMessage();
		Networker.Instance.SendMessage(reqJinkuWinTimesMessage, reqJinkuWinTimesMessage.GetId());
	}
}
