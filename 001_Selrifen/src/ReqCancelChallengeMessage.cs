using Selrifen.NetWorker;

/// <summary>
/// 取消挑战
/// </summary>
public class ReqCancelChallengeMessage : Message {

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
		return 131204;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
