using Selrifen.NetWorker;

/// <summary>
/// 挑战被拒绝
/// </summary>
public class ResRefuseChallengeMessage : Message {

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
		return 131110;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
