/*
 * Per-card battle counters. The Add methods raise them, either by one or by a given amount.
 */
using UnityEngine.Events;
using UnityEngine;


public class CardBattleRecord
{
	public int CardId;

	public int BattleCount;

	public int BattleWinCount;

	public int KillCount;

	public int TotalHurt;

	public void AddBattleCount()
	{
		BattleCount++;
	}

	public void AddBattleWinCount()
	{
		BattleWinCount++;
	}

	public void AddKillCount(int value)
	{
		KillCount += value;
	}

	public void AddTotalHurt(int value)
	{
		TotalHurt += value;
	}

	public string BattleWinRate
	{
		get
		{
			// Win percentage: 3 wins of 4 battles gives "75%". Zero battles gives "0%" instead of
			// dividing by zero.
			var value = BattleCount > 0 ? (float)BattleWinCount / BattleCount * 100 : 0;
			return value + "%";
		}
	}
}
