/// <summary>
/// 邮件附件
/// </summary>
public class MailReward
{
    public int type;
    public int cardId;
    public int num;
}
