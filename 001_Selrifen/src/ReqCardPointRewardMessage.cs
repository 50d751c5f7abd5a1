using Selrifen.NetWorker;

/// <summary>
/// 领取抽卡积分奖励
/// </summary>
public class ReqCardPointRewardMessage : Message {

	public int RewardId { get; set; }
	public int SelectIndex { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, RewardId);
		WriteInt (buf, SelectIndex);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		RewardId = ReadInt (buf);
		SelectIndex = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 112203;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
