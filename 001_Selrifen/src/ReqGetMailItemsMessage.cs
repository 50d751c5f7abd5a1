using Selrifen.NetWorker;

/// <summary>
/// 领取邮件附件
/// </summary>
public class ReqGetMailItemsMessage : Message {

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
		return 110202;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
