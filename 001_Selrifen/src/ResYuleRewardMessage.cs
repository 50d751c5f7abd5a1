using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 娱乐赛战斗奖励
/// </summary>
public class ResYuleRewardMessage : Message {

	public int WinTimes { get; set; }
	public int Win { get; set; }
	public int RewardTimes { get; set; }
	public List<Reward> Rewards { get; set; } = new List<Reward>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, WinTimes);
		WriteInt (buf, Win);
		WriteInt (buf, RewardTimes);
		WriteShort (buf, (short)Rewards.Count);
		for (int i = 0; i < Rewards.Count; i++)
		{
			WriteBean (buf, Rewards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		WinTimes = ReadInt (buf);
		Win = ReadInt (buf);
		RewardTimes = ReadInt (buf);
		int rewardsLength = ReadShort (buf);
		for (int i = 0; i < rewardsLength; i++)
		{
			Rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}

	public override int GetId()
	{
		return 125102;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
