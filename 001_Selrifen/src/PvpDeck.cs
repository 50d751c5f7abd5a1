/*
 * Shows one deck's entry in a list of deck buttons and handles picking it. Refresh copies the
 * bound deck's name, combat power and up to two race icons with their counts into the UI. 刷新战斗力颜色
 * turns the power red when it is below the required value and the match type is 正常发现. A click
 * walks every sibling PvpDeck under the same parent, highlights only the one at this entry's index
 * and unhighlights the rest. It then stores the index in Player.当前套牌编号 and in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;


public class PvpDeck : MonoBehaviour
{
    public Text textDeckName;    //套牌名称
    public Image imageHighlight;
    public Button buttonDeck;
    public Image imageFrame;

    public Image imageDeckRace1;

    public Image imageDeckRace2;

    public Text textDeckRace1;     //英雄种族
    public Text textDeckRace2;
    public Text textSelected;  //出战卡组
    public Text attackValueText;

    public 套牌 deck;     //绑定卡牌数据
    /// <summary>
    /// Must equal this entry's position among the parent's PvpDeck children, because DeckOnClick
    /// compares it with the loop index. While it is -1, no sibling matches, so a click would
    /// unselect every entry.
    /// </summary>
    public int 套牌编号 = -1;
    private Color32 redColor;

    private void Awake()
    {
        redColor = new Color32(221, 47, 47, 255);
    }

    void Start()
    {
        textSelected.text = LanguageTool.GetTextByKey("出战卡组");
        buttonDeck.onClick.AddListener(DeckOnClick);
    }
    public void Refresh()
    {
        textDeckName.text = deck.名称;
        attackValueText.text = deck.战斗力 + string.Empty;

        // The first race is shown for any value of 0 or more, but the second race below needs a
        // value above 0, so a second race of 0 is hidden.
        if (deck.种族1 >= 0)
        {
            imageDeckRace1.sprite = CustomResources.GetSpriteByName("RaceIcons/btn_race_img" + deck.种族1 + "_L");
            textDeckRace1.text = deck.Race1Num.ToString();
            imageDeckRace1.gameObject.SetActive(true);
        }
        else
        {
            imageDeckRace1.gameObject.SetActive(false);
        }

        if (deck.种族2 > 0)
        {
            imageDeckRace2.sprite = CustomResources.GetSpriteByName("RaceIcons/btn_race_img" + deck.种族2 + "_L");
            textDeckRace2.text = deck.Race2Num.ToString();
            imageDeckRace2.gameObject.SetActive(true);
        }
        else
        {
            imageDeckRace2.gameObject.SetActive(false);
        }
    }

    public void 刷新战斗力颜色(匹配类型枚举 Frame)
    {
        if (deck.战斗力 < GameDatas.clientGameData.积分赛要求战力 && Frame == 匹配类型枚举.正常发现)
        {
            attackValueText.color = redColor;
        }
        else
        {
            attackValueText.color = Color.white;
        }
    }

    #region UImethods

    //按钮点击
    public void DeckOnClick()
    {
        // GetComponentsInChildren skips inactive children by default. Indices therefore count only
        // active entries, in hierarchy order.
        PvpDeck[] pvpDeckArray = transform.parent.GetComponentsInChildren<PvpDeck>();
        for (int i = 0; i < pvpDeckArray.Length; i++)
        {
            if (i != 套牌编号)
            {
                pvpDeckArray[i].未被选中();
            }
            else
            {
                pvpDeckArray[i].被选中();
            }
        }
        Player.当前套牌编号 = 套牌编号;
        // The key is the account followed by "DeckIndex". UIPVPWorldForm.Match writes the same
        // key, so the choice persists per account.
        PlayerPrefs.SetInt(ClientSetting.Account + "DeckIndex", Player.当前套牌编号);
    }


    public void 被选中()
    {
        imageHighlight.gameObject.SetActive(true);
        imageFrame.enabled = false;
        textDeckName.fontSize = 44;
        textDeckName.color = Color.white;
    }

    public void 未被选中()
    {
        imageHighlight.gameObject.SetActive(false);
        textDeckName.fontSize = 40;
        imageFrame.enabled = true;
        textDeckName.color = new Color32(225, 183, 124, 255);
    }

    public void OnDestroy()
    {
        GC.Collect();
    }

    #endregion
}
