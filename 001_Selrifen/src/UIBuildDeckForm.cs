/*
 * The automatic deck building panel. Init creates seven race items, the static RaceIndex list
 * holds the races they select, and the UIBuildDeck event links them: items broadcast after each
 * toggle, and RefreshTip rewrites the tip. OnEnable clears the selection and broadcasts so every
 * item unticks. BuildDeck calls QuickBuildDeck and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UIBuildDeckForm : MonoBehaviour
{

    /// <summary>
    /// 种族 Item
    /// </summary>
    private GameObject RacePrefab;

    public Transform RaceGroupTrans;

    public Text TipText;

    private int Num;

    private RectTransform rect;

    /// <summary>
    /// Static so UIBuildRaceItemForm can edit it directly; those items keep it at two races at
    /// most.
    /// </summary>
    public static List<int> RaceIndex = new List<int>();
    void Awake()
    {
        rect = transform.GetComponent<RectTransform>();
    }


    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBuildDeck, RefreshTip);
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        RaceIndex.Clear();
        RefreshTip();

        // The broadcast runs RefreshToggle on every item, unticking any toggle left on from the
        // last time the panel was open.
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBuildDeck);
    }


    public void Init()
    {

        rect.offsetMax = Vector2.zero;
        rect.offsetMin = Vector2.zero;

        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBuildDeck, RefreshTip);

        RacePrefab = CustomResources.GetPrefabByName("UI/CardManager/UIBuildRaceItemForm");

        for (int i = 0; i < 7; i++)
        {
            GameObject obj = UITool.生成对象(RacePrefab, RaceGroupTrans);
            obj.GetComponent<UIBuildRaceItemForm>().Refresh(i);
        }
    }

    public void BuildDeck()
    {
        GameCenter.cardSystem.QuickBuildDeck();

        gameObject.SetActive(false);
    }


    public void RefreshTip()
    {
        // Checks run in order: no race selected, then a full deck list, then the card count of the
        // chosen races.
        if (RaceIndex.Count == 0)
        {
            TipText.text = LanguageTool.GetTextByKey("不选任何种族则会创建一个空卡组");
            return;
        }

        if (Player.PlayerData.DeckList.Count >= GameDatas.clientGameData.玩家套牌数上限)
        {
            TipText.text = LanguageTool.GetTextByKey("卡组达到上限");
            return;
        }
        Num = 0;
        for (int i = 0; i < RaceIndex.Count; i++)
        {
            Num += Player.各个种族卡牌数量[RaceIndex[i]];

        }

        // Card counts of the chosen races are summed; for example 25 and 10 give 35, which is
        // below 40 and shows the too-few message.
        TipText.text = Num < 40 ? LanguageTool.GetTextByKey("你所选的种族卡牌数量过少") : LanguageTool.GetTextByKey("自动组卡_可选1至2个种族");
    }
}
