/*
 * Shows one reward box on the activity bar and handles presses and clicks on it. Start reads the
 * box's threshold from TaskControl.Instance.mitemNum at mItemindex, and TaskControl then pushes
 * each state change through UpdateState, which picks the sprite and glow effect. Holding the box
 * fills TaskControl's shared ActiveText, and Update shows ActiveObj under the box after a short
 * hold. Clicking either sends one claim request or opens the detail panel.
 */
using ProtoBuf;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskBoxItem : MonoBehaviour {
    public Text 奖励数量;
    public Image mboxPng;

    public Sprite[] 宝箱图片资源;

    float mpPressTime = 0.0f;
    bool isPressMp = false;

    /// <summary>
    /// Set only through UpdateState. DailyBoxButton reads it to decide whether to claim or to show
    /// details.
    /// </summary>
    宝箱领取状态 当前状态;

    public 宝箱类型 当前类型 = 宝箱类型.普通;
    public int mItemindex;
    public GameObject TipsObj;
    public Text Tiptext;
    /// <summary>
    /// Set true only when UpdateState sees 可以领取, and cleared after one claim request, so repeated
    /// clicks send a single message until the next state update.
    /// </summary>
    bool bSend = false;
    bool IsContinue = false;

    public GameObject 宝箱特效;
    private Transform mTarget;
    public GameObject Tipsbox;
    public TaskBoxDes boxdes;
    void Awake() {
        宝箱特效.SetActive(false);
    }

	void Start(){
        奖励数量.text = TaskControl.Instance.mitemNum[mItemindex].ToString();
    }
    public void UpdateState(宝箱领取状态 宝箱状态) {
        当前状态 = 宝箱状态;
        if (当前状态 == 宝箱领取状态.可以领取)
        {
            bSend = true;
            宝箱特效.SetActive(true);
        }else
            宝箱特效.SetActive(false);

        UpdateImage();
    }

    void UpdateImage() {
        // The sprite array is laid out in pairs: 0 and 1 for 普通, 2 and 3 for any other type. The
        // odd entry is the 已领取 image, and every other state uses the even one.
        if (当前类型 == 宝箱类型.普通) {
            if (当前状态 == 宝箱领取状态.已领取) {
                mboxPng.sprite = 宝箱图片资源[1];
            }
            else {
                mboxPng.sprite = 宝箱图片资源[0];
            }
        }
        else {
            if (当前状态 == 宝箱领取状态.已领取) {
                mboxPng.sprite = 宝箱图片资源[3];
            }
            else {
                mboxPng.sprite = 宝箱图片资源[2];
            }
        }
    }

    public void OnPressMp(int index)
    {
        TaskControl.Instance.ActiveObj.SetActive(false);
        TipsObj.SetActive(false);
        mTarget = mboxPng.gameObject.transform;
        // mTarget must be set here before Update runs, because Update parents the tooltip anchor
        // to it.
        TaskControl.Instance.ActiveText.text = LanguageTool.GetTextByKey(getKey());
		isPressMp = true;
    }
    public void OnUnPressMp(int index)
    {
        isPressMp = false;
        mpPressTime = 0.0f;
        TaskControl.Instance.ActiveObj.SetActive(false);
        // tran exists only if the hold lasted long enough for Update to create it.
        if (tran != null)
            Destroy(tran);
    }
    public void DailyBoxButton(int index) {
        switch (当前状态)
        {
            case 宝箱领取状态.未领取:
            case 宝箱领取状态.可以领取:
                if (bSend)
                {
                    ReqLivenessRewardMessage Message = new ReqLivenessRewardMessage();
                    Message.RewardId = index;
                    Selrifen.NetWorker.Networker.Instance.SendMessage(Message, Message.GetId());
                    bSend = false;
                    return;
                }
					
                break;
        }
        // index is one-based like the reward ids and mItemindex, while the config list is
        // zero-based, so index 3 reads GetList[2].
        boxdes.Show(SrcFactory.t_activeContainer.GetList[index-1]);
		Tipsbox.SetActive(true);
    }
    public string getKey() {
        string str = string.Empty;
        switch (mItemindex)
        {
            case 1:
                // Only mItemindex 1 to 7 have a key. Any other value returns an empty string.
                str = "活跃宝箱一tips提示";
                break;
            case 2:
                str = "活跃宝箱二tips提示";
                break;
            case 3:
                str = "活跃宝箱三tips提示";
                break;
            case 4:
                str = "活跃宝箱四tips提示";
                break;
            case 5:
                str = "活跃宝箱五tips提示";
                break;
            case 6:
                str = "活跃宝箱六tips提示";
                break;
            case 7:
                str = "活跃宝箱七tips提示";
                break;
            default:
                break;
        }
        return str;
    }
    private void Update()
    {
        if (isPressMp)
        {
			
            mpPressTime += Time.deltaTime;
			// The activeInHierarchy check means the anchor is created once per hold. After a hold
			// of 0.1s, the anchor is placed 120 units below the box's own local y.
			if(mpPressTime > 0.1f  && !TaskControl.Instance.ActiveObj.activeInHierarchy)
            {
	            TaskControl.Instance.ActiveObj.SetActive(true);
	            GameObject go = new GameObject();
				tran = go;
	            go.transform.parent = mTarget;
	            go.transform.localPosition = new Vector3(0, mTarget.localPosition.y - 120 , 0);
					
	            // The temporary object only converts that local offset into a world position for
	            // the shared tooltip.
	            TaskControl.Instance.ActiveObj.transform.position = go.transform.position;
			}
        }
		else
		{
			
		}
    }
	private void 获取奖励(T_activeBean active)
	{
		List<int>  itemid = new  List<int>();
		rewardIndex = 0;
		List<int> idList = new List<int>();
		List<int> nubmerList = new List<int>();
		JSONNode json= JSON.Parse(active.Reward);
		JSONArray temp = json.AsArray;
		for(int i=0;i<temp.Count;i++)
		{
			JSONArray temp1 = temp[i].AsArray;
			 int id=0 ;
			 int num =0;
			// Reward is a JSON array of arrays. Three-element entries are skipped, and any other
			// entry is read as [id, count]. int.Parse throws if either is not numeric text.
			if (temp1.Count == 3)
			{
				continue;
			}
			else
			{
				id = int.Parse((string)temp1[0]);
			    num =int.Parse((string)temp1[1]);
			}
			idList.Add(id);
			nubmerList.Add(num);
		}
		MessageBox.显示奖励类型弹窗(idList,nubmerList,null);	
	}
	int rewardIndex = 0;
    GameObject tran;
}
