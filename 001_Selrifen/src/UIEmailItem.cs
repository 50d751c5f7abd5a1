using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIEmailItem : MonoBehaviour {

    public Image ItemState;
    public Image Itemlift;
    public Text ItemTitle;
    public Image ItemBack;
    public Button MailBtn;
    public MailInfo mailData;
    public Sprite[] MailStates;
    public Sprite[] MailBack;
    public Image LightImage;
    public Sprite[] MailGift;

    char[] trimChars = new char[] { '"' };

    public void UpdateState(bool 正在查看) {

        LightImage.gameObject.SetActive(正在查看);
    }

    public void ShowEmail()
    {
        ItemState.sprite = mailData.MailRead==1? MailStates[0] : MailStates[1];
        List<MailReward> rewards = GameCenter.emailSystem.GetMailRewardList(mailData.MailId);
        if (rewards.Count == 0)
        {
            Itemlift.gameObject.SetActive(false);
        }
        else
        {
            Itemlift.gameObject.SetActive(true);
            Itemlift.sprite = mailData.MailGetItems == 0 ? MailGift[0] : MailGift[1];
        }
        ItemTitle.text = GameCenter.emailSystem.GetEmailTitle(mailData.MailId);
    }
}
