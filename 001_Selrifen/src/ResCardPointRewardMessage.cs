using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 领取抽卡积分奖励返回
/// </summary>
public class ResCardPointRewardMessage : Message {

	public int RewardId { get; set; }
	public int SelectIndex { get; set; }
	public int Result { get; set; }
	public List<Reward> Rewards { get; set; } = new List<Reward>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, RewardId);
		WriteInt (buf, SelectIndex);
		WriteInt (buf, Result);
		WriteShort (buf, (short)Rewards.Count);
		for (int i = 0; i < Rewards.Count; i++)
		{
			WriteBean (buf, Rewards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		RewardId = ReadInt (buf);
		SelectIndex = ReadInt (buf);
		Result = ReadInt (buf);
		int rewardsLength = ReadShort (buf);
		for (int i = 0; i < rewardsLength; i++)
		{
			Rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}

	public override int GetId()
	{
		return 112103;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
