using Selrifen.NetWorker;

/// <summary>
/// 魔盒数据请求
/// </summary>
public class ReqMoheWinTimesMessage : Message {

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
		return 128202;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
