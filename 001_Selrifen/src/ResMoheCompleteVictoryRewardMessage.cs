using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 魔盒全胜奖励
/// </summary>
public class ResMoheCompleteVictoryRewardMessage : Message {

	public List<Reward> Rewards { get; set; } = new List<Reward>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteShort (buf, (short)Rewards.Count);
		for (int i = 0; i < Rewards.Count; i++)
		{
			WriteBean (buf, Rewards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		int rewardsLength = ReadShort (buf);
		for (int i = 0; i < rewardsLength; i++)
		{
			Rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}

	public override int GetId()
	{
		return 128103;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
