using Selrifen.NetWorker;

/// <summary>
/// 收到挑战
/// </summary>
public class ResChallengeMessage : Message {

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
		return 131103;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
