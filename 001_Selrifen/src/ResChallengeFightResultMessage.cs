using Selrifen.NetWorker;

/// <summary>
/// 挑战战斗结果
/// </summary>
public class ResChallengeFightResultMessage : Message {

	public ClientChallengeInfo Challenge { get; set; }
	public int Winner { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteBean (buf, Challenge);
		WriteInt (buf, Winner);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Challenge = (ClientChallengeInfo)ReadBean (buf, "ClientChallengeInfo");
		Winner = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 131108;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
