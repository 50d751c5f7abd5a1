using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 周赛战斗奖励
/// </summary>
public class ResZhousaiRewardMessage : Message {

	public int WinTimes { get; set; }
	public int FailTimes { get; set; }
	public int Win { get; set; }
	public int Relive { get; set; }
	public List<int> Forbidden { get; set; } = new List<int>();
	public List<Reward> Rewards { get; set; } = new List<Reward>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, WinTimes);
		WriteInt (buf, FailTimes);
		WriteInt (buf, Win);
		WriteInt (buf, Relive);
		WriteShort (buf, (short)Forbidden.Count);
		for (int i = 0; i < Forbidden.Count; i++)
		{
			WriteInt (buf, Forbidden[i]);
		}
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
		Relive = ReadInt (buf);
		int forbiddenLength = ReadShort (buf);
		for (int i = 0; i < forbiddenLength; i++)
		{
			Forbidden.Add(ReadInt (buf));
		}
		int rewardsLength = ReadShort (buf);
		for (int i = 0; i < rewardsLength; i++)
		{
			Rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}

	public override int GetId()
	{
		return 127102;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
