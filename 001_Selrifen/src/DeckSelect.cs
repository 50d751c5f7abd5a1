/*
 * Lists the player's decks in a scroll view and confirms the chosen one. ShowDeckList registers
 * HideFace with UITool, reparents the panel under the given transform and restores the saved deck
 * index. It then reuses or creates one BattleDeck item per deck and stores the callback. The
 * confirm button wired in Awake calls onSelectOK, which runs that callback and hides the panel
 * only when the selected deck has at least CardSystem.DeckMaxNum cards.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeckSelect : MonoBehaviour
{
    //单例
    static DeckSelect _Instance = null;
    public static DeckSelect Instance
    {
        get { return _Instance; }
    }

    //预制
    public GameObject prefabBattleDeck;
    //套牌的父物体
    public RectTransform groupDeckTran;
    public GameObject MaskObj;
    public Toggle m_hideToggle;

    List<BattleDeck> deckList = new List<BattleDeck>();

    private Action m_selectDeckCall = null;

    void Awake()
    {
        // The static Instance returns whichever DeckSelect ran Awake last.
        _Instance = this;
        transform.Find("ImageMask/ImageWindow/Button (1)").GetComponent<Button>().onClick.AddListener(onSelectOK);
    }
    void Start()
    {
        
    }

    public void ShowDeckList(Transform content = null,Action selectDeckCall = null)
    {
        UITool.RegisterCurrentForm(HideFace);
        transform.SetParent(content);
        transform.localPosition = Vector3.one;
        transform.localScale = Vector3.one;

        // The saved index is keyed by account plus "DeckIndex". An index past the end, such as 4
        // with three decks, is reset to 0.
        Player.当前套牌编号 = PlayerPrefs.GetInt(ClientSetting.Account + "DeckIndex", 0);
        if (Player.当前套牌编号 >= Player.PlayerData.DeckList.Count)
        {
            Player.当前套牌编号 = 0;
        }

        //实例化网格
        int num = Player.PlayerData.DeckList.Count - deckList.Count;
        for (int i = 0; i < num; i++)
        {
            var obj = Instantiate(prefabBattleDeck);
            obj.transform.SetParent(groupDeckTran);
            obj.transform.localScale = Vector3.one * 0.7f;
            deckList.Add(obj.GetComponent<BattleDeck>());
        }
        for (int i = 0; i < deckList.Count; i++)
        {
            if (i >= Player.PlayerData.DeckList.Count)
            {
                deckList[i].gameObject.SetActive(false);
            }
            else
            {
                deckList[i].Refresh(Player.PlayerData.DeckList[i], i, 选卡类型.实例选择);
            }
        }

        //设置ScrollView的Conent大小
        groupDeckTran.sizeDelta = new Vector2(groupDeckTran.sizeDelta.x, 150 * Player.PlayerData.DeckList.Count);
        MaskObj.SetActive(true);
        setHideToggle(false);
        gameObject.SetActive(true);

        m_selectDeckCall = selectDeckCall;                            
    }

    public void setHideToggle(bool isShow)
    {
        m_hideToggle.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Hides only MaskObj; the panel itself stays active.
    /// </summary>
    public void HideFace()
    {
        if (MaskObj.activeSelf)
        {
            MaskObj.SetActive(false);
        }
    }

    void onSelectOK()
    {
        // A deck with fewer than CardSystem.DeckMaxNum cards shows a tip and leaves the panel open
        // without running the callback.
        if (Player.PlayerData.DeckList[Player.当前套牌编号].Deck.Count < CardSystem.DeckMaxNum)
        {
            MessageTipControl.ShowMessage("对战提示_套牌不合法");
            return;
        }
        if (m_selectDeckCall != null)
        {
            m_selectDeckCall();
        }
        gameObject.SetActive(false);
    }

}
