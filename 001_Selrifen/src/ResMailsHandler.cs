using Selrifen.NetWorker;

/// <summary>
/// 邮件列表
/// </summary>
public class ResMailsHandler : Handler {

	public override void Action()
	{
		ResMailsMessage realmsg = (ResMailsMessage)message;
		GameCenter.emailSystem.SetMails(realmsg.Mails);
	}
}
