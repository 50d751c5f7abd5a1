using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 娱乐赛升级奖励
/// </summary>
public class ResYuleLevelRewardMessage : Message {

	public int YuleLevel { get; set; }
	public List<Reward> Rewards { get; set; } = new List<Reward>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, YuleLevel);
		WriteShort (buf, (short)Rewards.Count);
		for (int i = 0; i < Rewards.Count; i++)
		{
			WriteBean (buf, Rewards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		YuleLevel = ReadInt (buf);
		int rewardsLength = ReadShort (buf);
		for (int i = 0; i < rewardsLength; i++)
		{
			Rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}

	public override int GetId()
	{
		return 125103;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
