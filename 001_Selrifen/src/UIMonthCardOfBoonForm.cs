/*
 * Month card page inside the welfare panel. It shows the remaining time or a not-activated text,
 * the buy button while the card is inactive, and the claim button or claimed text while it is
 * active. It refreshes on enable and on GetMonthCardRefresh. Claiming sends a request for gift 1,
 * the same gift whose DrawNum and TotalNum decide which buttons show.
 */
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.UI;

public class UIMonthCardOfBoonForm : MonoBehaviour
{
	public Text MonthCardTipText;
	public Button GoBuyMonthCardBtn;
	public Button GetMonthCardBtn;
	public Text HasGetText;

	void Start () 
	{
		GoBuyMonthCardBtn.onClick.AddListener(GoMonthCard);
		GetMonthCardBtn.onClick.AddListener(GetMonthCard);
		EventManager.Instance.RegisterEventHandle(UIEventDefine.GetMonthCardRefresh, ShowMonthCard);
	}

	void OnEnable()
	{
		ShowMonthCard();
	}

	void OnDestroy()
	{
		EventManager.Instance.UnRegisterEventHandle(UIEventDefine.GetMonthCardRefresh, ShowMonthCard);
	}

	public void ShowMonthCard()
	{
		bool isHasMonthCard = false;
		if (GameCenter.buffSystem.BuffMap.ContainsKey((int)BuffType.MONTH_CARD))
		{
			isHasMonthCard = GameCenter.buffSystem.BuffMap[(int)BuffType.MONTH_CARD].Limit > GameCenter.heartSystem.ServerTime;
		}
		MonthCardTipText.text = isHasMonthCard ? "月卡剩余时间:" + TimeUtils.SplitTimeHour(GameCenter.buffSystem.BuffMap[(int)BuffType.MONTH_CARD].Limit) : LanguageTool.GetTextByKey("未激活");
		GoBuyMonthCardBtn.gameObject.SetActive(!isHasMonthCard);

		bool canGetMonthCard = false;
		// The card is claimable while gift 1 has draws left, and the Boon_Tip broadcast fires only
		// if the card is also active.
		if (GameCenter.giftSystem.MapGifts.ContainsKey(1) && GameCenter.giftSystem.MapGifts[1].DrawNum < GameCenter.giftSystem.MapGifts[1].TotalNum)
		{
			canGetMonthCard = true;
			if (isHasMonthCard)
			{
				EventManager.Instance.Broadcast(UIEventDefine.Boon_Tip);
			}
		}

		// The claim button and the claimed text never show together, and both are hidden while the
		// card is inactive.
		GetMonthCardBtn.gameObject.SetActive(isHasMonthCard && canGetMonthCard);
		HasGetText.enabled = isHasMonthCard && !canGetMonthCard;
	}

	public void GetMonthCard()
	{
		ReqGiftRewardMessage msg = new ReqGiftRewardMessage();
		msg.GiftId = 1;
		Networker.Instance.SendMessage(msg, msg.GetId());
	}

	public void GoMonthCard()
	{
		ShopControl.Instance.Show();
		ShopControl.Instance.区域显示(1);
		PayShop.Instance.PayShow();
		UnitySingleton<UIBoonForm>.Instance.BoonMainFace.SetActive(false); //防止有蒙版跳出
		GameMain.Instance.ShowMainUIAnima(true);
	}
}
