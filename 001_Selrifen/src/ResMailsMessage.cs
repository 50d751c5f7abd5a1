using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 邮件列表
/// </summary>
public class ResMailsMessage : Message {

	public List<MailInfo> Mails { get; set; } = new List<MailInfo>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteShort (buf, (short)Mails.Count);
		for (int i = 0; i < Mails.Count; i++)
		{
			WriteBean (buf, Mails[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		int mailsLength = ReadShort (buf);
		for (int i = 0; i < mailsLength; i++)
		{
			Mails.Add((MailInfo)ReadBean (buf, "MailInfo"));
		}
		return true;
	}

	public override int GetId()
	{
		return 110101;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
