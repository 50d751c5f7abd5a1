/*
 * Shows one page per t_integralContainer entry; each page is a points threshold with one to four
 * card rewards. OnEnable reads the player's points and current page, then UpdatePage sets the
 * arrow buttons and rebuilds the cards through InstanceCard. A page's Kind decides whether all
 * rewards are granted or one must be picked, and the picked slot is held in ToggleIndex until 领取积分
 * sends it. 更新领取状态, which also runs on the UIIntegral_Refresh event, checks IntegralRewards to
 * mark a page claimed and lock its toggles.
 */
using System.Collections.Generic;
using SimpleJSON;
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 积分界面
/// </summary>
public class UIIntegrationForm : MonoBehaviour
{

    public Button RightBtn;
    public Button LeftBtn;
    public Transform[] OneCard;
    public Transform[] TwoCard;
    public Transform[] ThreeCard;
    public Transform[] FourCard;
    public GameObject cardItem;
    public GameObject 已领取;
    public GameObject 领取按钮;
    private int maxpage;
    public Text mPlayer当前积分;
    public Text mPage当前积分;
    public Text SelectionPromptText;
    public Material disColor;

    private Image ButtonImg;

    private Button 领取Btn;

    private static UIIntegrationForm _Instance = null;
    public static UIIntegrationForm Instance
    {
        get
        {
            return _Instance;
        }
    }

    /// <summary>
    /// This is a 0-based index into t_integralContainer.GetList; the server reward id is pageIndex
    /// + 1.
    /// </summary>
    private int pageIndex = -1;
    private List<CardBoxItem> lsCardBox = new List<CardBoxItem>();
    private List<GameObject> mBoxItems = new List<GameObject>();
    private List<Toggle> lsToggle = new List<Toggle>();
    private bool 当前是否领取 = true;
    /// <summary>
    /// -1 means no reward is picked, and 领取积分 refuses to send while it holds -1.
    /// </summary>
    private int ToggleIndex = -1;

    private void Awake()
    {
        _Instance = this;
        transform.localPosition = new Vector3(-136f, -11f, 0.0f);
        // One page per container entry, so valid page indexes run from 0 to maxpage - 1.
        maxpage = SrcFactory.t_integralContainer.GetList.Count;
        ButtonImg = 领取按钮.GetComponent<Image>();
        领取Btn = 领取按钮.GetComponent<Button>();
        // The loaded prefab replaces any cardItem assigned in the inspector.
        cardItem = CustomResources.GetPrefabByName("UI/UIBoxCardItem");
        Singleton<EventManager>.Instance.RegisterEventHandle((System.Enum)UIEventDefine.UIIntegral_Refresh, 更新领取状态);
    }
    private void OnEnable()
    {
        // ShowUIIntegration must run first because it sets pageIndex, which UpdatePage indexes
        // with.
        ShowUIIntegration();
        UpdatePage();
    }
    void Update()
    {

    }

    public bool IsCanOpen(int Num)
    {
        bool isCanfalg = false;
        return isCanfalg;
    }
    public void ShowUIIntegration()
    {

        mPlayer当前积分.text = string.Format(LanguageTool.GetTextByKey("拥有积分"), Player.PlayerData.Points);
        pageIndex = Player.GetIntegralPage();
    }
    /// <summary>
    /// /更新页码
    /// </summary>
    private void UpdatePage()
    {

        // With maxpage 5, page 0 shows only the right arrow, page 4 only the left, and pages 1–3
        // both. The arrows change pageIndex by one without clamping, so hiding the buttons is what
        // keeps it in range.
        if (pageIndex <= 0)
        {
            LeftBtn.gameObject.SetActive(false);
            RightBtn.gameObject.SetActive(true);
        }
        else if (pageIndex >= maxpage - 1)
        {
            LeftBtn.gameObject.SetActive(true);
            RightBtn.gameObject.SetActive(false);
        }
        else
        {
            LeftBtn.gameObject.SetActive(true);
            RightBtn.gameObject.SetActive(true);
        }

        mPage当前积分.text = string.Format(LanguageTool.GetTextByKey("领取条件"), SrcFactory.t_integralContainer.GetList[pageIndex].Condition);
        InstanceCard(SrcFactory.t_integralContainer.GetList[pageIndex]);
    }
    /// <summary>
    /// 跳往积分商城
    /// </summary>
    public void 获得积分()
    {
        GameMain.Instance.EnterShop();
    }
    /// <summary>
    /// 向右滑动事件
    /// </summary>
    public void 向右滑动()
    {
        pageIndex++;
        UpdatePage();
    }
    /// <summary>
    /// 向左滑动事件
    /// </summary>
    public void 向左滑动()
    {
        pageIndex--;
        UpdatePage();
    }

    public void 领取积分()
    {
        if (ToggleIndex != -1)
        {
            ReqCardPointRewardMessage msg = new ReqCardPointRewardMessage();
            // Page 0 sends RewardId 1. On a Kind 1 page InstanceCard preset ToggleIndex to 0, so
            // SelectIndex 0 is sent.
            msg.RewardId = pageIndex + 1;
            msg.SelectIndex = ToggleIndex;
            Networker.Instance.SendMessage(msg, msg.GetId());
        }
        else
        {
            MessageBox.ShowMessage("提示", "请选择礼包后在领取", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
        }
    }

    public void InstanceCard(T_integralBean integral)
    {
        // The selection is reset and the old cards are destroyed at once, before new ones are
        // created, so lsCardBox holds only this page's cards.
        ToggleIndex = -1;//默认卡片置空
        //清除卡牌
        foreach (GameObject obj in mBoxItems)
        {
            DestroyImmediate(obj);
        }
        mBoxItems.Clear();
        lsCardBox.Clear();
        //分割字段
        JSONNode node = SimpleJSON.JSON.Parse(integral.Reward);
        JSONArray arr = node.AsArray;
        bool istoggle = false;//判断是否可以勾选
        // At or above Condition the button is enabled. Kind 1 preselects slot 0 and leaves cards
        // untoggleable, while other kinds require a pick. Below Condition the button gets disColor
        // and is disabled, and only the prompt text follows Kind.
        if (Player.PlayerData.Points >= integral.Condition)
        {
            if (integral.Kind == 1)//判断自动奖励还是可选奖励
            {
                ToggleIndex = 0;
                istoggle = false;
                SelectionPromptText.text = LanguageTool.GetTextByKey("领取全部奖励");
            }
            else
            {
                istoggle = true;
                SelectionPromptText.text = LanguageTool.GetTextByKey("选取一种奖励");
            }
            ButtonImg.material = null;
            领取Btn.enabled = true;
        }
        else
        {
            ButtonImg.material = disColor;
            领取Btn.enabled = false;
            if (integral.Kind == 1)
            {
                SelectionPromptText.text = LanguageTool.GetTextByKey("领取全部奖励");
            }
            else
            {
                SelectionPromptText.text = LanguageTool.GetTextByKey("选取一种奖励");
            }
        }
        for (int i = 0; i < arr.Count; i++)
        {
            JSONArray arr2 = arr[i].AsArray;
            int cardID = int.Parse(arr2[0]);
            int Num = int.Parse(arr2[1]);
            int Star = int.Parse(arr2[2]);
            //创建卡片
            GameObject cardItem = Instantiate(this.cardItem);
            // The reward count picks the slot group: two rewards go to TwoCard[0] and TwoCard[1].
            // The layout covers one to four rewards.
            switch (arr.Count)
            {
                case 1:
                    cardItem.transform.SetParent(OneCard[i]);
                    break;
                case 2:
                    cardItem.transform.SetParent(TwoCard[i]);
                    break;
                case 3:
                    cardItem.transform.SetParent(ThreeCard[i]);
                    break;
                case 4:
                    cardItem.transform.SetParent(FourCard[i]);
                    break;
            }
            cardItem.transform.localPosition = Vector3.zero;
            cardItem.transform.localScale = Vector3.one * 0.5f;
            cardItem.SetActive(true);
            CardBoxItem cardbox = cardItem.GetComponent<CardBoxItem>();
            lsCardBox.Add(cardbox);
            mBoxItems.Add(cardItem);
            // i is the card's slot index, which matches its position in lsCardBox, the index
            // UpdateToogle uses and the SelectIndex that is sent.
            cardbox.显示卡牌(cardID, Num, Star, istoggle, i);
        }
        // Runs after the cards exist because it reads lsCardBox.
        更新领取状态();
    }
    //勾选取消其他卡牌的勾选
    public void UpdateToogle(int index)
    {
        // Only the card at index keeps its icon, and only while its toggle is on. Index -1 hides
        // every icon and clears ToggleIndex.
        ToggleIndex = index;
        for (int i = 0; i < lsCardBox.Count; i++)
        {
            lsCardBox[i]._ToggleIcon.SetActive(lsCardBox[i].卡牌勾选框.isOn);
            if (i != index)
            {
                lsCardBox[i]._ToggleIcon.SetActive(false);
            }
        }
    }
    private void 更新领取状态()
    {
        T_integralBean nod = SrcFactory.t_integralContainer.GetList[pageIndex];
        // A claimed page shows the stored selection and the claimed marker. An unclaimed Kind 2
        // page clears its pick, while Kind 1 keeps the 0 set by InstanceCard.
        if (GameCenter.integralSystem.IntegralRewards.ContainsKey(nod.Id))
        {
            UpdateToogle(GameCenter.integralSystem.IntegralRewards[nod.Id]);
            已领取.SetActive(true);
            领取按钮.SetActive(false);
        }
        else
        {
            已领取.SetActive(false);
            领取按钮.SetActive(true);
            if (nod.Kind == 2)
            {

                UpdateToogle(-1);
            }
        }
        //判断 勾选奖励
        for (int i = 0; i < lsCardBox.Count; i++)
        {
            // Toggles can be used only while the page's reward is unclaimed.
            lsCardBox[i].卡牌勾选框.enabled = !GameCenter.integralSystem.IntegralRewards.ContainsKey(nod.Id);
        }
    }
}
