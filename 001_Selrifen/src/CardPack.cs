/*
 * Drives one card-pack tile in the shop. RefreshPack caches the given PackStruc and works out the
 * diamond and gold price from the pack's draw count and free allowance. It then fills in the texts
 * and picture, and greys the tile out when the unlock check fails. RefeshIcon then colours the
 * prices against the player's balance and lays out the price button for one or two currencies.
 * BuyPack and OnCardPackClick both pass the cached pack to the shop's pack display. A handler for
 * the unlock-hint event queues the pack's ID into the shop's ID queue.
 */
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打包的界面显示
/// </summary>
public class CardPack : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every CardPack tile; while it is true, BuyPack ignores clicks,
    /// but OnCardPackClick does not check it.
    /// </summary>
    public static bool isOpening = false; //是否正在开包

    //卡包图片
    public Image PackImage;

    //卡包文字
    public Text PackText;

    //当前可抽取的次数
    public Text RemainCountText;

    public Image TextBg;

    //抽取卡牌按钮以及卡牌消耗
    public Button PackBtn;

    //当前卡包需要的金币
    public Text IntegralCountText;

    //是否通过许翻牌解锁
    [HideInInspector] public int 开包解锁;

    //当前卡包的金币花费
    public int CurrentPackCoin;

    //当前卡包的钻石花费
    public int CurrentPackDiamond;

    //消耗的货币类型
    [HideInInspector] public int PackCostType = -1;

    //点击事件判定   快速连续点击按钮的判定(在界面隐藏不掉的时候 )
    private float clickTime = -1;

    //直接购买
    public Button BuyPackBtn;

    //当前卡包当前购买卡包需要花费的金币
    public Text CurrentPackCoinText;

    //购买限制UI
    public Material DiscolorMaterial;

    //金币的小图标
    public Image CoinIcon;

    /// <summary>
    /// RefeshIcon moves and hides these two price groups to centre a single price or to place two
    /// prices side by side.
    /// </summary>
    public RectTransform GoldObj;
    public RectTransform DiamondObj;
    public GameObject FreeObj;

    //钻石的小图标
    public Image DiamondIcon;

    public Text DiamondText;

    public Image sprit;
    public Image btnBg;

    public Text freeAdmissionText;

    /// <summary>
    /// Set to true by SetPackEnable and to false by SetPackDisable, so it follows the tile's lock
    /// state after each RefreshPack.
    /// </summary>
    public bool isCanBuy;
    //卡包数据
    public PackStruc _packCache;
    //卡包类型
    public 抽取类型 _PackType;
    

    private void Awake()
    {
       
    }

    void Start()
    {
        BuyPackBtn.onClick.AddListener(BuyPack);
        // The handler is registered in Start and removed in OnDestroy, so the event manager keeps
        // no handler for a destroyed tile.
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UICardUnlockHint, OnCardUnlockHint);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UICardUnlockHint, OnCardUnlockHint);
    }

    //抽取的时候会显示一些确认界面  是否购买
    public void BuyPack()
    {
        if(isOpening) return;
        // Relies on RefreshPack having stored _packCache first.
        ShopControl.Instance.mPackShow.ShowPack(_packCache);
    }



    /// <summary>
    /// 刷新卡包显示
    /// </summary>
    public void RefreshPack(PackStruc Pack)
    {
        //保留卡包数据
        _packCache = Pack;
        int CurPackCount = 0;
        // When the pack has no entry, TryGetValue leaves CurPackCount at 0, so a pack that was
        // never drawn counts as zero draws.
        GameCenter.cardPackageSystem.PackTimes.TryGetValue(Pack.cardBean.Id, out CurPackCount);
        // Once the draws reach the free allowance, the price is looked up with extractNum, or with
        // 0 when extractNum is not positive.
        if (CurPackCount >= Pack.cardBean.Free)
        {
            if (Pack.extractNum > 0)
                CurrencyUtil.GetCardCurrencyOrPrice(Pack.cardBean.Id, Pack.extractNum, out CurrentPackDiamond,
                    out CurrentPackCoin);
            else
            {
                CurrencyUtil.GetCardCurrencyOrPrice(Pack.cardBean.Id, 0, out CurrentPackDiamond,
                    out CurrentPackCoin);
            }
        }
        else
        {
            CurrencyUtil.GetCardCurrencyOrPrice(Pack.cardBean.Id, 0, out CurrentPackDiamond, out CurrentPackCoin);
            // While free draws remain, the gold price is forced to 0 but the looked-up diamond
            // price is kept. For example, with Free 2 and 1 draw taken, RefeshIcon can still show
            // a diamond cost.
            CurrentPackCoin = 0;
        }

        CoinIcon.sprite = CustomResources.GetSpriteByName("UI/Common/gold_big");
        DiamondIcon.sprite = CustomResources.GetSpriteByName("UI/Common/diamond");

        //卡包名称
        PackText.text = LanguageTool.GetTextByKey(Pack.cardBean.Name);
        // Packs with Id 1, 2 or 3, or with a positive extractNum, show the score text filled with
        // Mark; other packs show the first-purchase text.
        if (Pack.extractNum > 0 || Pack.cardBean.Id == 1 || Pack.cardBean.Id == 2 || Pack.cardBean.Id == 3)
            IntegralCountText.text =
                string.Format(LanguageTool.GetTextByKey("抽包获取积分"), Pack.cardBean.Mark);
        else
            IntegralCountText.text = LanguageTool.GetTextByKey("种族包首次购买显示");
        //判断是否满足卡包的解锁条件
        var isUnlock = UITool.isUnlockPack || Player.判断是否满足解锁条件(Pack.cardBean.Unlock);

        if (isUnlock)
        {
            gameObject.SetActive(true);
            SetPackEnable();
            // For packs with a free allowance, a positive gold price means the free draws are used
            // up, so the price is shown. Otherwise the remaining free count is shown: with Free 3
            // and 1 draw taken, the count is 2.
            if (Pack.cardBean.Free > 0)
            {
                if (CurrentPackCoin > 0)
                {
                    freeAdmissionText.transform.localScale = Vector3.zero;
                    CoinIcon.transform.localScale = Vector3.one;
                    CurrentPackCoinText.transform.localScale = Vector3.one;
                    RemainCountText.text = string.Format(LanguageTool.GetTextByKey(Pack.cardBean.CardDes2));
                }
                else
                {
                    // -1 marks that no currency will be spent on this draw.
                    PackCostType = -1;
                    CurrentPackCoinText.transform.localScale = Vector3.zero;
                    CoinIcon.transform.localScale = Vector3.zero;
                    freeAdmissionText.transform.localScale = Vector3.one;

                    RemainCountText.text =
                        string.Format(LanguageTool.GetTextByKey("免费次数: {0}"), Pack.cardBean.Free - CurPackCount);
                }
            }
            else
            {
                freeAdmissionText.transform.localScale = Vector3.zero;
                CoinIcon.transform.localScale = Vector3.one;
                CurrentPackCoinText.transform.localScale = Vector3.one;
                if (Pack.cardBean.Num > 0)
                {
                    // Clamps the remaining count at zero. With Num 5 and 7 draws, the text gets 0
                    // rather than -2.
                    if (Pack.cardBean.Num - CurPackCount > 0)
                    {
                        RemainCountText.text = string.Format(LanguageTool.GetTextByKey(Pack.cardBean.CardDes2),
                            Pack.cardBean.Num - CurPackCount);
                    }
                    else
                    {
                        RemainCountText.text = string.Format(LanguageTool.GetTextByKey(Pack.cardBean.CardDes2), 0);
                    }
                }
                else
                {
                    RemainCountText.text = string.Format(LanguageTool.GetTextByKey(Pack.cardBean.CardDes2));
                }
            }
        }
        else
        {
            // A locked pack stays visible; it is shown greyed, with its unlock requirement in
            // place of the count.
            gameObject.SetActive(true);
   
            // The pack's Unlock ID selects a function row. Its Type picks the unlock text
            // template, and its Value fills that template.
            var unlockType = SrcFactory.t_functionContainer.GetBean(Pack.cardBean.Unlock);
            RemainCountText.text =
                string.Format(CurrencyUtil.Instance.GetUnlockDocs((解锁类型)unlockType.Type), unlockType.Value);
            SetPackDisable();
        }

        //卡包图片与背景图片
        PackImage.sprite = CustomResources.GetSpriteByName("UI/Shop/" + Pack.cardBean.Picture);

        transform.localScale = Vector3.one;
        // Must run after the prices and isUnlock are settled, because it reads both to colour and
        // lay out the price icons.
        RefeshIcon(isUnlock);
    }

    private void RefeshIcon(bool 解锁)
    {
        // The diamond price is tinted red when the player has too few diamonds and blue otherwise;
        // a locked pack overrides this with pure red.
        if (CurrentPackDiamond > 0)
        {
            if (Player.PlayerData.Diamonds < CurrentPackDiamond)
            {
                DiamondText.text = UITool.添加颜色("FF7A7AFF", CurrentPackDiamond.ToString());
            }
            else
            {
                DiamondText.text = UITool.添加颜色("A0CDFF", CurrentPackDiamond.ToString());
            }

            if (!解锁)
            {
                DiamondText.text = UITool.添加颜色("FF0000", CurrentPackDiamond.ToString());
            }

            DiamondObj.gameObject.SetActive(true);
        }
        else
        {
            DiamondObj.gameObject.SetActive(false);
        }

        // Gold follows the same rule as diamonds: red-tinted when unaffordable, yellow when
        // affordable, and pure red when locked.
        if (CurrentPackCoin > 0)
        {
            if (Player.PlayerData.Gold < CurrentPackCoin)
            {
                CurrentPackCoinText.text = UITool.添加颜色("FF7A7AFF", CurrentPackCoin.ToString());
            }
            else
            {
                CurrentPackCoinText.text = UITool.添加颜色("FFE558", CurrentPackCoin.ToString());
            }

            if (!解锁)
            {
                CurrentPackCoinText.text = UITool.添加颜色("FF0000", CurrentPackCoin.ToString());
            }

            GoldObj.gameObject.SetActive(true);
        }
        else
        {
            GoldObj.gameObject.SetActive(false);
        }

        // With only one price, the separator is hidden, the button is 146 wide and the remaining
        // price sits at x 5. When both prices are 0, the gold branch runs: diamond is
        // repositioned, but it was already hidden above. With two prices, the button is 246 wide,
        // with gold at -60 and diamond at 60.
        if (CurrentPackCoin == 0 || CurrentPackDiamond == 0)
        {
            sprit.gameObject.SetActive(false);
            btnBg.rectTransform.sizeDelta = new Vector2(146, btnBg.rectTransform.sizeDelta.y);
            if (CurrentPackCoin == 0)
            {
                DiamondObj.anchoredPosition = new Vector2(5, 0);
                GoldObj.gameObject.SetActive(false);
            }
            else if (CurrentPackDiamond == 0)
            {
                GoldObj.anchoredPosition = new Vector2(5, 0);
                DiamondObj.gameObject.SetActive(false);
            }
        }
        else
        {
            sprit.gameObject.SetActive(true);
            GoldObj.anchoredPosition = new Vector2(-60, 0);
            DiamondObj.anchoredPosition = new Vector2(60, 0);
            btnBg.rectTransform.sizeDelta = new Vector2(246, btnBg.rectTransform.sizeDelta.y);
        }
    }

    /// <summary>
    /// 按钮不可点击状态
    /// </summary>
    void SetPackDisable()
    {
        isCanBuy = false;

        // The discolor material greys out the pack picture, the button and both currency icons.
        PackImage.material = DiscolorMaterial;
        BuyPackBtn.image.material = DiscolorMaterial;
        CoinIcon.material = DiscolorMaterial;

        DiamondIcon.material = DiscolorMaterial;

        PackText.color = UITool.灰白字体;
        CurrentPackCoinText.color = UITool.灰白字体;
        DiamondText.color = UITool.灰白字体;
    }

    /// <summary>
    /// 按钮角色可点击
    /// </summary>
    void SetPackEnable()
    {
        isCanBuy = true;
        // A null material makes each Image fall back to its default rendering, which undoes
        // SetPackDisable.
        PackImage.material = null;
        BuyPackBtn.image.material = null;
        CoinIcon.material = null;
        DiamondIcon.material = null;

        PackText.color = UnityEngine.Color.white;
        CurrentPackCoinText.color = new UnityEngine.Color(255, 255, 255, 255);
        DiamondText.color = new UnityEngine.Color(255, 255, 255, 255);
    }

    public void OnCardPackClick()
    {
        ShopControl.Instance.mPackShow.ShowPack(_packCache);
    }

    private void OnCardUnlockHint()
    {
        // Packs with Id 1 to 3 are skipped, the same three IDs that always show the score text in
        // RefreshPack.
        if (_packCache != null && _packCache.cardBean.Id > 3)
        {
            var isHint = Player.判断是否刚好达到解锁条件(_packCache.cardBean.Unlock);
            if (isHint)
            {
                // The Contains check keeps a pack ID from being queued twice when the event fires
                // again.
                if (!ShopControl.Instance.cardShopIDs.Contains(_packCache.cardBean.Id))
                    ShopControl.Instance.cardShopIDs.Enqueue(_packCache.cardBean.Id);
            }
        }
    }
}
