/*
 * Lists the decks in Player.玩家数据.套牌列表 for PVP selection and hands the choice to a callback.
 * ShowDeckList reparents the panel, restores the saved deck index, reuses or creates BattleDeck
 * items and stores the callback. fightBtn, wired in Awake, then calls onSelectOK. ShowDeckList
 * does not activate the panel itself. Confirming only runs the stored callback, with no deck check
 * and no hiding.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PVPDeckSelect : MonoBehaviour
{
    //单例
    static PVPDeckSelect _Instance = null;
    public static PVPDeckSelect Instance
    {
        get { return _Instance; }
    }

    //预制
    public GameObject prefabBattleDeck;
    //套牌的父物体
    public RectTransform groupDeckTran;
    public Toggle m_hideToggle;

    List<BattleDeck> deckList = new List<BattleDeck>();

    private Action m_selectDeckCall = null;

    public Button fightBtn;

    void Awake()
    {
        _Instance = this;
        fightBtn.onClick.AddListener(onSelectOK);
    }
    void Start()
    {
        
    }

    public void ShowDeckList(Transform content = null,Action selectDeckCall = null)
    {
        transform.SetParent(content);
        transform.localPosition = Vector3.one;
        transform.localScale = Vector3.one;
        // The index is read under account plus "DeckIndex" and reset to 0 when it is not below the
        // deck count.
        Player.当前套牌编号 = PlayerPrefs.GetInt(ClientSetting.Account + "DeckIndex", 0);
        if (Player.当前套牌编号 >= Player.玩家数据.套牌列表.Count)
        {
            Player.当前套牌编号 = 0;
        }
        //实例化网格
        int num = Player.玩家数据.套牌列表.Count - deckList.Count;
        for (int i = 0; i < num; i++)
        {
            var obj = Instantiate(prefabBattleDeck);
            obj.transform.SetParent(groupDeckTran);
            obj.transform.localScale = Vector3.one * 0.7f;
            deckList.Add(obj.GetComponent<BattleDeck>());
        }
        for (int i = 0; i < deckList.Count; i++)
        {
            if (i >= Player.玩家数据.套牌列表.Count)
            {
                deckList[i].gameObject.SetActive(false);
            }
            else
            {
                deckList[i].Refresh(Player.玩家数据.套牌列表[i], i, 选卡类型.实例选择);
            }
        }
        //设置ScrollView的Conent大小
        groupDeckTran.sizeDelta = new Vector2(groupDeckTran.sizeDelta.x, 150 * Player.玩家数据.套牌列表.Count);
        setHideToggle(false);
        m_selectDeckCall = selectDeckCall;                            
    }

    public void setHideToggle(bool isShow)
    {
        m_hideToggle.gameObject.SetActive(isShow);
    }

    void onSelectOK()
    {
        if (m_selectDeckCall != null)
        {
            m_selectDeckCall();
        }
    }
}
