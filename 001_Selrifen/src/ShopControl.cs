/*
 * Runs the shop screen: shows the player's gold, dust and diamonds, switches between four shop
 * tabs, and handles the server's reply to a card-pack purchase by playing the pack-opening
 * animation. Awake registers the server messages and Start subscribes to event-manager events. A
 * successful purchase reply hides the shop and main canvases and starts the animation.
 * FinishOpenPack restores those canvases afterwards; it also runs directly when a purchase fails.
 * The same open-pack canvas and camera are reused for the fragment-choice form. Update keeps the
 * static RefreshInfo countdown text current from the refresh time the server last pushed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using RalsaRa;
using Selrifen.NetWorker;
using ProtoBuf;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Message = Selrifen.NetWorker.Message;

public class ShopControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the scene component, so callers reach the live shop through Instance once
    /// this object has awoken.
    /// </summary>
    private static ShopControl _Instance = null;
    public static ShopControl Instance
    {
        get
        {
            return ShopControl._Instance ?? (ShopControl._Instance = new ShopControl());
        }
    }
    /// <summary>
    /// Registers the network handlers here rather than in Start, so server refresh messages are
    /// handled from the first frame.
    /// </summary>
    private void Awake()
    {
        ShopControl._Instance = this;
        this.NetworkInit();
    }

    public Button backBtn;
    public Canvas ShopCanvas;
    public Text 金币Text;
    public Text 粉尘Text;
    public Text 钻石Text;
    public Image[] ButtonDown;
    public GameObject[] AreaLength;
    public SpriteRenderer cardBg;

    public GameObject cardPackPrefab;

    bool isInPve = false;

    /// <summary>
    /// 卡包开启
    /// </summary>
    public GameObject OpenPackCanvasObj;
    public GameObject CameraObj;
    public GameObject CardPaskCtPrefab;
    Sprite mBuyPackSprite;
    public RectTransform PayRectTrans;
    public Text textShopName;
    /// <summary>
    /// 打开碎片的界面
    /// </summary>
    GameObject m_UIGetFragmentForm;

    #region 刷新

    [HideInInspector]
    public bool isRequesting = false;
    /// <summary>
    /// Static, so the value is shared across all shop instances and scenes.
    /// </summary>
    public static int 战斗力;


    public Text TitleText;
    public Text InfoText;
    public Image BgImage;
    public GameObject DescObj;

    /// <summary>
    /// Only checked for null after a successful purchase, to decide whether the welfare red-dot
    /// check runs.
    /// </summary>
    public PackStruc 当前购买卡包;
    public GameObject Getcard;

    /// <summary>
    /// Public flag that nothing in this class reads or writes.
    /// </summary>
    public bool isOpenPack = false;

    public RectTransform BgRect;

    CardPackAni m_cardPackAni;

    public List<PayItem> payItemList = new List<PayItem>();
    Vector2 beginPos = new Vector2();

    DateTime localTime;
    /// <summary>
    /// Localisation keys for the tab titles, indexed by the same tab index as ButtonDown and
    /// AreaLength.
    /// </summary>
    string[] ShopTitle=new string[]{"卡牌商店","祝福神殿","粉尘商店","专家商店"};
    #region 计时器

    /// <summary>
    /// Whole seconds left until the next automatic shop refresh, recomputed every frame in Update.
    /// </summary>
    int _nTime = 0;
    public static string RefreshInfo;


    #endregion

    #endregion  
    void Start()
    {
        // Scales the background at 100 times a 16:9 reference. When the screen ratio is at or
        // below 16:9, the width stays at the reference and the height grows by
        // num / num2. Otherwise the width grows by num2 / num and the height stays at 1.
        if(this.cardBg != null)
        {
            float num = 1.7777778f;
            float num2 = (float)Screen.currentResolution.width / Screen.currentResolution.height;
            this.cardBg.transform.localScale = ((float)num2 <= num) ? (100f * new Vector3(num, num / (float)num2, 1f)) : (100f * new Vector3((float)num2 / num, 1f, 1f));
        }
        // Stores the pay panel's starting position from the scene layout.
        beginPos = PayRectTrans.anchoredPosition;
        // Selects tab 0 before hiding the canvas, so the shop always reopens on the card-pack tab.
        区域显示(0);
        ShopCanvas.gameObject.SetActive(false);       

        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UICurrency_Refresh, 刷新金币);
        Singleton<EventManager>.Instance.RegisterEventHandle<ResBuyCardPackageMessage>(UIEventDefine.UICardPackage_Buy, this.BuyPackCallback);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UICardUnlokShow, OnShowCardLock);
    }

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UICurrency_Refresh, 刷新金币);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<ResBuyCardPackageMessage>(UIEventDefine.UICardPackage_Buy, this.BuyPackCallback);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UICardUnlokShow, OnShowCardLock);
    }

    #region Button事件

    //主页
    public void Show()
    {
        // Routes the platform back action to this shop while it is open; BackOnClick hands it back
        // to the map or clears it.
        Launcher.SetBackAction(BackOnClick);
        Singleton<EventManager>.Instance.UnRegisterType(UIEventDefine.CloseCurrentForm);
        刷新金币();
        ShopCanvas.gameObject.SetActive(true);


        区域显示(0);
        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击商店, 0);
        }
    }

    /// <summary>
    /// Copies the three balances from Player.PlayerData into the header texts; it runs on every
    /// UICurrency_Refresh broadcast and each time the shop opens.
    /// </summary>
    public void 刷新金币()
    {
        金币Text.text = Player.PlayerData.Gold.ToString();
        粉尘Text.text = Player.PlayerData.Dust.ToString();
        钻石Text.text = Player.PlayerData.Diamonds.ToString();
        
    }

    public void BackOnClick()
    {
        GameMain.Instance.检测福利红点();
        // Returning while the war map is active makes the next back press go home through
        // ScenePVE; otherwise the back action is cleared.
        if (WarMap.Instance != null && WarMap.Instance.gameObject.activeInHierarchy)
            Launcher.SetBackAction(ScenePVE.Instance.BackHome);
        else
            Launcher.SetBackAction(null);
        ShopCanvas.gameObject.SetActive(false);
        GameMain.Instance.m_worldMap.Refresh();//刷新首页的“商店”的物品数量
        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击商店返回, 0);
        }
    }

    #endregion


    #region 切换

    /// <summary>
    /// Tab 3 is gated by unlock condition 2. While it is locked, the player sees a message and the
    /// selected tab does not change. For a function of type 1, the message shows how many packs are
    /// still needed: for example Value 10 with 7 packs owned shows 3. Other types show 0.
    /// </summary>
    public void 区域显示(int index)
    {
        if (index == 3)
        {
            bool isUnlock = Player.判断是否满足解锁条件(2);
            if (!isUnlock)
            {
                T_functionBean tb = SrcFactory.t_functionContainer.GetBean((int)CardsOtherShop.Instance.function);
                int count = 0;
                //解锁条件未达到的话就显示描述
                if(tb.Type==1)
                {
                    count = tb.Value - GameCenter.cardPackageSystem.PackNum();
                }
                string str = LanguageTool.GetTextByKey("神秘商店解锁条件", count);
                MessageBox.ShowMessage("解锁条件", str, MessageBoxButtonChoice.Ok);
                return;
            }
        }
        textShopName.text = LanguageTool.GetTextByKey(ShopTitle[index]);
        // Assumes ButtonDown and AreaLength have the same length. Only the chosen index is
        // highlighted and shown, and all other tabs are hidden.
        for (int i = 0; i < ButtonDown.Length; i++)
        {
            if (index == i)
            {
                ButtonDown[i].enabled = true;
                AreaLength[i].SetActive(true);
                // Entering the card-pack tab rebuilds its items and asks the server for purchase
                // counts. The server's reply (ResCardPackageInfo) refreshes the pack grid.
                if (index == 0 && PackShop.Instance != null)
                {
                    PackShop.Instance.InitShopItem();
                    ReqCardPackageTimesMessage msg = new ReqCardPackageTimesMessage();
                    Networker.Instance.SendMessage(msg, msg.GetId());
                }
               
            }
            else
            {
                ButtonDown[i].enabled = false;
                AreaLength[i].SetActive(false);
            }
        }
    }
    #endregion

    #region 请求&回调


    /// <summary>
    /// 卡包刷新
    /// </summary>
    public void RefreshCardPackage(int index)
    {
        // Only tab 0 has refreshable packs; other indices do nothing.
        if (index == 0)
        {
            PackShop _ps = PackShop.Instance;
            if (_ps != null)
            {
                _ps.RefreshCardPackage();
            }
        }
    }

    /// <summary>
    /// Undoes the canvas switch made by ShowCardPackAni, then checks whether the function that
    /// unlocks tab 3 has just been met. A type 1 function unlocks only when the pack count equals
    /// Value exactly, so the prompt appears once, at that purchase. A type 5 function unlocks
    /// whenever the player level is at least Value.
    /// </summary>
    public void FinishOpenPack()
    {
        GameMain.Instance.GameMainCanvasObj.SetActive(true);
        ShopCanvas.gameObject.SetActive(true);
        CameraObj.SetActive(false);
        OpenPackCanvasObj.SetActive(false);
        bool isUnlock = false;
        T_functionBean tb = SrcFactory.t_functionContainer.GetBean((int)CardsOtherShop.Instance.function);
        if (tb != null)
        {
            if (tb.Type == 1)
            {
                if (GameCenter.cardPackageSystem.PackNum() == tb.Value)
                {
                    isUnlock = true;
                }
            }
            else if (tb.Type == 5)
            {
                if (Player.玩家数据.等级 >= tb.Value)
                {
                    isUnlock = true;
                }
            }

        }
        if (isUnlock)
        {
            mPackShow.ClosePack();
            if (CardsOtherShop.Instance.tween != null)
                CardsOtherShop.Instance.tween.enabled = true;
            MessageBox.ShowMessage("提示", "开启神秘黑市", MessageBoxButtonChoice.OkAndCancel, () =>
            {
                区域显示(3);
                CardsOtherShop.Instance.Show();
            }, null, "前往");

        }

        // isInPve was set by ShowCardPackAni when the PVE canvas had to be hidden for the
        // animation; here that canvas is shown again.
        if (isInPve)
        {
            ScenePVE.Instance.CanvasPVE.gameObject.SetActive(true);
            isInPve = false;
        }
        // During guide step 35 the shop closes entirely after the pack, so the guide can continue
        // from the return-from-shop step.
        if (UIGuideManagerForm.Instance != null && Player.PlayerData.GuideId == 35)
        {
             mPackShow.ClosePack();
            ShopCanvas.gameObject.SetActive(false);
            if (UIGuideManagerForm.Instance != null)
            {
                UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击商店返回, 0);
            }
        }
        
    }

    #region 网络

    void NetworkInit()
    {
        Network.注册消息(RalsaRa.MsgType.S2C_商店按时自动刷新, RefreshShopTime);
        Network.注册消息(RalsaRa.MsgType.S2C_刷新卡包次数, RefreshShopCallback);
    }

    public void RefreshShopCallback(MemoryStream ms)
    {
        RefreshCardPackage(0);
    }

    IEnumerator RefreshPackRect()
    {
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// Every reply ends the loading indicator, re-enables the buy button and clears
    /// CardPack.isOpening before the result is read. Result 0 is success. Codes 1 to 4 and 6 show a
    /// message and call FinishOpenPack to restore the shop. Any other code only does the resets
    /// above.
    /// </summary>
    public void BuyPackCallback(ResBuyCardPackageMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        mPackShow.PackBuyBtnEnable(true);
        CardPack.isOpening = false;

        switch (msg.Result)
        {
            case 0:
                #region 开启卡包

                switch (msg.PackageId)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;

                    default:
                        break;
                }
                //整理数据
                dCard[] 获得卡牌_稀有放后 = new dCard[5];
                int[] 增加兵力 = new int[5];
                dCard[] 完整卡牌数据 = new dCard[5];
                List<int> 获得卡牌id_稀有放后=new List<int>();
                for (int i = 0; i < msg.Cards.Count; i++)
                {
                    完整卡牌数据[i] = DBtools.GetCardMod(msg.Cards[i].RewardId);
                    获得卡牌id_稀有放后.Add(msg.Cards[i].RewardId);
                    增加兵力[i] = msg.Cards[i].ChangeNumber;
                    if (msg.Cards[i].ChangeNumber > 0)
                    {
                        获得卡牌_稀有放后[i] = DBtools.GetCardMod(msg.Cards[i].RewardId);
                    }

                }
                if (当前购买卡包 != null)
                {
                    GameMain.Instance.检测福利红点();
                    //扣除开包花费(前Free次免费)
                    int 钻石价格, 金币价格, 已开次数;
                    CurrencyUtil.GetCardCurrencyOrPrice(当前购买卡包.cardBean.Id, 当前购买卡包.extractNum, out 钻石价格, out 金币价格);
                    GameCenter.cardPackageSystem.PackTimes.TryGetValue(msg.PackageId, out 已开次数);
                    if (已开次数 > 当前购买卡包.cardBean.Free)
                    {
                        CurrencyUtil.UsePlayerCurrent(mPackShopConsumeType == 13 ? (int)奖励类型.钻石 : (int)奖励类型.金币, mPackShopConsumeType == 13 ? 钻石价格 : 金币价格);
                    }
                }
                Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UICardUnlockHint);//兵力
                //商店卡包刷新
                RefreshCardPackage(0);
                //开卡包效果                
                ShowCardPackAni(完整卡牌数据, 计算是否为新卡(获得卡牌id_稀有放后), 计算转换粉尘(获得卡牌_稀有放后),增加兵力);
                break;
            case 3://金币不足
                MessageBox.ShowMessage("提示", "抱歉，您的金币不足", MessageBoxButtonChoice.Ok);
                FinishOpenPack();
                break;
            case 6://钻石不足
                MessageBox.ShowMessage("提示", "抱歉，您的钻石不足", MessageBoxButtonChoice.Ok);
                FinishOpenPack();
                break;
            case 1://购买达到上限
                MessageBox.ShowMessage("提示", "抱歉，该卡包已售完", MessageBoxButtonChoice.Ok);
                FinishOpenPack();
                break;
            case 2://解锁等级未達到
                MessageBox.ShowMessage("提示", "抱歉，该卡包未解锁", MessageBoxButtonChoice.Ok);
                FinishOpenPack();
                break;
            case 4://数据错误
                MessageBox.ShowMessage("提示", "抱歉，数据错误，请重启游戏", MessageBoxButtonChoice.Ok);
                FinishOpenPack();
                break;
            default:
                break;
                #endregion
        }
    }

    /// <summary>
    /// Instantiates the pack-opening model once, parents it to the open-pack canvas at scale 70 and
    /// attaches CardPackAni to drive it.
    /// </summary>
    void loadCardPackAni()
    {
        GameObject prefab = CustomResources.GetPrefabByName("Model/UI/cardain_all_2");
        GameObject go = GameObject.Instantiate(prefab);
        m_cardPackAni = go.AddComponent<CardPackAni>();
        go.transform.SetParent(this.OpenPackCanvasObj.transform);
        go.transform.localScale = new Vector3(70, 70, 70);
        go.transform.localPosition = Vector3.zero;

    }

    /// <summary>
    /// Loads the animation on first use. It then hides the shop and main canvases and switches to
    /// the pack camera. If the PVE canvas is visible, it is hidden and remembered in isInPve so
    /// FinishOpenPack can bring it back.
    /// </summary>
    private void ShowCardPackAni(dCard[] 获得卡牌_稀有放后, bool[] 为全新卡牌, int[] 转换粉尘,int[] Num)
    {
        if (m_cardPackAni == null)
        {
            loadCardPackAni();
        }
        GameMain.Instance.GameMainCanvasObj.SetActive(false);
        ShopCanvas.gameObject.SetActive(false);
        CameraObj.SetActive(true);
        if(ScenePVE.Instance && ScenePVE.Instance.CanvasPVE.gameObject.activeInHierarchy)
        {
            ScenePVE.Instance.CanvasPVE.gameObject.SetActive(false);
            isInPve = true;
        }
        OpenPackCanvasObj.SetActive(true);
        m_cardPackAni.OpenPack(获得卡牌_稀有放后, 为全新卡牌, 转换粉尘, Num);
    }

    /// <summary>
    /// 计算是否为新卡
    /// </summary>
    /// <param name="CardList"></param>
    /// <returns></returns>
    private bool[] 计算是否为新卡(List<int> CardList)
    {
        // Marks slot i as new when the card id at position i is in NewCardListFive. A null list
        // yields five false values.
        bool[] 为全新卡牌 = new bool[5];
        if (CardList == null)
        {
            return 为全新卡牌;
        }
        for (int i = 0; i < CardList.Count; i++)
        {
            if (GameCenter.cardSystem.NewCardListFive.Contains(CardList[i]))
            {
                为全新卡牌[i] = true;
            }
        }
        return 为全新卡牌;
    }

    private int[] 计算转换粉尘(dCard[] Cards)
    {
        // Each non-null slot gets the dust price looked up by its card's rarity; empty slots stay
        // 0.
        int[] 转换粉尘 = new int[5];
        for (int i = 0; i < Cards.Length; i++)
        {
            if (Cards[i] != null)
                转换粉尘[i] = GameDatas.clientGameData.粉尘转换价格.Get((int)Cards[i].稀有度);
        }
        return 转换粉尘;
    }
    #endregion
    #endregion
    /// <summary>
    /// Without a sprite, the background image is disabled rather than left showing a previous
    /// sprite; with one, the image is resized to the sprite's native size.
    /// </summary>
    public void ShowDesc(string titleName, string info, Sprite sprite = null)
    {
        TitleText.text = titleName;
        InfoText.text = UITool.添加换行符(info);
        if (sprite != null)
        {
            BgImage.sprite = sprite;
            BgImage.SetNativeSize();
            BgImage.enabled = true;
        }
        else
        {
            BgImage.enabled = false;
        }
        DescObj.SetActive(true);
    }

    public void CloseDesc()
    {
        if (DescObj.activeSelf)
            DescObj.SetActive(false);
    }

    #region 冲刷控制
    public GameObject RefreshBoxObj;
    public Text RefreshBoxText;
    public Toggle RefreshToggle;
    public Button RefreshConfirmBtn;


    /// <summary>
    /// Old listeners are removed before new ones are added, so opening the box again never stacks
    /// confirm or toggle handlers from earlier calls.
    /// </summary>
    public void ShowRefreshBox(string text, UnityAction OkEvent, UnityAction<bool> boolAction)
    {
        RefreshBoxText.text = text;
        RefreshBoxObj.SetActive(true);
        RefreshConfirmBtn.onClick.RemoveAllListeners();
        RefreshConfirmBtn.onClick.AddListener(OkEvent);
        RefreshToggle.onValueChanged.RemoveAllListeners();
        RefreshToggle.onValueChanged.AddListener(boolAction);
    }
    public bool IsAutoRefresh = false;
    public PackDetailShow mPackShow;
    public int mPackShopConsumeType = 0;
    /// <summary>
    /// Queue of card-shop ids that OnShowCardLock drains, one message at a time.
    /// </summary>
    Queue<int> _IDs = new Queue<int>();
    public Queue<int> cardShopIDs = new Queue<int>();
    /// <summary>
    /// 打开碎片选择界面
    /// </summary>
    /// <param name="rewardList"></param>
    public void ShowGetFragmentUI(List<领取结果> rewardList)
    {
        // The fragment form is created once under the open-pack canvas and reused; each call
        // switches to the same camera and canvas setup the pack animation uses.
        if (this.m_UIGetFragmentForm == null)
        {
            GameObject prefab = CustomResources.GetPrefabByName("UI/UIGetFragmentForm");
            this.m_UIGetFragmentForm = GameObject.Instantiate(prefab);
            this.m_UIGetFragmentForm.transform.parent = OpenPackCanvasObj.transform;
            this.m_UIGetFragmentForm.transform.localPosition = Vector3.zero;
            this.m_UIGetFragmentForm.transform.localScale = Vector3.one;
        }     
        CameraObj.SetActive(true);
        OpenPackCanvasObj.SetActive(true);
        GameMain.Instance.GameMainCanvasObj.SetActive(false);
        ShopCanvas.gameObject.SetActive(false);
        this.m_UIGetFragmentForm.SetActive(true);
        this.m_UIGetFragmentForm.GetComponent<UIGetFragmentForm>().Show(rewardList);
    }
    #endregion


    public void RefreshShopTime(MemoryStream ms)
    {
        // The server sends the next refresh moment as a protobuf DateTime; it is converted to
        // local time so Update can subtract DateTime.Now.
        localTime = Serializer.Deserialize<DateTime>(ms).ToLocalTime();
    }

    void Update()
    {
        _nTime =(int)(localTime-DateTime.Now).TotalSeconds;
        // RefreshInfo is only rewritten while the refresh moment is still ahead, so after it
        // passes the text keeps its last value.
        if (_nTime > 0)
        {
            RefreshInfo = UITool.dateTime(_nTime);
        }
      
    }

    /// <summary>
    /// Shows one unlock notice per queued id. Pressing OK calls this method again, so the notices
    /// appear one after another until the queue is empty.
    /// </summary>
    void OnShowCardLock()
    {
        if(cardShopIDs.Count>0)
        {
            int id = cardShopIDs.Dequeue();
            T_cardshopBean tb = SrcFactory.t_cardshopContainer.GetBean(id);
            MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("种族包解锁提示{0}"), LanguageTool.GetTextByKey(tb.Name)),MessageBoxButtonChoice.Ok,
                () => { OnShowCardLock(); },null);
        }
       
    }
}
