using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 邮件系统
/// </summary>
public class EmailSystem
{
    private List<MailInfo> mailDatas = new List<MailInfo>();
    private Map<long, MailInfo> mailDataMap = new Map<long, MailInfo>();

    public List<MailInfo> MailDatas
    {
        get { return mailDatas; }
    }

    public Map<long, MailInfo> MailDataMap
    {
        get { return mailDataMap; }
    }

    /// <summary>
    /// 收到邮件列表
    /// </summary>
    public void SetMails(List<MailInfo> mails)
    {
        mailDatas.Clear();
        mailDataMap.Clear();
        for (int i = 0; i < mails.Count; i++)
        {
            mailDatas.Add(mails[i]);
            mailDataMap[mails[i].MailId] = mails[i];
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIEmail_Tips, UpdateMailTips());
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIEmail_Refresh);
    }

    /// <summary>
    /// 领取附件返回
    /// </summary>
    public void GetMailItems(List<Reward> rewards)
    {
        Player.AddRewards(rewards);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIEmail_Receive_Item, rewards);
    }

    public string GetEmailTitle(long mailId)
    {
        return mailDataMap.ContainsKey(mailId) ? LanguageTool.GetMailTextByKey(mailDataMap[mailId].MailTitle) : string.Empty;
    }

    public string GetEmailContent(long mailId)
    {
        return mailDataMap.ContainsKey(mailId) ? LanguageTool.GetMailTextByKey(mailDataMap[mailId].MailContent) : string.Empty;
    }

    public string GetEmailAddresser(long mailId, bool isKey)
    {
        if (!mailDataMap.ContainsKey(mailId))
        {
            return string.Empty;
        }
        return isKey ? mailDataMap[mailId].MailSender : LanguageTool.GetMailTextByKey(mailDataMap[mailId].MailSender);
    }

    /// <summary>
    /// 距离过期的时间
    /// </summary>
    public string GetExpireTiem(long mailId)
    {
        if (!mailDataMap.ContainsKey(mailId))
        {
            return string.Empty;
        }
        int second = mailDataMap[mailId].ExpireTime - GameCenter.heartSystem.ServerTime;
        if (second < 0)
        {
            second = 0;
        }
        return second >= 86400 ? (second / 86400) + LanguageTool.GetTextByKey("天") : UITool.dateTime(second);
    }

    public List<MailReward> GetMailRewardList(long mailId)
    {
        List<MailReward> rewards = new List<MailReward>();
        if (!mailDataMap.ContainsKey(mailId) || string.IsNullOrEmpty(mailDataMap[mailId].Items))
        {
            return rewards;
        }
        JSONArray arr = JSON.Parse(mailDataMap[mailId].Items).AsArray;
        for (int i = 0; i < arr.Count; i++)
        {
            MailReward reward = new MailReward();
            reward.type = arr[i][0].AsInt;
            reward.num = arr[i][1].AsInt;
            reward.cardId = arr[i].Count > 2 ? arr[i][2].AsInt : 0;
            rewards.Add(reward);
        }
        return rewards;
    }

    public void RemoveEmail(long mailId)
    {
        mailDatas.RemoveAll(s => s.MailId == mailId);
        mailDataMap.Remove(mailId);
    }

    /// <summary>
    /// 是否有未读邮件或未领取的附件
    /// </summary>
    public bool UpdateMailTips()
    {
        return mailDatas.Exists(s => s.MailRead == 0) || HaveMailItemTips();
    }

    /// <summary>
    /// 是否有未领取附件的邮件
    /// </summary>
    public bool HaveMailItemTips()
    {
        return mailDatas.Exists(s => s.MailGetItems == 0 && GetMailRewardList(s.MailId).Count > 0);
    }

    public void Update()
    {
    }
}
