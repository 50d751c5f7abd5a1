/*
 * Hosts the head picker. It wires the category toggles and the owned-only toggle to the list,
 * passes initialisation calls on to UIHeadList, and restores the main UI animation on close. Only
 * the all toggle applies a filter; the card, match and special toggles switch back to all and show
 * a message box.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrifen.NetWorker;

public class UIPlayerHeadIconForm : MonoBehaviour
{
    public Toggle allButton;
    public Toggle cardButton;
    public Toggle matchButton;
    public Toggle specialButton;
    public Button closButton;
    public UIHeadPreview headPreview;
    public UIHeadList headList;
    public Toggle haveHead;

	// Use this for initialization
	void Start () {
        allButton.onValueChanged.AddListener(OnChangeAllHead);
        cardButton.onValueChanged.AddListener(OnChangeCardHead);
        matchButton.onValueChanged.AddListener(OnChangeMatchHead);
        specialButton.onValueChanged.AddListener(OnChangeSpecialHead);
        haveHead.onValueChanged.AddListener(OnHaveHead);
        UITool.RegisterCurrentForm(OnClose);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClose()
    {
        gameObject.SetActive(false);
        GameMain.Instance.ShowMainUIAnima(true);
    }

    public void InitHeadIcon()
    {
        headList.InitHeadIcon();
    }

    public void RefreshPermanentHead()
    {
        headList.RefreshPermanentHead();
    }

    /// <summary>
    /// Only the switch to on changes the filter; turning the toggle off does nothing.
    /// </summary>
    void OnChangeAllHead(bool check)
    {
        if (check)
        {
            headList.OnChangeHeadType(HeadType.AllIcon);
        }
    }

    void OnChangeCardHead(bool check)
    {
        if (check)
        {
            // Setting allButton.isOn raises its onValueChanged when the value changes, so the list
            // goes back to the all filter before the message appears.
            allButton.isOn = true;
            MessageBox.ShowMessage("提示", "暂未开放敬请期待", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
        }
    }

    void OnChangeMatchHead(bool check)
    {
        if (check)
        {
            allButton.isOn = true;
            MessageBox.ShowMessage("提示", "暂未开放敬请期待", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
        }
    }

    void OnChangeSpecialHead(bool check)
    {
        if (check)
        {
            allButton.isOn = true;
            MessageBox.ShowMessage("提示", "暂未开放敬请期待", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// The broadcast reaches UIHeadList.OnHaveHead, which reapplies the current type filter with or
    /// without unowned heads.
    /// </summary>
    void OnHaveHead(bool check)
    {
        Singleton<EventManager>.Instance.Broadcast<bool>(UIEventDefine.UIHaveHead, check);
    }


}
