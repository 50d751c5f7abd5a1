using Selrifen.NetWorker;

/// <summary>
/// 发起挑战(ChallengeType 1 世界, 2 好友)
/// </summary>
public class ReqChallengeMessage : Message {

	public long CardGroupId { get; set; }
	public long Receiver { get; set; }
	public int ChallengeType { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, CardGroupId);
		WriteId (buf, Receiver);
		WriteInt (buf, ChallengeType);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		CardGroupId = ReadId (buf);
		Receiver = ReadId (buf);
		ChallengeType = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 131203;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
