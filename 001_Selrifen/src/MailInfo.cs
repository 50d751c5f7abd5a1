using Selrifen.NetWorker;

/* 邮件信息 */
public class MailInfo : Bean {
	private long mailId; // 邮件id
	private string mailTitle; // 标题(邮件多语言key或文本)
	private string mailContent; // 内容
	private string mailSender; // 发件人
	private int expireTime; // 过期时间(服务器秒)
	private int mailRead; // 是否已读 1已读
	private int mailGetItems; // 是否已领取附件 1已领取
	private string items; // 附件 JSON [[类型,数量,卡牌id],...]

	public MailInfo() {
	}

	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, mailId);
		WriteString(buf, mailTitle);
		WriteString(buf, mailContent);
		WriteString(buf, mailSender);
		WriteInt(buf, expireTime);
		WriteInt(buf, mailRead);
		WriteInt(buf, mailGetItems);
		WriteString(buf, items);
		return true;
	}

	public override bool ReadBuff(ByteBuffer buf) {
		mailId = ReadId(buf);
		mailTitle = ReadString(buf);
		mailContent = ReadString(buf);
		mailSender = ReadString(buf);
		expireTime = ReadInt(buf);
		mailRead = ReadInt(buf);
		mailGetItems = ReadInt(buf);
		items = ReadString(buf);
		return true;
	}

	public long MailId { set { mailId = value; } get { return mailId; } }
	public string MailTitle { set { mailTitle = value; } get { return mailTitle; } }
	public string MailContent { set { mailContent = value; } get { return mailContent; } }
	public string MailSender { set { mailSender = value; } get { return mailSender; } }
	public int ExpireTime { set { expireTime = value; } get { return expireTime; } }
	public int MailRead { set { mailRead = value; } get { return mailRead; } }
	public int MailGetItems { set { mailGetItems = value; } get { return mailGetItems; } }
	public string Items { set { items = value; } get { return items; } }
}
