using Selrifen.NetWorker;

/// <summary>
/// 接受挑战失败
/// </summary>
public class ResRespondsChallengeErrorMessage : Message {

	public int Reason { get; set; }
	public int State { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, Reason);
		WriteInt (buf, State);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Reason = ReadInt (buf);
		State = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 131106;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
