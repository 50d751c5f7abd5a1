/*
 * Welfare panel singleton that switches sub-pages with two toggle sets and shows red tip badges
 * for the integration gift, the month card and weekly sign-in. Start subscribes to a server notice
 * and three UI events, so the badges are recomputed whenever that state changes. Show picks a
 * toggle set by whether weekly sign-in is still available, refreshes the badges and builds the
 * integration page on demand. Hide is registered with UITool as the current form's close action.
 */
using SimpleJSON;
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//福利界面
public class UIBoonForm : UnitySingleton<UIBoonForm>
{
    public Transform InfoFaceTran;
    public GameObject ToggleBtn_3;
    public GameObject ToggleBtn_2;
    /// <summary>
    /// Toggle i drives icon i and page _BoonFace[i], so these arrays must line up by index, and the
    /// same holds for _Toggles_2 and _ToggleIcons_2.
    /// </summary>
    public Toggle[] _Toggles;
    public Image[] _ToggleIcons;
    public Toggle[] _Toggles_2;
    public Image[] _ToggleIcons_2;
    public GameObject[] _BoonFace;
    public GameObject BoonMainFace;
    public Image IntegrationTip;
    public Image MonthCardTip;
    public Image SignInOfWeekTip;
    public Image IntegrationTip_2;
    public Image MonthCardTip_2;

    private void Start()
    {
        Network.注册消息(RalsaRa.MsgType.S2C_通知玩家可购买新积分礼包, 通知玩家可购买新积分礼包);
        EventManager.Instance.RegisterEventHandle(UIEventDefine.UIIntegral_Refresh, ShowBoonTip);
        EventManager.Instance.RegisterEventHandle(UIEventDefine.UISignIn_Tip, ShowBoonTip);
        EventManager.Instance.RegisterEventHandle(UIEventDefine.GetMonthCardRefresh, ShowBoonTip);
    }

    public void Show()
    {
        UITool.RegisterCurrentForm(Hide);
        BoonMainFace.SetActive(true);
        IsShowSign(IsShowWeekSign());

        // If sign-in is unavailable while page 1 is active, the second set's first toggle is
        // selected and OnBtnChange_1 re-syncs every page to its toggle.
        if (!IsShowWeekSign() && _BoonFace[1].activeSelf)
        {
            _Toggles_2[0].isOn = true;
            OnBtnChange_1();
        }

        ShowBoonTip();

        // Unity's == also counts a destroyed object as null, so the page is built on the first
        // Show and rebuilt only after it has been destroyed.
        if (_BoonFace[3] == null)
            _BoonFace[3] = UITool.生成对象(CustomResources.GetPrefabByName("UI/UIIntegrationForm"), InfoFaceTran);
    }

    private void 通知玩家可购买新积分礼包(System.IO.MemoryStream ms)
    {
        显示积分领取礼包(true);
    }

    /// <summary>
    /// Returns false when the current round has no config row, or when SignTimes has reached the
    /// round's reward count and no row exists for the next round. For example, with 7 rewards,
    /// SignTimes 7 and no next row, Show uses ToggleBtn_2 instead of ToggleBtn_3.
    /// </summary>
    public bool IsShowWeekSign()
    {
        T_signinBean signInBean;
        if (GameCenter.signSystem.SignDeal == 1)
        {
            signInBean = SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds);
            if (signInBean == null)
            {
                return false;
            }

            JSONNode node = JSONNode.Parse(signInBean.Reward);
            JSONArray arr = node.AsArray;
            if (GameCenter.signSystem.SignTimes >= arr.Count
                && SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds + 1) == null)
            {
                return false;
            }
        }
        else
        {
            signInBean = SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds);
            if (signInBean == null)
            {
                return false;
            }

            JSONNode node = JSONNode.Parse(signInBean.Reward);
            JSONArray arr = node.AsArray;
            if (GameCenter.signSystem.SignTimes >= arr.Count
                && SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds + 1) == null)
            {
                return false;
            }
        }
        return true;
    }

    public void OnBtnChange()
    {
        for (int i = 0; i < _Toggles.Length; i++)
        {
            // Pages of unselected toggles are deactivated only when they are active in the
            // hierarchy.
            _ToggleIcons[i].enabled = _Toggles[i].isOn;
            if (_ToggleIcons[i].enabled)
            {
                _BoonFace[i].gameObject.SetActive(true);
            }
            else if (_BoonFace[i].gameObject.activeInHierarchy)
            {
                _BoonFace[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnBtnChange_1()
    {
        for (int i = 0; i < _Toggles_2.Length; i++)
        {
            _ToggleIcons_2[i].enabled = _Toggles_2[i].isOn;
            if (_ToggleIcons_2[i].enabled)
            {
                _BoonFace[i].gameObject.SetActive(true);
            }
            else if (_BoonFace[i].gameObject.activeInHierarchy)
            {
                _BoonFace[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnClick()
    {
        Debug.LogError("        BoonBtnType    ");
    }

    public void ShowBoonTip()
    {
        // The sign-in badge shows while today is still unsigned (SignDeal 0).
        显示积分领取礼包(Player.是否有奖励领取());

        ShowSignTip(GameCenter.signSystem.SignDeal == 0);

        ShowMonthCardTip();
    }

    public void 显示积分领取礼包(bool IsShow)
    {
        IntegrationTip.gameObject.SetActive(IsShow);
        IntegrationTip_2.gameObject.SetActive(IsShow);
    }

    public void ShowMonthCardTip()
    {
        bool IsShow = false;
        if (GameCenter.buffSystem.BuffMap.ContainsKey((int)BuffType.MONTH_CARD))
        {
            // The badge needs the month card buff to last past server time and gift 1 to have
            // draws left (DrawNum below TotalNum).
            if (GameCenter.buffSystem.BuffMap[(int)BuffType.MONTH_CARD].Limit > GameCenter.heartSystem.ServerTime)
            {
                if (GameCenter.giftSystem.MapGifts.ContainsKey(1) && GameCenter.giftSystem.MapGifts[1].DrawNum < GameCenter.giftSystem.MapGifts[1].TotalNum)
                {
                    IsShow = true;
                }
            }
        }
        MonthCardTip.gameObject.SetActive(IsShow);
        MonthCardTip_2.gameObject.SetActive(IsShow);
    }

    public void ShowSignTip(bool IsShow)
    {
        SignInOfWeekTip.gameObject.SetActive(IsShow);
    }

    public void IsShowSign(bool Show)
    {
        // Exactly one toggle set is visible: ToggleBtn_3 when sign-in is available, ToggleBtn_2
        // otherwise.
        ToggleBtn_3.SetActive(Show);
        ToggleBtn_2.SetActive(!Show);
    }

    public void GoShop()
    {
    }

    public void Hide()
    {
        GameMain.Instance.检测福利红点();
        BoonMainFace.SetActive(false);
        GameMain.Instance.ShowMainUIAnima(true);
    }
}
