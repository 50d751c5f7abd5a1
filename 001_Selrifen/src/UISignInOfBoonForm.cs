/*
 * Weekly sign-in page with one item per day of the current round's reward array, marked as signed
 * up to SignTimes. Start loads the item prefab, caches the round and day and builds the list.
 * OnEnable rebuilds only when the round or day has changed, and three UI events refresh the items,
 * the button state and the claim animation. SendSignMsg claims today's reward with
 * ReqDealSignMessage, unless that reward is a choose-card type, which opens selectForm instead.
 */
using System;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.UI;

public class UISignInOfBoonForm : MonoBehaviour
{
	private GameObject _PrefabSignItem;
	public Transform GroupTran;
	public Sprite SignInBgSprite;
	public Sprite SignOutBgSprite;
	public Sprite NoSignInBgSprite;
	public Sprite NoSignOutBgSprite;
	public Sprite LightSprite;
	public Material DiscolorMaterial;
	public Image SignBtnImg;
	public Text SignText;
	public Button SignBtn;
	private List<UISignItemForm> SignItemList;
	private int _Index; //开启几阶段的任务
	private int _Day; //几天

	public UISignSelectForm selectForm;

	public TweenAlpha tipImage;
	public TweenAlpha tipDes;
	private int SignOpenTime;

	void OnDestroy()
	{
		EventManager.Instance.UnRegisterEventHandle(UIEventDefine.UISignIn_Tip, RefreshAward);
		EventManager.Instance.UnRegisterEventHandle(UIEventDefine.UISignIn_Click, FreshClickBtn);
		EventManager.Instance.UnRegisterEventHandle<ResSigninRewardMessage>(UIEventDefine.UISignIn_Refresh, ShowSignReward);
	}

	void Start () 
	{
		EventManager.Instance.RegisterEventHandle(UIEventDefine.UISignIn_Tip, RefreshAward);
		EventManager.Instance.RegisterEventHandle(UIEventDefine.UISignIn_Click, FreshClickBtn);
		EventManager.Instance.RegisterEventHandle<ResSigninRewardMessage>(UIEventDefine.UISignIn_Refresh, ShowSignReward);
		_PrefabSignItem = CustomResources.GetPrefabByName("UI/UISignItemForm");
		_Index = GameCenter.signSystem.SignRounds;
		_Day = GameCenter.signSystem.SignTimes;
		RefreshAward();
	}

	void OnEnable()
	{
		// GetInt returns 0 when the key is missing, so a first visit always plays the tip.
		SignOpenTime = PlayerPrefs.GetInt(ClientSetting.Account + "SignTime");
		SetTime(SignOpenTime);
		// OnEnable runs before Start the first time, so a null prefab means Start has not built
		// the list yet and will build it itself.
		if (_PrefabSignItem == null)
			return;
		if (_Index != GameCenter.signSystem.SignRounds || _Day != GameCenter.signSystem.SignTimes)
		{
			_Index = GameCenter.signSystem.SignRounds;
			_Day = GameCenter.signSystem.SignTimes;
			RefreshAward();
		}
	}

	public void Show()
	{

	}

	private void SetTime(int signTime)
	{
		// Both bounds come from truncating ServerTime to a multiple of 86400 seconds. For
		// ServerTime 200000, Today is 172800 and Tomorrow is 259200.
		int Tomorrow = (GameCenter.heartSystem.ServerTime) / 3600 / 24 * 24 * 3600 + 3600 * 24;
		int Today = (GameCenter.heartSystem.ServerTime) / 3600 / 24 * 24 * 3600;

		bool tip = false;
		// A stored time inside today hides the tip; otherwise the tip replays and the current time
		// is stored, so it plays at most once per day per account key.
		if (signTime >= Today && signTime < Tomorrow)
		{
			tipImage.gameObject.SetActive(false);
			tipDes.gameObject.SetActive(false);
		}
		else 
		{
			tipImage.gameObject.SetActive(true);
			tipDes.gameObject.SetActive(true);
			ShowTips();
			PlayerPrefs.SetInt(ClientSetting.Account + "SignTime", GameCenter.heartSystem.ServerTime);
		}
	}

	public void ShowTips()
	{
		tipImage.ResetToBeginning();
		tipDes.ResetToBeginning();
	}

	public void ShowSignReward(ResSigninRewardMessage msg)
	{
		StartCoroutine(ShowAwarDialog(msg));
	}

	IEnumerator ShowAwarDialog(ResSigninRewardMessage msg)
	{
        this.selectForm.gameObject.SetActive(false);
        // SiginTimes is 1-based here, so day 1 maps to item 0. The item animation gets 1.2 seconds
        // before the button greys out and the reward box opens.
        this.SignItemList[msg.SiginTimes - 1].PlayGetAward(this.SignOutBgSprite, this.SignInBgSprite);
        yield return new WaitForSeconds(1.2f);
        this.ShowSignState(1);
        var rewardList = msg.Rewards;
        List<string> tipStr = new List<string>() { LanguageTool.GetTextByKey("恭喜你获得签到奖励") };
        MessageBox.ShowReward(rewardList, tipStr, null, true);
    }

	public void RefreshAward()
	{
		_Index = GameCenter.signSystem.SignRounds;
		_Day = GameCenter.signSystem.SignTimes;
		T_signinBean t = SrcFactory.t_signinContainer.GetBean(_Index);
		if (t == null)
		{
			return;
		}
		JSONNode node = JSONNode.Parse(t.Reward);
		JSONArray arr = node.AsArray;
		// Items are created only once, with their count taken from the reward array at that
		// moment, and are reused for later rounds.
		if (SignItemList == null)
		{
			SignItemList = new List<UISignItemForm>();
			for (int i = 0; i < arr.Count; i++)
			{
				GameObject o = GameObject.Instantiate(_PrefabSignItem);
				o.transform.SetParent(GroupTran);
				RectTransform rt = o.GetComponent<RectTransform>();
				rt.localPosition = new Vector3(rt.localPosition.x, rt.localPosition.y, 0);
				UISignItemForm s = o.GetComponent<UISignItemForm>();
				// Copying i into a local gives each listener its own day index instead of the
				// final loop value.
				int Index = i;
				s.ItemClick.onClick.AddListener(() =>
				{
					this.AddItemClick(Index);
				});
				SignItemList.Add(s);
			}
		}
		for (int i = 0; i < SignItemList.Count; i++)
		{
			// Items before _Day count as signed: with _Day 3, items 0 to 2 get the signed sprites
			// and the rest get the unsigned ones.
			if (i <= _Day - 1)
			{
				SignItemList[i].Resfresh(arr[i], i + 1, SignOutBgSprite, SignInBgSprite, true);
			}
			else
			{
				SignItemList[i].Resfresh(arr[i], i + 1, NoSignOutBgSprite, NoSignInBgSprite, false);
			}
			SignItemList[i].transform.localScale = Vector2.one;
		}
		ShowSignState(GameCenter.signSystem.SignDeal);
	}

	private void FreshClickBtn()
	{
		SignBtn.enabled = GameCenter.signSystem.SignDeal == 0;
	}

	public void AddItemClick(int index)
	{
		T_signinBean t = SrcFactory.t_signinContainer.GetBean(_Index);
		if (t == null)
		{
			return;
		}
		JSONNode node = JSONNode.Parse(t.Reward);
		JSONArray arr = node.AsArray;
		// Each reward entry is read as [type, count, cardId], so index 0 holds the reward type.
		奖励类型 type = (奖励类型)arr[index][0].AsInt;
		// Tapping the next unsigned day while today is unsigned claims it, just as SendSignMsg
		// does; any other tap only shows information about that day's reward.
		if (index == GameCenter.signSystem.SignTimes && GameCenter.signSystem.SignDeal == 0)
		{
			if (type != 奖励类型.FIX_CHOOSE_CARD)
			{
				ReqDealSignMessage msg = new ReqDealSignMessage();
				Networker.Instance.SendMessage(msg, msg.GetId());
				SignBtn.enabled = false;
			}
			else 
			{
                selectForm.ShowReward(_Day);
            }
		}
		else 
		{
			int cardId = 0;
			if (type == 奖励类型.固定卡牌碎片 || type == 奖励类型.卡牌)
			{
				cardId = arr[index][2].AsInt;
			}
			else if (type == 奖励类型.范围内随机卡牌 || type == 奖励类型.FIX_CHOOSE_CARD)
			{
				cardId = arr[index][2].AsInt;
			}
			switch (type)
			{
				case 奖励类型.随机传说卡牌:
					MessageBox.ShowMessage("说明", LanguageTool.GetTextByKey("随机传说卡奖励说明"), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
					break;
				case 奖励类型.随机史诗卡牌:
					MessageBox.ShowMessage("说明", LanguageTool.GetTextByKey("随机史诗卡奖励说明"), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
					break;
				case 奖励类型.范围内随机卡牌:
				case 奖励类型.FIX_CHOOSE_CARD:
					GameObject cardsPanel = CustomResources.GetPrefabByName("UI/UISignWeekRewardForm");
					GameObject cardsForm = GameObject.Instantiate(cardsPanel);
					UISignWeekRewardForm usw = cardsForm.GetComponent<UISignWeekRewardForm>();
					usw.ShowReward(index + 1);
					break;
			}

			int sum = arr[index][1].AsInt;
			// Only fixed card fragments and card rewards go on to the card popup with their count.
			if (type != 奖励类型.固定卡牌碎片 && type != 奖励类型.卡牌)
			{
				return;
			}
			MessageBox.显示卡牌的弹窗(cardId, (int)type, sum, LanguageTool.GetTextByKey("说明"), LanguageTool.GetTextByKey("达成对应条件将获得"), null);
		}
		Debug.LogError(" AddItemClick  " + index);
	}

	public void ShowSignState(int IsSignDeal)
	{
		// SignDeal 1 means today is signed, giving grey material and text and a disabled button; 0
		// restores the active look.
		SignBtnImg.material = IsSignDeal == 1 ? DiscolorMaterial : null;
		SignBtn.enabled = IsSignDeal == 0;
		SignText.color = IsSignDeal == 1 ? Color.gray : Color.white;
	}

	public void SendSignMsg()
    {
        T_signinBean t = SrcFactory.t_signinContainer.GetBean(_Index);
        if (t == null)
        {
            return;
        }
        JSONNode node = JSONNode.Parse(t.Reward);
        JSONArray arr = node.AsArray;
        // _Day is the number of days already signed, so as a 0-based index it points at today's
        // entry.
        奖励类型 type = (奖励类型)arr[_Day][0].AsInt;
        if (type != 奖励类型.FIX_CHOOSE_CARD)
        {
            ReqDealSignMessage msg = new ReqDealSignMessage();
            Networker.Instance.SendMessage(msg, msg.GetId());
            SignBtn.enabled = false;
        }
        else
        {
            selectForm.ShowReward(_Day);
        }

    }
}
