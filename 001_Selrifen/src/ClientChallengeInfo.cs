using Selrifen.NetWorker;

/// <summary>
/// 挑战信息及双方信息
/// </summary>
public class ClientChallengeInfo : Bean {

	public ChallengeInfo Challenge { get; set; }
	public ShowInfo SenderShowInfo { get; set; }
	public ShowInfo ReceiverShowInfo { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteBean (buf, Challenge);
		WriteBean (buf, SenderShowInfo);
		WriteBean (buf, ReceiverShowInfo);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Challenge = (ChallengeInfo)ReadBean (buf, "ChallengeInfo");
		SenderShowInfo = (ShowInfo)ReadBean (buf, "ShowInfo");
		ReceiverShowInfo = (ShowInfo)ReadBean (buf, "ShowInfo");
		return true;
	}
}
