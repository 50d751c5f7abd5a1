using Selrifen.NetWorker;

/// <summary>
/// 请求创建套牌
/// </summary>
public class ReqCreateCardGroupMessage : Message {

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
		return 103201;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
