using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 魔盒战斗奖励
/// </summary>
public class ResMoheRewardMessage : Message {

	public int WinTimes { get; set; }
	public int FailTimes { get; set; }
	public int Win { get; set; }
	public List<Reward> Rewards { get; set; } = new List<Reward>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, WinTimes);
		WriteInt (buf, FailTimes);
		WriteInt (buf, Win);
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
		FailTimes = ReadInt (buf);
		Win = ReadInt (buf);
		int rewardsLength = ReadShort (buf);
		for (int i = 0; i < rewardsLength; i++)
		{
			Rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}

	public override int GetId()
	{
		return 128102;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
