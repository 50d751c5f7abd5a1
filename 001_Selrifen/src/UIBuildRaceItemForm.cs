/*
 * One race toggle in the automatic deck panel. Refresh binds a race index, sets its icon and card
 * count and registers RefreshToggle for the UIBuildDeck event. Toggling edits the shared
 * UIBuildDeckForm.RaceIndex list and broadcasts, so every item and the tip update. OnDestroy
 * removes the handler.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBuildRaceItemForm : MonoBehaviour
{
    public Text RaceNum;

    public Image RaceIcon;

    public Toggle RaceSelect;

    private int _Race;

    void Start()
    {

        RaceSelect.onValueChanged.AddListener(SelectChange);
    }

    void OnEnable()
    {
        // Re-reads the count each time the panel opens, so it reflects cards gained since Refresh.
        RaceNum.text = Player.各个种族卡牌数量[_Race] + "";
    }

    /// <summary>
    /// 刷新种族
    /// </summary>
    /// <param name="index"></param>
    public void Refresh(int index)
    {
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBuildDeck, RefreshToggle);
        _Race = index;
        RaceIcon.sprite = UITool.获取种族图标((种族枚举)index);
        RaceIcon.SetNativeSize();
        RaceNum.text = Player.各个种族卡牌数量[_Race] + "";
    }

    public void SelectChange(bool b)
    {
        if (b)
        {
            // Keeps at most two races by dropping the oldest. With [2, 5], selecting 1 gives [5,
            // 1], and the broadcast then unticks race 2 through RefreshToggle.
            if (UIBuildDeckForm.RaceIndex.Count >= 2)
            {
                UIBuildDeckForm.RaceIndex.RemoveAt(0);
            }

            UIBuildDeckForm.RaceIndex.Add(_Race);
        }
        else
        {
            if (UIBuildDeckForm.RaceIndex.Contains(_Race))
            {
                UIBuildDeckForm.RaceIndex.Remove(_Race);
            }
        }

        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBuildDeck);
    }

    public void RefreshToggle()
    {
        if (!UIBuildDeckForm.RaceIndex.Contains(_Race))
        {
            // Setting isOn to false fires SelectChange(false) for this item; its race is already
            // gone from the list, so nothing is removed, and the repeat broadcast changes no
            // toggle.
            RaceSelect.isOn = false;
        }
    }


    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBuildDeck, RefreshToggle);
    }

}
