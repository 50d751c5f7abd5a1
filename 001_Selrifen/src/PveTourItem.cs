/*
 * Controls one island button on the PveTournament map. Refresh loads the island's icon and boss
 * card from the T_oceanlibraryBean for the given ID, then sets a passed, locked or available state
 * from GameCenter.oceanStarSystem.WinTimes. OnClick acts according to that state, and
 * PlayUnlockEffect fades in an island that went from locked to available.
 */
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class PveTourItem : MonoBehaviour
{
	[SerializeField]
	public Image imageIcon;

	public TweenColor tcImage;

	public 活动特殊关卡 _关卡;

	public float 坐标X;

	public float 坐标Y;

	private bool isLock;

	public bool isPlayUnlockEffect;

	public int 挑战需完成的关卡数;

	public Image imageFlag;

	public Image imageBoss;

	public TweenColor bossTween;

	public int index;

	public bool isPass;

	private string m_starOceanID = string.Empty;

	private void Start()
	{
		// Replaces the serialized tcImage and imageIcon with the components on this object.
		tcImage = GetComponent<TweenColor>();
		imageIcon = GetComponent<Image>();
		imageBoss.transform.localScale = Vector3.one;
	}

	public void Refresh(int mIndex, string starOceanID)
	{
		index = mIndex;
		T_oceanlibraryBean tOceanlibraryBean = SrcFactory.t_oceanlibraryContainer.GetBean(starOceanID);
		m_starOceanID = starOceanID;
		imageIcon.sprite = CustomResources.GetSpriteByName("Islands/" + tOceanlibraryBean.Icon);
		imageIcon.SetNativeSize();
		imageBoss.color = new Color(imageIcon.color.r, imageIcon.color.g, imageIcon.color.b, imageIcon.color.a);
		if (tOceanlibraryBean.Picture_1 > 0)
		{
			dCard cardMod = DBtools.GetCardMod(tOceanlibraryBean.Picture_1);
			if (cardMod != null)
			{
				imageBoss.sprite = CustomResources.GetSpriteByName(cardMod.图片精灵);
				imageBoss.SetNativeSize();
				// Uses the sprite's own pivot, converted from pixels to a 0-1 fraction: pivot (50,
				// 20) in a 100 by 80 rect gives (0.5, 0.25).
				imageBoss.rectTransform.pivot = new Vector2(imageBoss.sprite.pivot.x / imageBoss.sprite.rect.size.x, imageBoss.sprite.pivot.y / imageBoss.sprite.rect.size.y);
			}
		}
		// With index 2 and 挑战需完成的关卡数 2, WinTimes 3 means passed, 1 means locked and 2 means
		// available.
		if (GameCenter.oceanStarSystem.WinTimes > index)
		{
			imageFlag.gameObject.SetActive(true);
			imageBoss.gameObject.SetActive(false);
			imageIcon.color = new Color(1f, 1f, 1f, 1f);
			isPass = true;
		}
		else
		{
			isPass = false;
			if (GameCenter.oceanStarSystem.WinTimes < 挑战需完成的关卡数)
			{
				imageIcon.color = new Color(0f, 0f, 0f, 0.745f);
				imageFlag.gameObject.SetActive(false);
				imageBoss.gameObject.SetActive(false);
				isLock = true;
			}
			else
			{
				imageFlag.gameObject.SetActive(false);
				imageBoss.gameObject.SetActive(true);
				imageIcon.color = new Color(1f, 1f, 1f, 1f);
				// isLock still holds the previous Refresh result, so only an island that was
				// locked before gets the unlock effect. isLock starts false, so a first Refresh
				// never triggers it.
				if (isLock)
				{
					imageBoss.gameObject.SetActive(false);
					isPlayUnlockEffect = true;
					if (!PveTournament.Instance.isPlayUnlockEffect)
					{
						PveTournament.Instance.isPlayUnlockEffect = true;
					}
				}
				isLock = false;
			}
		}
	}

	public void OnClick()
	{
		if (isLock)
		{
			MessageBox.ShowMessage("解锁条件", string.Format(LanguageTool.GetTextByKey("完成") + UITool.添加颜色("00ff00", 挑战需完成的关卡数 + LanguageTool.GetTextByKey("场"))));
			return;
		}
		// Clicks on passed islands do nothing.
		if (!isPass)
		{
			PveTournament.Instance.显示关卡信息(m_starOceanID, index);
			return;
		}
	}

	public void PlayUnlockEffect(float delay)
	{
		if (isPlayUnlockEffect)
		{
			isPlayUnlockEffect = false;
			// Only tcImage gets a 1-second duration; bossTween keeps its own duration. The boss is
			// activated so its fade is visible.
			tcImage.delay = delay;
			bossTween.delay = delay;
			tcImage.duration = 1f;
			tcImage.from = imageIcon.color;
			bossTween.from = imageBoss.color;
			tcImage.to = new Color(1f, 1f, 1f, 1f);
			bossTween.to = tcImage.to;
			tcImage.ResetToBeginning();
			tcImage.PlayForward();
			bossTween.ResetToBeginning();
			bossTween.PlayForward();
			imageBoss.gameObject.SetActive(true);
		}
	}
}
