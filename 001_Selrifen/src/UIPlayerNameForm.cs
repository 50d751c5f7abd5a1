/*
 * Keeps the player's name, level, head icon and currencies on screen up to date through UI events,
 * and opens the head picker or the flag panel on request. The handlers registered in Start are
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPlayerNameForm : MonoBehaviour
{
    public Image playerIcon;
    public Text playerName;
    public Text plyaerLv;

    public Text diamondText;    //角色拥有的钻石
    public Text fenchenText;    //角色拥有的分尘
    public Text goldText;       //角色拥有的金币

	// Use this for initialization
	void Start () {
        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIChangeHead, OnChangeHead);
        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIChangePlayerLv, OnChangeLv);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UICurrency_Refresh, RefreshWealthInfo);
        RefreshWealthInfo();
	}

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIChangeHead, OnChangeHead);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIChangePlayerLv, OnChangeLv);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UICurrency_Refresh, RefreshWealthInfo);
    }
	
	// Update is called once per frame
	void Update () {
    
	}

    public void SetPlayerName(string name)
    {
        playerName.text = name;
    }

    /// <summary>
    /// An unknown id leaves the icon unchanged. A known head loads the "_r" variant of its sprite
    /// at native size, then broadcasts UIRefreshHead so UIHeadList marks the current head again.
    /// </summary>
    public void SetPlayerHead(int id)
    {
        T_headBean bean = SrcFactory.t_headContainer.GetBean(id);
        if (bean != null)
        {                    
            playerIcon.sprite = CustomResources.GetSpriteByName("UI/Head/" + bean.CardId +"_r");
            playerIcon.SetNativeSize();
            playerIcon.transform.localScale = Vector3.one;
            Singleton<EventManager>.Instance.Broadcast<T_headBean>(UIEventDefine.UIRefreshHead, bean);
        }
    }

    public void SetPlayerLv(int lv)
    {
        plyaerLv.text = "LV " + lv;
    }
    /// <summary>
    /// 设置玩家的分尘、金币、钻石信息
    /// </summary>
    public void RefreshWealthInfo()
    {
        // Called once in Start and again on each UICurrency_Refresh event.
        diamondText.text = Player.PlayerData.Diamonds.ToString();
        fenchenText.text = Player.PlayerData.Dust.ToString();
        goldText.text = Player.PlayerData.Gold.ToString();
    }

    /// <summary>
    /// Activates the head form and refreshes owned heads and the current-head checkbox before
    /// hiding the main UI. UIPlayerHeadIconForm.OnClose reverses the last step.
    /// </summary>
    public void OnOpenHeadIonc()
    {
        GameMain.Instance.playerHeadIconForm.gameObject.SetActive(true);
        GameMain.Instance.playerHeadIconForm.RefreshPermanentHead();
        GameMain.Instance.ShowMainUIAnima(false);
    }

    public void OnOpenNationalFlag()
    {
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UINationalFlagOpen);
    }

    /// <summary>
    /// Reached through the UIChangeHead event with the new head id.
    /// </summary>
    void OnChangeHead(int headId)
    {
        SetPlayerHead(headId);
    }

    void OnChangeLv(int lv)
    {
        plyaerLv.text = "LV " +  lv;
    }
}
