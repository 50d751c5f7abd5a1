using Selrifen.NetWorker;

/// <summary>
/// 新卡已查看
/// </summary>
public class ReqShowNewCardMessage : Message {

	public int CardId { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, CardId);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		CardId = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 103206;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
