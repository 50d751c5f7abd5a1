using Selrifen.NetWorker;

/// <summary>
/// 拒绝挑战
/// </summary>
public class ReqRefuseChallengeMessage : Message {

	public long ChallengeId { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, ChallengeId);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		ChallengeId = ReadId (buf);
		return true;
	}

	public override int GetId()
	{
		return 131205;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
