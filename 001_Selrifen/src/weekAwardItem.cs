/*
 * Fills one row of the weekly rank reward list from a 周赛排名奖励 record. Ranks 1–3 get a named icon,
 * lower ranks get a range label, and gold, dust and at most one card reward are shown. CardBtn
 * then explains the card reward that Refresh chose.
 */
using UnityEngine;
using UnityEngine.UI;

using RalsaRa;

public class weekAwardItem : MonoBehaviour
{
    public Image Icon;                          //图标
    public Text IconText;                       //图标文字
    public Text 排名;
    public Text 金币;
    public Text 粉尘;
    public Image 卡牌;
    public Text 卡牌数量;
    private 奖励类型 类型;

	void Start ()
    {
	
	}

    public void Refresh(周赛排名奖励 Info, int 上个奖励名次 = 0)
    {
        // 上个奖励名次 is the previous row's lowest rank and gives the start of the range. Example: a
        // previous 10 and a 最低名次 of 50 show 11-50.
        switch (Info.最低名次)
        {
            case 1:
                IconText.text = LanguageTool.GetTextByKey("冠军");
                Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_first");
                排名.enabled = false;
                break;
            case 2:
                IconText.text = LanguageTool.GetTextByKey("亚军");
                Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_second");
                排名.enabled = false;
                break;
            case 3:
                IconText.text = LanguageTool.GetTextByKey("季军");
                Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_third");
                排名.enabled = false;
                break;
            default:
                IconText.enabled = false;
                Icon.enabled = false;
                排名.text = (上个奖励名次 + 1) + "-" + Info.最低名次;
                break;
        }
        金币.text = Info.金币.ToString();
        粉尘.text = Info.粉尘.ToString();
        // Orange cards take priority over purple, so a row with both shows only the orange count.
        if (Info.橙卡 > 0)
        {
            if (!卡牌.gameObject.activeSelf)
            {
                卡牌.gameObject.SetActive(true);
            }
            卡牌.sprite = CustomResources.GetSpriteByName("UI/ck");
            卡牌数量.text = "X" + Info.橙卡;
            类型 = 奖励类型.随机传说卡牌;
        }
        else if (Info.紫卡 > 0)
        {
            if (!卡牌.gameObject.activeSelf)
            {
                卡牌.gameObject.SetActive(true);
            }
            卡牌.sprite = CustomResources.GetSpriteByName("UI/zk");
            卡牌数量.text = "X" + Info.紫卡;
            类型 = 奖励类型.随机史诗卡牌;
        }
        else
        {
            // Without a card reward, the card image is hidden and its count is cleared.
            if (卡牌.gameObject.activeSelf)
            {
                卡牌.gameObject.SetActive(false);
            }
            卡牌数量.text = string.Empty;
        }
    }


    public void CardBtn()
    {
        // Maps the reward type kept by Refresh to a hint text key, which is shown in a message
        // box.
        string desc = string.Empty;
        switch (类型)
        {
            case 奖励类型.随机传说卡牌:
                desc = "随机传说卡奖励提示";
                break;
            case 奖励类型.随机稀有卡牌:
                desc = "随机稀有卡奖励提示";
                break;
            case 奖励类型.随机史诗卡牌:
                desc = "随机史诗卡奖励提示";
                break;
        }
        MessageBox.ShowMessage("提示", desc, MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
    }
}
