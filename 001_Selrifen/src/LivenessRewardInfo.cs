using Selrifen.NetWorker;

/// <summary>
/// 活跃度宝箱信息(State 为宝箱领取状态)
/// </summary>
public class LivenessRewardInfo : Bean {

	public int RewardId { get; set; }
	public int State { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, RewardId);
		WriteInt (buf, State);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		RewardId = ReadInt (buf);
		State = ReadInt (buf);
		return true;
	}
}
