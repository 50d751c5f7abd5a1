/*
 * Runs the seven-card secret shop panel (shop type 2) on top of the shared shop state in
 * GameCenter.shopSystem.ShopMap. Start builds the card slots and loads this shop's rows from the
 * refresh table, then draws once. After that, 刷新黑市 redraws the goods and the refresh label
 * whenever the shop events fire. RefreshCardsShop chooses between a free refresh, a confirm prompt
 * or a local currency check, and SendRefreshCardsShop sends the request. Update keeps the
 * countdown text current.
 */
using Selrifen.NetWorker;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class CardsOtherShop : MonoBehaviour
{
    public GameObject PrefabCardInShop;
    [HideInInspector]
    public CardInShop[] CardsInShop;
    public Transform Layout;
    public Image cardIcon; //头像图片
    public Image cardIconBg; //头像背景 
    public Text LockText;
    public Image Icon;
    static CardsOtherShop _Instance;
    /// <summary>
    /// Returns whatever Awake last stored, so other scripts reach the scene's panel through this
    /// property.
    /// </summary>
    public static CardsOtherShop Instance
    {
        get
        {
            return _Instance ?? (_Instance = new CardsOtherShop());
        }
    }
    public Text RefreshTimeText;
    public Text RefreshMoneyText;
    public Text RefreshCount;
    public Image RefreshIcon;
    public TweenScale tween;
    public 功能枚举 function = 功能枚举.粉尘黑市;
    /// <summary>
    /// Refreshes already used, copied from the shop map's RefreshTimes.
    /// </summary>
    private int _RefreshCount;
    /// <summary>
    /// Refresh-table row for the next refresh; null means no refresh is left.
    /// </summary>
    private T_refreshBean _RefreshInfoCache;
    private List<T_refreshBean> _RefreshBeanList;
    /// <summary>
    /// Number of zero-cost rows for this shop type; the first _FreeCount refreshes are treated as
    /// free.
    /// </summary>
    private int _FreeCount;
    /// <summary>
    /// Cleared by CloseBox when it receives true; after that, paid refreshes skip the prompt.
    /// </summary>
    private bool isShowRefreshBox = true;
    //两天的时间戳
    DateTime localTime;
    int _nTime;
    public string mRefreshInfo;
    private void Awake()
    {
        _Instance = this;
        // Both the refresh-times reply and goods updates redraw the panel through the same
        // handler.
        Singleton<EventManager>.Instance.RegisterEventHandle((Enum)UIEventDefine.UIShop_Refresh, new Callback<int>(刷新黑市));
        Singleton<EventManager>.Instance.RegisterEventHandle((Enum)UIEventDefine.UIShop_Refresh_Goods, new Callback<int>(刷新黑市));
    }
    void Start()
    {
        // The slot count is fixed at seven, so the shop's goods list must not hold more entries
        // than this.
        CardsInShop = new CardInShop[7];
        for (int i = 0; i < CardsInShop.Length; i++)
        {
            GameObject go = GameObject.Instantiate(PrefabCardInShop);
            CardsInShop[i] = go.GetComponent<CardInShop>();
            CardsInShop[i].位置 = 购买位置.粉尘秘店;
            go.transform.SetParent(Layout);
            go.transform.localScale = Vector2.one;
        }

        var funcItemInfo = SrcFactory.t_functionContainer.GetBean((int)function);
        // Fills the unlock hint by formatting the text for the function row's Type with its Value.
        LockText.text = string.Format(Singleton<CurrencyUtil>.Instance.GetUnlockDocs((解锁类型)funcItemInfo.Type), funcItemInfo.Value);

        _FreeCount = SrcFactory.t_refreshContainer.GetList.FindAll(s => s.Type == 2 && s.Number == 0).Count;
        InitRefreshUSD();
        // Draws from whatever goods are already cached, before any server reply arrives.
        刷新黑市(2);
        Singleton<EventManager>.Instance.RegisterEventHandle((Enum)UIEventDefine.UIShop_Refresh_Goods, new Callback<int>(刷新黑市)); //黑市是共享的
    }

    public void OnEnable()
    {
        // A true result keeps the normal material; otherwise the icons are drawn with the grey
        // DisColor material.
        bool locked = Player.判断是否满足解锁条件((int)function);
        Icon.material = locked ? null : UITool.DisColor;
        cardIcon.material = locked ? null : UITool.DisColor;
        cardIconBg.material = locked ? null : UITool.DisColor;
    }

    public void Show()
    {
        if (null != tween)
        {
            tween.gameObject.SetActive(false);
        }
        //刷新类型	  1-粉尘商铺万象 2-粉尘秘店 3-精英赛商店
        ReqShopRefreshTimesMessage msg = new ReqShopRefreshTimesMessage();
        msg.ShopType = 2;//黑市
        Networker.Instance.SendMessage(msg, msg.GetId());
        // Redraws from cached data right away; the reply to the request above redraws again
        // through the event.
        刷新黑市(2);
    }

    //防止一进来就请求,页有可能是商店没刷新走过来的
    public void 刷新黑市(int type)
    {
        // Slot i shows goods entry i. An entry whose GoodsId has no library row is logged and
        // skipped, so its slot keeps its previous card.
        for (int i = 0; i < GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].Goods.Count; i++)
        {
            var info = SrcFactory.t_libraryContainer.GetBean(GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].Goods[i].GoodsId);
            if (info == null)
            {
                Debug.LogError(" GoodsId   " + GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].Goods[i].GoodsId);
                continue;
            }

            // Passes shop type 2 and the entry's discount along with the library row.
            CardsInShop[i].RefreshInfo(info, i, 2, GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].Goods[i].Discount);
        }
        RefreshInfo();
    }

    public void InitRefreshUSD()
    {

        if (GameCenter.shopSystem.ShopMap.ContainsKey(购买位置.粉尘秘店))
        {
            _RefreshCount = GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].RefreshTimes;
        }
        else
        {
            _RefreshCount = 0; //0是 点开还没刷新
            GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].RefreshTimes = 0;
        }

        // Keeps only this shop's rows (Type 2); RefreshInfo looks up the next row in this list.
        _RefreshBeanList = SrcFactory.t_refreshContainer.GetList.FindAll(s => s.Type == 2);

        _FreeCount = _RefreshBeanList.FindAll(s => s.Number == 0).Count;

    }

    public void RefreshCardsShop()
    {
        if (_RefreshInfoCache == null)
        {
            MessageBox.ShowMessage("提示", "您今日的刷新次数已达上限", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }
        // While used refreshes are below the free count, no confirmation or currency check is
        // made.
        if (_FreeCount > _RefreshCount)
        {
            SendRefreshCardsShop();
        }
        else
        {
            if (isShowRefreshBox)
            {
                ShopControl.Instance.RefreshToggle.isOn = !isShowRefreshBox;
                ShopControl.Instance.ShowRefreshBox(string.Format(LanguageTool.GetTextByKey("是否花费{0}x{1}进行刷新", LanguageTool.GetTextByKey(((奖励类型)_RefreshInfoCache.Currency).ToString()), _RefreshInfoCache.Number)),
                                      new UnityEngine.Events.UnityAction(SendRefreshCardsShop),
                                      new UnityEngine.Events.UnityAction<bool>(CloseBox));
            }
            else
            {

                // With the prompt turned off, the price is checked against the player's currency
                // on the client before sending.
                if (_RefreshInfoCache.Number <= CurrencyUtil.GetPlayerCurrency(_RefreshInfoCache.Currency))
                {
                    SendRefreshCardsShop();
                }
                else
                {
                    MessageBox.ShowMessage("提示", string.Format("抱歉,您的{0}不足", (奖励类型)_RefreshInfoCache.Currency), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                }
            }
        }
    }


    public void SendRefreshCardsShop()
    {
        ReqShopRefreshMessage msg = new ReqShopRefreshMessage();
        msg.ShopType = 2;
        // Sends the number of refreshes used so far, not the next refresh number.
        msg.RefreshTimes = _RefreshCount;
        CardDetailShow.Instance.RefreshPrice(_RefreshInfoCache.Currency, _RefreshInfoCache.Number);
        Networker.Instance.SendMessage(msg, msg.GetId());
        ShopControl.Instance.IsAutoRefresh = true;
        GameCenter.shopSystem.Currency = _RefreshInfoCache.Currency;
    }

    public void RefreshInfo()
    {
        _RefreshCount = GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].RefreshTimes;
        // Picks the row whose Time is one past the used count. Example: rows with Time 1–4 costing
        // 0, 0, 10, 20 give _FreeCount 2. With 1 used, the row is Time 2 and 1 free refresh
        // remains. With 2 used, the row is Time 3 and the price 10 is shown. With 4 used, there is
        // no Time 5 row, so the limit text is shown.
        _RefreshInfoCache = _RefreshBeanList.Find(s => s.Time == _RefreshCount + 1);
        if (_RefreshInfoCache != null) // 这种第二层表也必须有  
        {
            if (_FreeCount - _RefreshCount > 0)
            {
                //开启了自动刷新页面的RefreshIcon开着,但是商店本身是关着的.所以有时RefreshIcon取不到数据
                RefreshIcon.gameObject.SetActive(false);
                RefreshCount.text = LanguageTool.GetTextByKey("免费次数", _FreeCount - _RefreshCount);
            }
            else
            {
                //显示出来RefreshIcon
                RefreshIcon.gameObject.SetActive(true);
                RefreshIcon.sprite = UITool.获得小奖励图标((奖励类型)_RefreshInfoCache.Currency);
                RefreshIcon.SetNativeSize();
                var tempRequireWare = _RefreshInfoCache.Number;
                // A zero price hides both the amount and the currency icon.
                RefreshMoneyText.enabled = tempRequireWare > 0;
                RefreshMoneyText.text = tempRequireWare.ToString();
                RefreshIcon.enabled = tempRequireWare > 0;
                RefreshCount.text = string.Empty;
            }
        }
        else
        {
            RefreshIcon.gameObject.SetActive(false);
            RefreshCount.enabled = true;
            RefreshCount.text = LanguageTool.GetTextByKey("刷新已达上限");
        }
    }


    public void CloseBox(bool b)
    {
        // b is the toggle's value; true turns off later confirm prompts.
        isShowRefreshBox = !b;
    }   
    void Update()
    {
        // Writes the countdown only while the next restock is still ahead of server time;
        // otherwise the text keeps its last value.
        if (GameCenter.shopSystem.ShopMap.ContainsKey(购买位置.粉尘秘店) && GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].NextRefreshTime > GameCenter.heartSystem.ServerTime)
        {
            RefreshTimeText.text = LanguageTool.GetTextByKey("商店自动刷新倒计时", TimeUtils.SplitTimeHour(GameCenter.shopSystem.ShopMap[购买位置.粉尘秘店].NextRefreshTime));
        }
    }

}
