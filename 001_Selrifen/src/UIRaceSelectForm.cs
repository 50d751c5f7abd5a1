/*
 * A race choice button. Each instance listens for UIRefreshRace and highlights its background only
 * when the broadcast index matches its own RaceIndex. A click selects it, saves "Race" plus the
 * index as 1 in PlayerPrefs and reports the index through SelectRace; CancelSelect clears the flag
 * and saves 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UIRaceSelectForm : MonoBehaviour
{


    /// <summary>
    /// 种族图标
    /// </summary>
    public Image RaceIcon;

    public Image BgIcon;

    public Action<int> SelectRace;

    [HideInInspector]
    public int RaceIndex;

    public Button RaceFilterBtn;

    [HideInInspector]
    public bool isSelected;

    void Awake()
    {
        RaceFilterBtn.onClick.AddListener(FilterCard);
        // Starts with a fully transparent background, so no item looks selected before the first
        // refresh.
        BgIcon.color = new Color(BgIcon.color.r, BgIcon.color.g, BgIcon.color.b, 0);
    }
    public void Start()
    {

        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIRefreshRace, RefreshRace);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIRefreshRace, RefreshRace);
    }

    public void Refresh(int Index)
    {

        RaceIndex = Index;

        // For index -1 the refresh matches its own index, so that item starts highlighted and
        // selected.
        if (Index == -1)
        {
            RefreshRace(-1);
        }

        RaceIcon.sprite = UITool.获取种族图标((种族枚举)RaceIndex);
        RaceIcon.SetNativeSize();

        
    }

    public void RefreshRace(int index)
    {
        isSelected = index == RaceIndex;
        // Only the alpha changes, 1 for the matching race and 0 for all others, so exactly one
        // item per broadcast is highlighted.
        BgIcon.color = new Color(BgIcon.color.r, BgIcon.color.g, BgIcon.color.b, index == RaceIndex ? 1 : 0);
    }

    /// <summary>
    /// 点击过滤种族
    /// </summary>
    private void FilterCard()
    {
        // A click on the selected item does nothing; selection moves only when another index is
        // broadcast.
        if (isSelected)
        {
            return;
        }
        isSelected = !isSelected;
        if (isSelected)
        {
            PlayerPrefs.SetInt("Race" + RaceIndex, 1);
        }
        SelectRace(RaceIndex);
    }


    /// <summary>
    /// 取消点击种族按钮
    /// </summary>
    public void CancelSelect()
    {
        isSelected = false;
        PlayerPrefs.SetInt("Race" + RaceIndex, 0);
    }


}
