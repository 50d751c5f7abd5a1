/*
 * Holds client state for a PVP mode driven by server messages: counts, an open flag, a countdown,
 * the forbidden id list and a relive value. Update must be called with elapsed time for OpenTime
 * to count down. onResZhousaiRewardHandler works out which forbidden ids a loss added before it
 * overwrites the stored state, so it reads the old Forbidden and Relive first.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;
using UnityEngine;

public class WeekPVPSystem
{
	public bool IsCompleteVictory;

	public int WinCount;

	public int FailCount;

	public bool IsOpen;

	public float OpenTime;

	public bool IsWin;

	public List<Reward> WinReward = new List<Reward>();

	public List<string> RewardString = new List<string>();

	public List<int> Forbidden = new List<int>();

	public List<int> NewForbidden = new List<int>();

	/// <summary>
	/// Starts at -1 and changes only on reward messages, so a first loss can add -1 to
	/// NewForbidden.
	/// </summary>
	public int Relive = -1;

	public void Initialization()
	{
	}

	public void Update(float delta)
	{
		// Same countdown and clamp as in TreasuryPVPSystem: positive values shrink by delta,
		// negatives become 0.
		if (this.OpenTime > 0f)
		{
			this.OpenTime -= delta;
		}
		else if (this.OpenTime < 0f)
		{
			this.OpenTime = 0f;
		}
	}

	public void RequestWinTimes()
	{
		ReqZhousaiWinTimesMessage reqZhousaiWinTimesMessage = new ReqZhousaiWinTimesMessage();
		Networker.Instance.SendMessage(reqZhousaiWinTimesMessage, reqZhousaiWinTimesMessage.GetId());
	}

	public void onResEnterPvpHandler(ResEnterPvpMessage msg)
	{
		this.IsOpen = (msg.Result == 0);
		this.OpenTime = msg.EnterTime - GameCenter.heartSystem.ServerTime;
		Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIWeekPVPRefresh);
	}

	/// <summary>
	/// Updates counts and the forbidden list without broadcasting a refresh.
	/// </summary>
	public void onResZhousaiWinTimesHandler(ResZhousaiWinTimesMessage msg)
	{
		this.Forbidden = msg.Forbidden;
		this.WinCount = msg.WinTimes;
		this.FailCount = msg.FailTimes;
	}

	public void onResZhousaiRewardHandler(ResZhousaiRewardMessage msg)
	{
		this.IsWin = (msg.Win == 1);
		Player.AddRewards(msg.Rewards);
		this.NewForbidden.Clear();
		// On a loss, NewForbidden gets the ids that are new relative to the old list, plus the old
		// Relive when at most one id is new. For example, Forbidden [3,7], msg.Forbidden [3,7,9]
		// and Relive 4 give [9,4].
		if (!this.IsWin)
		{
			int i = 0;
			int count = msg.Forbidden.Count;
			while (i < count)
			{
				if (!this.Forbidden.Contains(msg.Forbidden[i]))
				{
					this.NewForbidden.Add(msg.Forbidden[i]);
				}
				i++;
			}
			if (this.NewForbidden.Count <= 1)
			{
				this.NewForbidden.Add(this.Relive);
			}
		}
		this.Relive = msg.Relive;
		this.Forbidden = msg.Forbidden;
		this.WinCount = msg.WinTimes;
		this.FailCount = msg.FailTimes;
		// WinReward is replaced by the message's list rather than appended to.
		this.WinReward = msg.Rewards;
	}
}
