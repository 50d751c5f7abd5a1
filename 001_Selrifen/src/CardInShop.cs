/*
 * A card slot on the shop page. RefreshInfo reads the slot's bought flag and purchase count from
 * GameCenter.shopSystem, chooses the first-time or later price and JSON array, and reads the card
 * id from that array. It applies a percent discount rounded up and shows the price, currency icon
 * and discount labels. Bought slots show as sold out, and 检测卡牌是否到上限 shows the collected state at
 * the copy limit. Clicking the card view opens CardDetailShow with the stored index, card id,
 * final price, position and product.
 */
using System;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class CardInShop : MonoBehaviour
{
    public Button BuyCardBtn;
    public Transform CardTrans;

    public GameObject SellOutMask;
    public Text CrystalText;

    public GameObject cardBg;
    public GameObject priceBg;

    public Text StateText;
    public Text OldPriceText, DiscountText;

    public Image 货币Icon;

    /// <summary>
    /// Hidden in the inspector because RefreshInfo sets it from 商店类型 on each refresh.
    /// </summary>
    [HideInInspector]
    public 购买位置 位置;
    private int CardIndex;
    private int _Price;
    private int _mCardID;
    private 卡牌稀有度 _稀有度;
    T_libraryBean _ProductInfo;

    UICardCommonForm _UICardCommon;

    void Awake()
    {
        init();
    }

    void OnEnable()
    {
        // Before the first RefreshInfo there is no product, so enabling the slot changes nothing.
        if (_ProductInfo == null) return;
        检测卡牌是否到上限();
        // Recolours the price on each show, because the player's currency may have changed while
        // the slot was hidden.
        CrystalText.text = UITool.添加颜色(CurrencyUtil.GetPlayerCurrency(_ProductInfo.Price_type) < _Price ? "FF0000FF" : "91f788ff", _Price.ToString());
    }

    /// <summary>
    /// 刷新卡背信息
    /// </summary>
    /// <param name="product">卡牌信息</param>
    /// <param name="Index">在同一页面的位置</param>
    public void RefreshInfo(T_libraryBean product, int Index, int 商店类型, int 折扣值 = 0)
    {
        _ProductInfo = product;
        位置 = (购买位置)商店类型;
        bool isSubSequent = GameCenter.shopSystem.ShopMap[位置].Goods[Index].Buy == 1;//这张卡是否已经购买过
        bool _ex = GameCenter.shopSystem.ShopMap[位置].Goods[Index].Buy == 1 ? true : false;
        JSONArray whatisSpent = null;
        // && binds before ||, so this reads (bought && BuyedTimes <= 1) || not bought; the two
        // flags above are equal. Buy 0 gives N_price. Buy 1 with BuyedTimes 1 still gives N_price.
        // BuyedTimes 2 gives Price.
        if (_ex && isSubSequent && GameCenter.shopSystem.ShopMap[位置].Goods[Index].BuyedTimes <= 1|| !_ex)
        {
            whatisSpent = (JSONNode.Parse(product.First_random)) as JSONArray;
            _Price = product.N_price;
        }
        else
        {
            whatisSpent = (JSONNode.Parse(product.Subsequent_random)) as JSONArray;
            _Price = product.Price;
        }
        if (折扣值 >0)
        {
            OldPriceText.gameObject.SetActive(true);
            // The original price is written into the label before _Price is overwritten with the
            // discounted value.
            OldPriceText.text = LanguageTool.GetTextByKey("原价", _Price);
            // 折扣值 is a percentage of the price, rounded up: a price of 250 at 75 gives 187.5,
            // shown as 188.
            _Price = Mathf.CeilToInt(_Price * 折扣值 / 100f);
            DiscountText.enabled= true;
            DiscountText.text = LanguageTool.GetTextByKey(折扣值 + "折");
        }
        else
        {
            if (OldPriceText != null)
            {
                OldPriceText.gameObject.SetActive(false);
                OldPriceText.text = string.Empty;
            }
            DiscountText.enabled = false;
        }
        // Card id is element 2 of the chosen array; if the JSON is not an array, the cast yields
        // null and this indexer throws.
        dCard carmod = DBtools.GetCardMod(whatisSpent[2].AsInt);
        // A missing card model is only logged; execution continues to UITool.GetCardInfo.
        if (carmod == null)
            Debug.LogError("ID = "+product.Id+" 库ID "+product.Library+"配置有误");
        CardInfo cardInfo = UITool.GetCardInfo(carmod);
        _mCardID = cardInfo.dCardInfo.ID;
        _稀有度 = cardInfo.dCardInfo.稀有度;

        货币Icon.sprite = UITool.获得小奖励图标((奖励类型)product.Price_type);
        货币Icon.SetNativeSize();
        CardIndex = Index;
        _UICardCommon.Refresh(_mCardID, 0);
        CrystalText.text = UITool.添加颜色(CurrencyUtil.GetPlayerCurrency(product.Price_type) < _Price ? "FF7A7AFF" : "91f788ff", _Price.ToString());
        // A bought slot gets the mask and a disabled button. SellOut runs after the limit check,
        // so a slot that is both sold out and collected ends with the sold-out label.
        SellOutMask.SetActive(isSubSequent);
        BuyCardBtn.enabled = !isSubSequent;
        检测卡牌是否到上限();
        if (isSubSequent)
        {
            SellOut();
        }
        // For discounted 粉尘秘店 slots, the discount labels' Text components are enabled again.
        if (位置 == 购买位置.粉尘秘店 && 折扣值 >0)
        {
            DiscountText.enabled = true;
            OldPriceText.enabled = true;
        }
    }

    public void 检测卡牌是否到上限()
    {
        // && binds before ||: three or more copies of any card, or a single copy of a 传说 card,
        // reaches the limit. Below the limit nothing is undone; only RefreshInfo clears the mask.
        if (Player.PlayerData.HaveCardList.FindAll(s => s == _mCardID).Count >= 3 || _稀有度 == 卡牌稀有度.传说 && Player.PlayerData.HaveCardList.Contains(_mCardID))
        {
            ShowNull();
        }
    }

    /// <summary>
    /// 卡牌已集齐状态
    /// </summary>
    public void ShowNull()
    {
        SellOutMask.SetActive(true);
        BuyCardBtn.enabled = false;
        StateText.text = LanguageTool.GetTextByKey("已集齐");
    }

    public void BuyCardOnClick()
    {
        if (CardDetailShow.Instance != null)
        {
            CardDetailShow.Instance.ShowCardInfo(CardIndex, _mCardID, _Price, 位置, _ProductInfo);
        }
    }

    void SetPackDisable()
    {
    }

    void SetPackEnable()
    {
    }

    /// <summary>
    /// 已售出的状态
    /// </summary>
    public void SellOut()
    {

        SellOutMask.SetActive(true);
        BuyCardBtn.enabled = false;
        StateText.text = LanguageTool.GetTextByKey("售 罄");
    }

    public void init()
    {
        // Runs from Awake; the guard keeps the card view and its click handler from being added
        // twice.
        if (_UICardCommon != null) return;
        _UICardCommon = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), CardTrans).GetComponent<UICardCommonForm>();
        // The click opens CardDetailShow with this slot's stored data, so it relies on RefreshInfo
        // having run.
        _UICardCommon.AddOnClick(BuyCardOnClick);
    }
}
