using Selrifen.NetWorker;

/// <summary>
/// 挑战信息
/// </summary>
public class ChallengeInfo : Bean {

	public long ChallengeId { get; set; }
	public int ChallengeType { get; set; }
	public PlayerShowInfo Sender { get; set; }
	public PlayerShowInfo Receiver { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, ChallengeId);
		WriteInt (buf, ChallengeType);
		WriteBean (buf, Sender);
		WriteBean (buf, Receiver);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		ChallengeId = ReadId (buf);
		ChallengeType = ReadInt (buf);
		Sender = (PlayerShowInfo)ReadBean (buf, "PlayerShowInfo");
		Receiver = (PlayerShowInfo)ReadBean (buf, "PlayerShowInfo");
		return true;
	}
}
