using Selrifen.NetWorker;

/// <summary>
/// 一键领取
/// </summary>
public class ReqBatchGetMailItemsMessage : Message {

	public override bool WriteBuff (ByteBuffer buf)
	{
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		return true;
	}

	public override int GetId()
	{
		return 110203;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
