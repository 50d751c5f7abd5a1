using Selrifen.NetWorker;

/// <summary>
/// 请求卡包购买次数
/// </summary>
public class ReqCardPackageTimesMessage : Message {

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
		return 112202;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
