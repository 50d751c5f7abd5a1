using Selrifen.NetWorker;

/// <summary>
/// 挑战超时
/// </summary>
public class ResChallengeOverdueMessage : Message {

	public ClientChallengeInfo Challenge { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteBean (buf, Challenge);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Challenge = (ClientChallengeInfo)ReadBean (buf, "ClientChallengeInfo");
		return true;
	}

	public override int GetId()
	{
		return 131107;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
