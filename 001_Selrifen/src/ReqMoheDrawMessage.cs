using Selrifen.NetWorker;

/// <summary>
/// 魔盒抽卡
/// </summary>
public class ReqMoheDrawMessage : Message {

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
		return 128204;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
