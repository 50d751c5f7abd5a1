using Selrifen.NetWorker;

/// <summary>
/// 阅读邮件
/// </summary>
public class ReqReadMailMessage : Message {

	public long MailId { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, MailId);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		MailId = ReadId (buf);
		return true;
	}

	public override int GetId()
	{
		return 110201;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
