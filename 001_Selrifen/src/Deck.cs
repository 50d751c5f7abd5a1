/*
 * Draws one saved deck as a list entry that slides in from x -500 to 0 over 0.3 seconds when
 * created; getTween exposes that tween. RefreshDeck fills in the name, the race icons and counts,
 * and colours the name red when the deck is missing or short of CardSystem.DeckMaxNum. Its info
 * button opens the deck in CardControl by DeckIndex.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Deck : MonoBehaviour
{
    public Text DeckNameText;
    public Button DeckInfoBtn;
    public Image DeckImage;

    [HideInInspector]
    public int DeckIndex = 0;
    string DeckName;

    public Transform DeckTran;

    public Image Race1Icon;
    public Image Race2Icon;

    public Text Race1NumText;
    public Text Race2NumText;

    private Tween tween;
    private Color32 normalColor = new Color32(49, 28, 7, 255);
    private Color32 redColor = new Color32(146, 38, 38, 255);

    public long GroupID;

    void Awake()
    {
        DeckTran.localPosition = new Vector2(-500, 0);
        tween = DeckTran.DOLocalMoveX(0f, 0.3f);
        tween.SetLoops(1);
    }

    void Start()
    {
        DeckInfoBtn.onClick.AddListener(ShowDeckInfo);
    }

    public Tween getTween()
    {
        return tween;
    } 

    public void ShowDeckInfo()
    {
        Debug.Log("Deck坐标" + transform.position);
        if (CardControl.Instance != null)
        {
            CardControl.Instance.ShowCurrentDeck(DeckIndex);
        }
    }

    public void RefreshDeck(int index, 套牌 DeckTemp)
    {
        // Blank or missing names are replaced by the localized default, and that text is also
        // written back into DeckTemp when it exists. A name equal to the fixed marker string gets
        // a different localized label.
        if (DeckTemp == null || DeckTemp.名称 == null || string.IsNullOrEmpty(DeckTemp.名称.Trim()))
        {
            if (DeckTemp != null) DeckTemp.名称 = LanguageTool.GetTextByKey("未命名卡组");
            DeckNameText.text = LanguageTool.GetTextByKey("未命名卡组");
        }
        else if (DeckTemp.名称.Equals("lQW6W8bLwjFNLng"))
        {
            DeckTemp.名称 = LanguageTool.GetTextByKey("新手卡组");
            DeckNameText.text = LanguageTool.GetTextByKey("新手卡组");
        }
        else
        {
            DeckNameText.text = DeckTemp.名称;
            // DeckName is set only for names kept as they are.
            DeckName = DeckTemp.名称;
        }

        DeckIndex = index;
        GroupID = DeckTemp != null ? DeckTemp.GroupId : 0;

        // A null deck list shows a red name with no race icons. An empty list is put in its place,
        // so later readers get a non-null Deck.
        if (DeckTemp == null || DeckTemp.Deck == null)
        {
            Race2Icon.gameObject.SetActive(false);
            Race1Icon.gameObject.SetActive(false);
            DeckNameText.color = redColor;

            if (DeckTemp != null && DeckTemp.Deck == null)
            {
                DeckTemp.Deck = new List<int>();
            }
            return;
        }
        // Recalculates the deck before 种族1, 种族2 and the race counts are read below.
        DeckTools.重算套牌(DeckTemp);

        // With two races, each icon shows its own race. With one race, that race uses the Race2
        // slot with Race1Num. A negative 种族1 hides both icons.
        if (DeckTemp.种族2 > 0)
        {
            Race2Icon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + DeckTemp.种族2 + "_L");
            Race2NumText.text = DeckTemp.Race2Num + "";
            Race2Icon.gameObject.SetActive(true);

            Race1Icon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + DeckTemp.种族1 + "_L");
            Race1NumText.text = DeckTemp.Race1Num + "";
            Race1Icon.gameObject.SetActive(true);
        }
        else if (DeckTemp.种族1 >= 0)
        {
            Race2Icon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + DeckTemp.种族1 + "_L");
            Race2NumText.text = DeckTemp.Race1Num + "";
            Race2Icon.gameObject.SetActive(true);
            Race1Icon.gameObject.SetActive(false);
        }
        else
        {
            Race2Icon.gameObject.SetActive(false);
            Race1Icon.gameObject.SetActive(false);
        }

        // Example: 20 cards with a DeckMaxNum of 30 turns the name red.
        if (DeckTemp.Deck.Count < CardSystem.DeckMaxNum)
        {
            DeckNameText.color = redColor;
        }
        else
        {
            DeckNameText.color = normalColor;
        }
    }
}
