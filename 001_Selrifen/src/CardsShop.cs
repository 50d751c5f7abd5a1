/*
 * Runs the general shop panel (shop type 1) with the same flow as the secret shop, without the
 * lock state or discounts. Start creates seven card slots, loads the Type 1 refresh rows and draws
 * from cached shop data. Both shop events then redraw through 商品刷新, which also works out the free
 * or paid refresh label. RefreshCardsShop picks a free send, a confirm prompt or a local currency
 * check before SendRefreshCardsShop sends the request. Update writes the restock countdown.
 */
using Selrifen.NetWorker;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardsShop : MonoBehaviour
{
    [HideInInspector]
    public CardInShop[] CardsInShop;
    public Transform Layout;
    public GameObject PrefabCardInShop;

    public Text RefreshCount;
    public Text RefreshTime;
    public Text RefresMoneyText;
    public Image RefreshIcon;

    /// <summary>
    /// Refreshes already used, taken from the shop map.
    /// </summary>
    private int _RefreshCount;
    /// <summary>
    /// Next refresh-table row, or null once the refreshes are used up.
    /// </summary>
    private T_refreshBean _RefreshInfoCache;
    private List<T_refreshBean> _RefreshBeanList;
    /// <summary>
    /// Count of zero-cost Type 1 rows, compared against used refreshes to decide whether a refresh
    /// is free.
    /// </summary>
    private int _FreeCount;

    static CardsShop _instance;
    public static CardsShop Instance
    {
        get
        {
            return _instance ?? (_instance = new CardsShop());
        }
    }
    //两天的时间戳
    DateTime localTime;
    int _nTime;
    

    //刷新的时候显示的文字
    public string RefreshInfo;

    /// <summary>
    /// Turned off through CloseBox, which makes paid refreshes skip the confirm prompt.
    /// </summary>
    private bool isShowRefreshBox = true;

    public void Awake()
    {
        _instance = this;
        Singleton<EventManager>.Instance.RegisterEventHandle((Enum)UIEventDefine.UIShop_Refresh, new Callback<int>(商品刷新));
        Singleton<EventManager>.Instance.RegisterEventHandle((Enum)UIEventDefine.UIShop_Refresh_Goods, new Callback<int>(商品刷新));
    }

    void Start()
    {
        CardsInShop = new CardInShop[7];
        // Slot i later shows goods entry i, so the goods list must not hold more than seven
        // entries.
        for (int i = 0; i < 7; i++)
        {
            GameObject go = Instantiate(PrefabCardInShop);
            CardsInShop[i] = go.GetComponent<CardInShop>();
            CardsInShop[i].位置 = 购买位置.粉尘商铺;
            go.transform.SetParent(Layout);
            go.transform.localScale = Vector2.one;
        }


        InitRefreshUSD();
        // Draws once from the cached shop data.
        商品刷新(1);
    }

    public void Show()
    {
        //刷新类型	  1-粉尘商铺万象 2-粉尘秘店 3-精英赛商店
        ReqShopRefreshTimesMessage msg = new ReqShopRefreshTimesMessage();
        msg.ShopType = 1;//功能商店
        // Only requests fresh counts; the screen updates when the reply event calls 商品刷新.
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    public void 商品刷新(int type)
    {
        // Goods whose id has no library row are skipped silently, leaving that slot unchanged.
        for (int i = 0; i < GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].Goods.Count; i++)
        {
            var info = SrcFactory.t_libraryContainer.GetBean(GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].Goods[i].GoodsId);
            if (info == null)
                continue;

            // Always passes 0 as the discount for this shop.
            CardsInShop[i].RefreshInfo(info, i, 1, 0);
        }

        _RefreshCount = GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].RefreshTimes;
        // Looks up the row for refresh number used+1. Example: with 3 free rows and 3 used, the
        // Time 4 row supplies the price; if no Time 4 row exists, the limit text shows instead.
        _RefreshInfoCache = _RefreshBeanList.Find(s => s.Time == _RefreshCount + 1);
        if (_RefreshInfoCache != null) // 这种第二层表也必须有 ,最后呢还必须处理越界问题
        {
            if (_FreeCount - _RefreshCount > 0)
            {
                // In the free state this panel keeps the icon object active rather than hiding it.
                if (!RefreshIcon.gameObject.activeInHierarchy)
                {
                    RefreshIcon.gameObject.SetActive(true);
                }
                RefresMoneyText.enabled = false;
                RefreshIcon.enabled = true;
                RefreshCount.text = LanguageTool.GetTextByKey("今日免费刷新次数", _FreeCount - _RefreshCount);
            }
            else
            {
                //显示出来RefreshIcon
                RefreshIcon.gameObject.SetActive(true);
                RefreshIcon.sprite = UITool.获得小奖励图标((奖励类型)_RefreshInfoCache.Currency);
                RefreshIcon.SetNativeSize();
                var tempRequireWare = _RefreshInfoCache.Number;
                // A zero price hides the amount text and the icon image.
                RefresMoneyText.enabled = tempRequireWare > 0;
                RefresMoneyText.text = tempRequireWare.ToString();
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
        // Reads NextRefreshTime as a binary DateTime value and converts it to local time.
        localTime = DateTime.FromBinary(GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].NextRefreshTime).ToLocalTime();
    }

    public void InitRefreshUSD()
    {

        if (GameCenter.shopSystem.ShopMap.ContainsKey(购买位置.粉尘商铺))
        {
            _RefreshCount = GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].RefreshTimes;
        }
        else
        {
            _RefreshCount = 0; //0是 点开还没刷新
            GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].RefreshTimes = 0;
        }
        // Only Type 1 rows belong to this shop.
        _RefreshBeanList = SrcFactory.t_refreshContainer.GetList.FindAll(s => s.Type == 1);

        _FreeCount = _RefreshBeanList.FindAll(s => s.Number == 0).Count;



    }

    public void RefreshCardsShop()
    {
        if (_RefreshInfoCache == null)
        {
            MessageBox.ShowMessage("提示", "您今日的刷新次数已达上限", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            return;
        }
        // Free refreshes are sent at once with no prompt.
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

                // Once the prompt is turned off, the price is checked against the player's
                // currency before the request is sent.
                if (_RefreshInfoCache.Number <= CurrencyUtil.GetPlayerCurrency(_RefreshInfoCache.Currency))
                {
                    SendRefreshCardsShop();
                }
                else
                {
                    MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("您的{0}不足"), (LanguageTool.GetTextByKey(((奖励类型)_RefreshInfoCache.Currency).ToString()))), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                }
            }
        }
    }

    public void SendRefreshCardsShop()
    {
        ReqShopRefreshMessage msg = new ReqShopRefreshMessage();
        msg.ShopType = 1;
        // Sends the used count as it stands before this refresh.
        msg.RefreshTimes = _RefreshCount;
        CardDetailShow.Instance.RefreshPrice(_RefreshInfoCache.Currency, _RefreshInfoCache.Number);
        Networker.Instance.SendMessage(msg, msg.GetId());
        // Marks the refresh as pending on the shared ShopControl and records which currency pays
        // for it.
        ShopControl.Instance.IsAutoRefresh = true;
        GameCenter.shopSystem.Currency = _RefreshInfoCache.Currency;
    }

    public void CloseBox(bool b)
    {
        // A true toggle value turns off the confirm prompt for later paid refreshes.
        isShowRefreshBox = !b;
    }

    void Update()
    {


        // Indexes the map without a key check, so the general shop's entry must already exist; the
        // countdown stops updating once the time has passed.
        if (GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].NextRefreshTime > GameCenter.heartSystem.ServerTime)
        {
            RefreshTime.text = LanguageTool.GetTextByKey("商店自动刷新倒计时", TimeUtils.SplitTimeHour(GameCenter.shopSystem.ShopMap[购买位置.粉尘商铺].NextRefreshTime));

        }


    }




}
