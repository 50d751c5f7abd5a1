/*
 * Two small icon components. BossIcon loads the sprite named by the card ID's decimal text.
 * CardIcon reads the card record from DBtools and applies its sprite, scale and offset. Both open
 * the card detail at their own position when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SimpleJSON;

public class BossIcon : MonoBehaviour {

	public UnityEngine.UI.Image imageIcon;
	public int card_id;
	void Start() {
		
	}
    public void IconOnClick()
    {
        GameMain.Instance.ShowCardDetail(card_id, transform.position);
    }
	public void Refresh(int CardId) {
		card_id = CardId;
		imageIcon.sprite = CustomResources.GetSpriteByName("" + CardId);
		imageIcon.SetNativeSize();
	}
}

public class CardIcon : MonoBehaviour {

	public UnityEngine.UI.Image imageIcon;
	public UnityEngine.UI.Button button;
	public int card_id;
	void Start() {
	}

	public void Refresh(int CardId) {
		card_id = CardId;
        dCard info = DBtools.GetCardMod(card_id);
		imageIcon.sprite = CustomResources.GetSpriteByName(info.图片精灵);
		imageIcon.SetNativeSize();
        // Scale is one plus ICON缩放比例, so a value of 0.2 gives 1.2.
        imageIcon.transform.localScale = Vector3.one * (1f + info.ICON缩放比例);
        imageIcon.transform.localPosition = new Vector3(info.ICON偏移X, info.ICON偏移Y, 0f);
	}
   public void  IconOnClick()
    {
        GameMain.Instance.ShowCardDetail(card_id, transform.position);
    }
}
