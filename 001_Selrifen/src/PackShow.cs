/*
 * Shows one card from an opened pack and animates it off screen when clicked. Awake caches the
 * starting position, rotation and tween target x, and OnEnable puts them back each time the object
 * is shown. Refresh fills the card face from a CardInfo and turns clicking off, so a click does
 * nothing until other code sets isCanClick. CardReset restores the cached transform without the
 * object being re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class PackShow : CardBaseOld
{


	public bool beginTime;
	Button CardBtn;
	public Sprite mImage;
	public TweenPosition CardTweenPos;
	public TweenRotation CardTweenRota;
	Vector3 mPos;
	Quaternion mRotation;
	Vector3 mRota;
	float mToX;
	public bool isPlayTween;
	bool isOverstep;

	public bool isCanClick;
	float deltaTime=0.1f;
	void Awake ()
	{
		OnAwake ();
		CardTweenPos = GetComponent<TweenPosition> ();
		// Cached once, so each click sets the target to this base plus 1800 rather than adding
		// 1800 to an already moved target.
		mToX = CardTweenPos.to.x;
		CardTweenRota = GetComponent<TweenRotation> ();
		CardBtn = transform.Find ("RaceBg/CardBtn").GetComponent<Button> ();
		mPos = transform.localPosition;
		mRotation = transform.rotation;
		mRota = transform.localEulerAngles;
		CardTweenRota.duration = 0.1f;
	}
	protected override void  OnAwake ()
	{
		base.OnAwake ();
	}
	void OnEnable ()
	{
		CardTweenPos.ResetToBeginning ();
		CardTweenRota.ResetToBeginning ();
		CardTweenPos.from = mPos;
		// Equal from and to z values make the rotation tween hold the cached z angle.
		CardTweenRota.from.z = mRota.z;
		CardTweenRota.to.z = mRota.z;
		transform.localPosition = mPos;
		transform.rotation = mRotation;
		transform.localEulerAngles = mRota;
		isOverstep = false;
		isPlayTween = false;
	}


	void Start ()
	{
		CardBtn.onClick.AddListener (CardOnClick);
	}

	public void Refresh (CardInfo card, bool b, int index)
	{
		cardInfo = card;
		CostText.text = cardInfo.dCardInfo.Cost + "";
		// Cards of type 辅助 hide attack and health, while other types show them with the card's
		// current values.
		if (cardInfo.dCardInfo.类型 == 卡牌类型.辅助) {
			ATKNumText.enabled = false;
			HPNumText.enabled = false;
			AttackIcon.enabled = false;
			LifeIcon.enabled = false; 
		} else {
			ATKNumText.enabled = true;
			HPNumText.enabled = true;
			AttackIcon.enabled = true;
			LifeIcon.enabled = true; 
			ATKNumText.text = cardInfo.攻击 + "";
			HPNumText.text = cardInfo.生命 + "";
		}
		InfoText.text = Regex.Unescape (LanguageTool.GetTextByKey ("Desc" + cardInfo.dCardInfo.ID));
		NameText.text = LanguageTool.GetTextByKey ("Name" + cardInfo.dCardInfo.ID);
		Icon.sprite = CustomResources.GetSpriteByName (cardInfo.dCardInfo.图片精灵);
		Icon.SetNativeSize ();
		// Converts the sprite's pivot from pixels into a normalized pivot. For example, pivot
		// (100, 50) in a 200 by 100 rect gives (0.5, 0.5), so the zero anchored position puts that
		// pivot on the anchor.
		Icon.rectTransform.pivot = new Vector2 (Icon.sprite.pivot.x / Icon.sprite.rect.size.x, Icon.sprite.pivot.y / Icon.sprite.rect.size.y); 
		Icon.rectTransform.anchoredPosition = Vector2.zero;
		RarityIcon.sprite = CustomResources.GetSpriteByName ("card_img_rank" + (int)(cardInfo.dCardInfo.稀有度));
		RaceBg.sprite = CustomResources.GetSpriteByName ("card_bg_0" + (int)(cardInfo.dCardInfo.种族));
		RaceDescIcon.sprite = CustomResources.GetSpriteByName ("dm_race_img" + (int)(cardInfo.dCardInfo.种族));
		RaceDescIcon.SetNativeSize ();
		isCanClick = false;
	}

	public void CardOnClick ()
	{
		if (isCanClick) {
			CardTweenPos.to.x = mToX + 1800;
			CardTweenPos.duration = 0.5f;
			CardTweenPos.ResetToBeginning ();
			// Clearing first keeps finish handlers from piling up across repeated clicks.
			CardTweenPos.onFinished.Clear ();
			CardTweenPos.SetOnFinished (delegate() {
				isPlayTween = true;
				posFinish ();
			});
			CardTweenPos.PlayForward ();
		}
	}
	public void posFinish ()
	{
		//一张卡牌动画播完
		if (ShopControl.Instance != null) {
		}
	}

	public void CardReset ()
	{
		transform.localPosition = mPos;
		transform.rotation = mRotation;
		CardTweenRota.enabled = false;
		CardTweenPos.onFinished.Clear ();
	}


}
