using Selrifen.NetWorker;

/// <summary>
/// 保存套牌返回
/// </summary>
public class ResSetCardGroupMessage : Message {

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
		return 103103;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
