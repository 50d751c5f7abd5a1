/*
 * Steps through a queue of rewards, one per ShowRerward call. Each call first hides the popup,
 * then shows the next entry of the parallel rewardType and rewardNum lists while the rewards are
 * gold or dust. The run ends for good at the first other type or at the end of the lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ActiveReward : MonoBehaviour {

    public Image AwardIcon;
    public Text AwardText;
    int rewardIndex;
    [HideInInspector]
    public List<int> rewardType = new List<int>();
    [HideInInspector]
    public List<int> rewardNum = new List<int>();
    bool IsContinue = true;
    /// <summary>
    /// Both lists are read at the same rewardIndex, so they need equal length. For example, with
    /// types gold, dust, other, calls 1 and 2 show gold and dust. Call 3 sets the text but leaves
    /// the popup hidden and stops the run, and later calls only hide it.
    /// </summary>
    public void ShowRerward()
    {
        gameObject.SetActive(false);
        if (IsContinue)
        {
            if (rewardIndex == rewardNum.Count)
            {
                IsContinue = false;
            }
            else
            {
                switch ((奖励类型)rewardType[rewardIndex])
                {
                    case 奖励类型.金币:
                        IsContinue = true;
                        break;
                    case 奖励类型.粉尘:
                        IsContinue = true;
                        break;
                    default:
                        IsContinue = false;
                         break;
                }
                显示奖励(rewardType[rewardIndex], rewardNum[rewardIndex], IsContinue);
                rewardIndex++;
            }
        }
    }

    void 显示奖励(int type, int num, bool isShow)
    {
        AwardText.text = "X" + num.ToString();
        switch ((奖励类型)type)
        {
            case 奖励类型.金币:
                AwardIcon.sprite = CustomResources.GetSpriteByName("UI/img_gold");
                break;
            case 奖励类型.粉尘:
                AwardIcon.sprite = CustomResources.GetSpriteByName("UI/shop_img_fenchen");
                break;
            default:
                break;
        }
        // isShow equals IsContinue here, so the popup reappears only for gold or dust.
        if (IsContinue)
        {
            gameObject.SetActive(isShow);
        }
    }
}
