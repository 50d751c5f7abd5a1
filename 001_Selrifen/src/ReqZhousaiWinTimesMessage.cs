using Selrifen.NetWorker;

/// <summary>
/// 周赛连胜次数请求
/// </summary>
public class ReqZhousaiWinTimesMessage : Message {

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
		return 127201;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
