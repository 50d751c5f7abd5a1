/*
 * One card cell in a reward card box. Awake instantiates a card view under this object, moves the
 * third child under that view as the count background and routes card clicks to the detail popup.
 * 显示卡牌 fills the cell with a card ID, count and index and shows the toggle only when its flag is
 * true. 卡牌勾选框改变 ticks the toggle and reports the index to UIIntegrationForm.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CardBoxItem : MonoBehaviour {
    public UICardCommonForm mUICardCommonForm;

    public Toggle 卡牌勾选框;

    public GameObject _ToggleIcon;

    public Text cardNum;

    public GameObject textBg;

    private int mCardId;
    [HideInInspector]
    public int mindex;
	void Awake () {
        GameObject obj = UnityEngine.Object.Instantiate(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"));
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;

        // Must run before any other child is added, because it picks the child by position; the
        // background then moves with the card view at a fixed offset.
        textBg = transform.GetChild(2).gameObject;
        textBg.transform.SetParent(obj.transform);
        textBg.transform.localPosition = new Vector3(0, -217, 0);

        mUICardCommonForm = obj.GetComponent<UICardCommonForm>();
        mUICardCommonForm.AddOnClick(ClickCard);
	}
	

    public void 显示卡牌(int cardType,int num,int cardId,bool 是否已经领取,int index)
    {
        卡牌勾选框.gameObject.SetActive(是否已经领取);
        mCardId = cardId;
        mindex = index;
        // The count is shown with an "X" prefix, e.g. 3 shows "X3".
        cardNum.text = "X" + num;

        mUICardCommonForm.Refresh(cardId, 0);
        
    }

    public void 卡牌勾选框改变()
    {
        卡牌勾选框.isOn = true;

        UIIntegrationForm.Instance.UpdateToogle(mindex);
    }

    public void ClickCard()
    {
        GameMain.Instance.ShowCardDetail(mCardId, transform.position);
    }
}
