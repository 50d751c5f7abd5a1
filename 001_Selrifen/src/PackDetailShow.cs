/*
 * Drives a detail panel that shows either a card pack bought with in-game currency or a paid store
 * offer, switching between the two by toggling CardPackItem and PayPackItem. For packs, ShowPack
 * caches the PackStruc and looks up the gold and diamond prices and the purchases left.
 * RefreshPackBtn then greys out and disables any button the player cannot use. GoldBuy and
 * DiamondBuy send the purchase request and lock both buttons until a later refresh re-enables
 * them. For offers, ShowPayItem caches the store config, and RefreshPayItem re-applies the
 * one-time limit and the special case for Id 190013; both modes register ClosePack as the current
 * form's close handler.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrifen.NetWorker;
using DG.Tweening;
using System;

public class PackDetailShow : MonoBehaviour
{
    public Transform PackDetailTran;

    public Transform PackTran;

    public Button GoldBtn;
    public Image GoldIamge;
    public Text GoldNumText;

    public Button DiamondBtn;
    public Image DiamondIamge;
    public Text DiamondNumText;

    public Text TitleText;

    public Text PackDesc;
    public Material DiscolorMaterial;
    public Transform GridTran;
    public GameObject CardPackItem;
    public CardPack mCardPack;

    /// <summary>
    /// Pack currently on display; RefreshPack acts only when its Id matches this one, and both buy
    /// methods read the Id and extractNum sent to the server from it.
    /// </summary>
    private PackStruc _mPackCache;
    /// <summary>
    /// Prices for the displayed pack at its current extract count, filled by
    /// CurrencyUtil.GetCardCurrencyOrPrice; a price of 0 hides that currency's button in
    /// RefreshPackBtn.
    /// </summary>
    private int CurrentPackDiamond;
    private int CurrentPackCoin;
    /// <summary>
    /// Purchases left for this pack: cardBean.Num minus the times already counted, so Num 5 with 3
    /// recorded gives 2; when Num is -1, RefreshPackBtn treats the pack as unlimited and ignores
    /// this value.
    /// </summary>
    private int mPackNum;


    public GameObject PayPackItem;
    public PayItem mPayItem;
    /// <summary>
    /// Store config of the paid offer on display; PayItemClick and RefreshPayItem read it, so it
    /// only holds a value after ShowPayItem has run.
    /// </summary>
    private T_gemStoreBean _mGemStoreBeanConfig;
    [HideInInspector]
    public Selrifen.SelrifenSDK.ProductJsonObject _mProductCache;
    public Text payPrice;
    public GameObject payBtn;

    private void Awake()
    {


    }

    /// <summary>
    /// 打开卡包界面
    /// </summary>
    /// <param name="_packCache"></param>
    public void ShowPack(PackStruc _packCache)
    {

        // Registers ClosePack so the form's generic close handling hides this panel.
        UITool.RegisterCurrentForm(ClosePack);

        PackDetailTran.gameObject.SetActive(true);
        // Switches the shared panel to pack mode; ShowPayItem does the reverse.
        CardPackItem.SetActive(true);
        PayPackItem.SetActive(false);
        TitleText.text = LanguageTool.GetTextByKey(_packCache.cardBean.Name);
        _mPackCache = _packCache;
        T_functionBean mtfb = SrcFactory.t_functionContainer.GetBean(_packCache.cardBean.Unlock);
        // When the unlock id resolves to a function entry, the unlock requirement text is built
        // from its type and value and then inserted into the format placeholder of the pack
        // description.
        if (mtfb != null)
        {
            string str = string.Format(Singleton<CurrencyUtil>.Instance.GetUnlockDocs((解锁类型)(mtfb.Type)), mtfb.Value.ToString());
            str = string.Format(LanguageTool.GetTextByKey(_packCache.cardBean.CardDes), str);
            PackDesc.text = UITool.添加换行符(str);
        }
        else
        {
            PackDesc.text = UITool.添加换行符(LanguageTool.GetTextByKey(_packCache.cardBean.CardDes));
        }
        
        // Prices depend on extractNum, so they are read after the pack is cached and before the
        // price texts and button states are set.
        CurrencyUtil.GetCardCurrencyOrPrice(_packCache.cardBean.Id, _packCache.extractNum, out CurrentPackDiamond, out CurrentPackCoin);
        
        int openTimes = 0;
        // TryGetValue leaves openTimes at 0 for a pack never opened, so the full Num is available.
        GameCenter.cardPackageSystem.PackTimes.TryGetValue(_packCache.cardBean.Id, out openTimes);
        mPackNum = _packCache.cardBean.Num - openTimes;
        GoldNumText.text = CurrentPackCoin.ToString();
        DiamondNumText.text = CurrentPackDiamond.ToString();
        mCardPack.RefreshPack(_packCache);
        // Must run after the prices and mPackNum are set, because it decides colors and enabled
        // state from them.
        RefreshPackBtn();
        // During the guide, the gold button's screen position is passed to the guide manager as
        // the buy-button point before the guide step runs.
        if(UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            Debug.Log(GoldBtn.transform.position + "GoldBtn.transform.position");
            UIGuideManagerForm.Instance.AddPosPoint(PointType.BuyPackBtn, UITool.CalcPos(GoldBtn.transform.position));
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.打开卡包描述);
            Debug.Log(GoldBtn.transform.position + "金币按钮位置");
        }
    }

    /// <summary>
    /// 刷新卡包
    /// </summary>
    /// <param name="_packCache"></param>
    public void RefreshPack(PackStruc _packCache)
    {
        // Does nothing unless the panel is open and showing the same pack, so refreshes for other
        // packs do not overwrite what is displayed.
        if (PackDetailTran.gameObject.activeSelf && CardPackItem.activeSelf && _mPackCache.cardBean.Id.Equals(_packCache.cardBean.Id))
        {
            _mPackCache = _packCache;
            mCardPack.RefreshPack(_packCache);
            GameCenter.cardPackageSystem.PackPayTimes.TryGetValue(_packCache.cardBean.Id, out mPackNum);
            CurrencyUtil.GetCardCurrencyOrPrice(_packCache.cardBean.Id, _packCache.extractNum, out CurrentPackDiamond, out CurrentPackCoin);
            GoldNumText.text = CurrentPackCoin.ToString();
            DiamondNumText.text = CurrentPackDiamond.ToString();
            int curPayTime = 0;
            GameCenter.cardPackageSystem.PackTimes.TryGetValue(_packCache.cardBean.Id, out curPayTime);
            // The remaining count is recomputed from PackTimes, as in ShowPack, so Num 10 with 4
            // opens leaves 6.
            mPackNum = _packCache.cardBean.Num - curPayTime;

            RefreshPackBtn();
        }
    }

    /// <summary>
    /// 金币购买按钮
    /// </summary>
    public void GoldBuy()
    {
        Debug.Log(GoldBtn.transform.position);
        // Checks the cached price against the player's gold before anything is sent; on a
        // shortfall a message box is shown and no request goes out.
        if (Player.PlayerData.Gold < CurrentPackCoin)
        {
            MessageBox.ShowMessage("提示", "你的金币不足抽取失败");
            return;
        }

        MessageTipControl.Instance.BeginLoading();

        // Both buy buttons stay disabled until RefreshPackBtn runs again, so a second tap cannot
        // send another request meanwhile.
        PackBuyBtnEnable(false);
        // Stores the pack being bought on ShopControl and clears the new-card list before the
        // request is sent.
        ShopControl.Instance.当前购买卡包 = _mPackCache;
        GameCenter.cardSystem.ClearNewCardListFive();
        ReqBuyCardPackageMessage message = new ReqBuyCardPackageMessage();
        message.PackageId = _mPackCache.cardBean.Id;
        message.PayTimes = _mPackCache.extractNum;
        // The gold path sends Currency 0 and DiamondBuy sends 13; each records the same value in
        // mPackShopConsumeType after sending.
        message.Currency = 0;
        Networker.Instance.SendMessage(message, message.GetId());
        ShopControl.Instance.mPackShopConsumeType = 0;
    }

    /// <summary>
    /// 开包按钮是否能用
    /// </summary>
    /// <param name="flag"></param>
    public void PackBuyBtnEnable(bool flag)
    {
        // Only the Button components are toggled; the materials and texts set by RefreshPackBtn
        // stay as they were.
        GoldBtn.enabled = flag;
        DiamondBtn.enabled = flag;
    }

    /// <summary>
    /// 钻石购买按钮
    /// </summary>
    public void DiamondBuy()
    {
        if (Player.PlayerData.Diamonds < CurrentPackDiamond)
        {
            MessageBox.ShowMessage("提示", "你的钻石不足抽取失败");
            return;
        }

        MessageTipControl.Instance.BeginLoading();

        PackBuyBtnEnable(false);
        ShopControl.Instance.当前购买卡包 = _mPackCache;
        GameCenter.cardSystem.ClearNewCardListFive();
        ReqBuyCardPackageMessage message = new ReqBuyCardPackageMessage();
        message.PackageId = _mPackCache.cardBean.Id;
        message.PayTimes = _mPackCache.extractNum;
        message.Currency = 13;
        Networker.Instance.SendMessage(message, message.GetId());
        ShopControl.Instance.mPackShopConsumeType = 13;
    }

    /// <summary>
    /// 刷新卡包按钮
    /// </summary>
    private void RefreshPackBtn()
    {
        // Resets every visual to the usable state first, so the checks below only need to apply
        // the grey material where something is unavailable.
        GoldNumText.color = Color.white;
        DiamondNumText.color = Color.white;
        DiamondBtn.image.material = null;
        GoldBtn.image.material = null;
        GoldIamge.material = null;
        DiamondIamge.material = null;
        GoldBtn.enabled = true;
        DiamondBtn.enabled = true;
        // A pack with no price in a currency hides that button entirely instead of greying it.
        GoldBtn.gameObject.SetActive(CurrentPackCoin > 0);
        DiamondBtn.gameObject.SetActive(CurrentPackDiamond > 0);
        // True when purchases are unlimited (Num == -1) or some remain, so Num 3 with mPackNum 0
        // gives false and both buttons are greyed.
        bool isAllGet = _mPackCache.cardBean.Num == -1 || mPackNum > 0;
        if(isAllGet && (UITool.isUnlockPack || Player.判断是否满足解锁条件(_mPackCache.cardBean.Unlock)))
        {
            // The unaffordable price turns red and only its own button is disabled, so a player
            // short on gold can still pay with diamonds.
            if (Player.PlayerData.Gold < CurrentPackCoin)
            {
                GoldNumText.text = UITool.添加颜色("FF7A7AFF", CurrentPackCoin.ToString());
                GoldBtn.image.material = DiscolorMaterial;
                GoldIamge.material = DiscolorMaterial;
                GoldBtn.enabled = false;
            }

            if (Player.PlayerData.Diamonds < CurrentPackDiamond)
            {
                DiamondNumText.text = UITool.添加颜色("FF7A7AFF", CurrentPackDiamond.ToString());
                DiamondBtn.image.material = DiscolorMaterial;
                DiamondIamge.material = DiscolorMaterial;
                DiamondBtn.enabled = false;
            }
        }
        else
        {
            // Sold out or locked: both prices use the grey font and both buttons are disabled
            // whatever the player's funds.
            GoldNumText.color = UITool.灰白字体;
            DiamondNumText.color = UITool.灰白字体;
            DiamondBtn.image.material = DiscolorMaterial;
            GoldBtn.image.material = DiscolorMaterial;
            GoldIamge.material = DiscolorMaterial;
            DiamondIamge.material = DiscolorMaterial;
            GoldBtn.enabled = false;
            DiamondBtn.enabled = false;
        }
    }

    public void ClosePack()
    {
        PackDetailTran.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike ClosePack, this also tells the guide manager that the pack description was closed.
    /// </summary>
    public void ClosePackDetail()
    {
        PackDetailTran.gameObject.SetActive(false);

        //关闭卡包描述引导
        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.关闭卡包描述);
        }
    }


    public void PayItemClick()
    {
        // Limit 0 marks a one-time offer; if MapRecharge already holds its Id, the click stops
        // with a message.
        if(_mGemStoreBeanConfig.Limit == 0) {
            if (GameCenter.shopSystem.MapRecharge.ContainsKey(_mGemStoreBeanConfig.Id)) {
                MessageBox.ShowMessage("提示", "该类型商品限购1次");
                return;
            }
        }
        // Only records the selected item and sends a statistics event; any exception raised while
        // reading the config is logged and not rethrown.
        try
        {
            PayShop.Instance.当前购买商品 = mPayItem;
            Debug.Log("_mGemStoreBeanConfig " + _mGemStoreBeanConfig.Name);
            StatisticsSelriFen.PayOnClick(_mGemStoreBeanConfig.Price, "购买" + _mGemStoreBeanConfig.Name
                , _mGemStoreBeanConfig.Id + "", _mGemStoreBeanConfig.Name, 0);
        }
        catch(Exception e)
        {
            Debug.Log(e + "  购买商品信息有误 ");
        }
       
    }

    public void RefreshPayItem(T_gemStoreBean config)
    {
        // Same guard as RefreshPack: the panel must be open and showing this same offer.
        if (PackDetailTran.gameObject.activeSelf && PayPackItem.activeSelf && _mGemStoreBeanConfig.Id.Equals(config.Id))
        {
            SetBtnUnColor(true);
            // One-time offers already present in MapRecharge hide the pay button; all other offers
            // show it.
            if (config.Limit == 0)
            {
                if (GameCenter.shopSystem.MapRecharge.ContainsKey(config.Id))
                {
                    payBtn.gameObject.SetActive(false);
                }
                else
                    payBtn.gameObject.SetActive(true);
            }
            else
                payBtn.gameObject.SetActive(true);
            // 米拉财富专用显示
            if (config.Id.Equals("190013"))
            {
                Player.刷新米拉财富相关();
                // Shows how many more opened packs are needed for the next unlock: with 米拉财富解锁开包数
                // 10 and 米拉专用开包数 23, 10 - 23 % 10 = 7.
                PackDesc.text = LanguageTool.GetTextByKey(config.Des04, new string[] { Convert.ToString(GameDatas.clientGameData.米拉财富解锁开包数 - Player.米拉专用开包数 % GameDatas.clientGameData.米拉财富解锁开包数) });
                // Unlocks earned minus those already bought: 23 / 10 = 2 by integer division,
                // minus 已购米拉次数 1, leaves 1, so the button stays usable; 0 or less greys it.
                int gotTimes = Player.米拉专用开包数 / GameDatas.clientGameData.米拉财富解锁开包数 - Player.已购米拉次数;
                SetBtnUnColor(gotTimes > 0);
            }
            else
            {
                PackDesc.text = LanguageTool.GetTextByKey(config.Des04);
            }

            mPayItem.SetImageUnDisColor();
            mPayItem.RefreshInfo(config);
            mPayItem.刷新月卡计时();
            mPayItem.刷新米拉财富();
            // The item's own pay and confirm buttons are hidden, leaving this panel's payBtn as
            // the purchase control.
            mPayItem.payBtn.gameObject.SetActive(false);
            mPayItem.mConfirm.gameObject.SetActive(false);
        }
     
    }


    public void ShowPayItem(T_gemStoreBean config, Selrifen.SelrifenSDK.ProductJsonObject ProductCache)
    { 
        // Starts enabled so the greyed state from an earlier 190013 display does not carry over;
        // the special case below may disable it again.
        SetBtnUnColor(true);
        UITool.RegisterCurrentForm(ClosePack);
        _mGemStoreBeanConfig = config;
        _mProductCache = ProductCache;
        CardPackItem.SetActive(false);
        PayPackItem.SetActive(true);
        PackDetailTran.gameObject.SetActive(true);
        mPayItem.SetImageUnDisColor();
        mPayItem.RefreshInfo(config);
        PayShop.Instance.当前购买商品 = mPayItem;
        // The icon stops receiving raycasts, so taps on the displayed item are not handled by it.
        mPayItem.Icon.raycastTarget = false;
        payPrice.text = "￥" + config.Price;
        // 米拉财富专用显示
        if (config.Id.Equals("190013"))
        {
            Player.刷新米拉财富相关();
            PackDesc.text = LanguageTool.GetTextByKey(config.Des04, new string[] { Convert.ToString(GameDatas.clientGameData.米拉财富解锁开包数 - Player.米拉专用开包数 % GameDatas.clientGameData.米拉财富解锁开包数) });
            int gotTimes = Player.米拉专用开包数 / GameDatas.clientGameData.米拉财富解锁开包数 - Player.已购米拉次数;
            SetBtnUnColor(gotTimes > 0);
        }
        else
        {
            PackDesc.text = LanguageTool.GetTextByKey(config.Des04);
        }
        TitleText.text = LanguageTool.GetTextByKey(config.Name);
        if (config.Limit == 0)
        {
            if (GameCenter.shopSystem.MapRecharge.ContainsKey(config.Id))
            {
                payBtn.gameObject.SetActive(false);
            }
            else
                payBtn.gameObject.SetActive(true);
        }
        else
              payBtn.gameObject.SetActive(true);
        mPayItem.刷新月卡计时();
        mPayItem.刷新米拉财富();
        mPayItem.payBtn.gameObject.SetActive(false);
        mPayItem.mConfirm.gameObject.SetActive(false);
    }

    // 给购买按钮添加一个灰色及能否点击的设置
    public void SetBtnUnColor(bool flag)
    {
        // Reads the Image and Button from payBtn on every call; flag false applies the grey
        // material, grey price text and a disabled button, and flag true restores a null material
        // and white text.
        Image img = payBtn.GetComponent<Image>();
        Button btn = payBtn.GetComponent<Button>();
        if (!flag)
        {            
            img.material = DiscolorMaterial;
            payPrice.color = UITool.灰白字体;            
            btn.enabled = false;
        }            
        else
        {            
            img.material = null;
            payPrice.color = Color.white;            
            btn.enabled = true;
        }
    }
}
