/*
 * Shows a queue of rewards one at a time from two parallel lists, 奖励类型列表 and 奖励数量列表, which must be
 * the same length because rewardIndex indexes both. Each call to 显示奖励弹窗 hides the box and then
 * shows the next entry. The chain ends for good once the index reaches the list count or an
 * unknown type is met.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusMessageBox : MonoBehaviour {

	public Image AwardIcon;
	public Text AwardText;
	public Button OkBtn;

    [HideInInspector]
    public List<int> 奖励类型列表 = new List<int>();
    [HideInInspector]
    public List<int> 奖励数量列表 = new List<int>();

    /// <summary>
    /// Next entry to show. It is only ever incremented.
    /// </summary>
    int rewardIndex = 0;
    /// <summary>
    /// Once false it stays false, so later calls only hide the box.
    /// </summary>
    bool IsContinue = true;
    

	public void 显示奖励弹窗()
	{
		gameObject.SetActive(false);
		if(IsContinue)
		{
			// E.g. with two entries, the third call finds rewardIndex 2 == Count and leaves the
			// box hidden.
			if (rewardIndex == 奖励数量列表.Count) {
				IsContinue = false;
			} else {
                switch((奖励类型)(奖励类型列表[rewardIndex]))
                {
                    case 奖励类型.金币:
                        IsContinue = true;
                        break;
                    case 奖励类型.粉尘:
                        IsContinue = true;
                        break;
                    case 奖励类型.钻石:
                        IsContinue = true;
                        break;
                    case 奖励类型.活跃度:
                        IsContinue = true;
                        break;
                    // An unrecognised type is still passed to 显示奖励, so the text is updated, but
                    // the box stays hidden.
                    default:
                        
                        IsContinue = false;
                        break;
                }
				显示奖励((奖励类型列表[rewardIndex]), 奖励数量列表[rewardIndex], IsContinue);
				rewardIndex++;
			}
		}
	}
    private void 显示奖励(int type, int num, bool isShow)
    {
        AwardText.text = "X" + num;
        switch ((奖励类型)type)
        {
            case 奖励类型.金币:
                AwardIcon.sprite = CustomResources.GetSpriteByName("UI/img_gold");
                break;
            case 奖励类型.粉尘:
                AwardIcon.sprite = CustomResources.GetSpriteByName("UI/shop_img_fenchen");
                break;
            case 奖励类型.钻石:
                AwardIcon.sprite = CustomResources.GetSpriteByName("UI/shop_img_diamond");
                break;
            case 奖励类型.活跃度:
                AwardIcon.sprite = CustomResources.GetSpriteByName("UI/img_active");
                break;
            default:
                break;
        }
		if (IsContinue) {
			gameObject.SetActive (isShow);
		}
	}
}
