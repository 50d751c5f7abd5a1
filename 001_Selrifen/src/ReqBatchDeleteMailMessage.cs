using Selrifen.NetWorker;

/// <summary>
/// 一键删除
/// </summary>
public class ReqBatchDeleteMailMessage : Message {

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
		return 110205;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
