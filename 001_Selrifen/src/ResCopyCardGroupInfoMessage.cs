using Selrifen.NetWorker;

/// <summary>
/// 复制套牌返回
/// </summary>
public class ResCopyCardGroupInfoMessage : Message {

	public int Result { get; set; }
	public CardGroupInfo Group { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, Result);
		WriteBean (buf, Group);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Result = ReadInt (buf);
		Group = (CardGroupInfo)ReadBean (buf, "CardGroupInfo");
		return true;
	}

	public override int GetId()
	{
		return 103105;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
