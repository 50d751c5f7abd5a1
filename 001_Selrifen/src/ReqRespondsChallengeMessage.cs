using Selrifen.NetWorker;

/// <summary>
/// 接受挑战
/// </summary>
public class ReqRespondsChallengeMessage : Message {

	public long CardGroupId { get; set; }
	public long ChallengeId { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, CardGroupId);
		WriteId (buf, ChallengeId);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		CardGroupId = ReadId (buf);
		ChallengeId = ReadId (buf);
		return true;
	}

	public override int GetId()
	{
		return 131206;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
