/*
 * Shows the detail panel for one shop card and sends the request to buy it. A shop card calls
 * ShowCardInfo, which stores the slot index, shop position, price and product. It fills the shared
 * card view and the recommendation panel, and greys out the buy button when the player holds less
 * of the product's price currency than the price. BuyProduct later checks the currency again
 * against that stored price, then sends a ReqBuyGoodsMessage built from the stored values, so
 * ShowCardInfo must run first.
 */
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class CardDetailShow : MonoBehaviour
{

    public Transform BuyCardDetailTrans;
    public Transform CardTrans;
    public Button BuyCardBackBtn;
    public Text BuyCardPriceText, BuyBtnText;
    public Button BuyBtn;
    public Image PriceIcon;
    /// <summary>
    /// Final price given by the caller (CardInShop passes its already discounted price); BuyProduct
    /// compares currency against this value, not the product's own price fields.
    /// </summary>
    private int _Price;
    private int CurrentBuyIndex;

    public Material DisColorMaterial;

    购买位置 购买卡位置;
    T_libraryBean _Product;

    private int 使用货币;

    private int 刷新价格;

    UICardCommonForm _UICardCommon;

    public UICardRecommendForm _CardRecomm;


    void Start()
    {
        // Start stores this component as the static instance that shop cards reach through
        // Instance.
        _instance = this;
        init();
    }

    public void init()
    {
        // Makes init repeatable: the card view is created under CardTrans only once.
        if (_UICardCommon != null) return;
        _UICardCommon = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), CardTrans).GetComponent<UICardCommonForm>();
    }


    static CardDetailShow _instance;
	public static CardDetailShow Instance{
		get{
			if (_instance == null)
				_instance = new CardDetailShow ();
			return _instance;
		}
	}

	public void ShowCardInfo(int index, int cardID, int price, 购买位置 位置, T_libraryBean product)
    {
        UITool.RegisterCurrentForm(() =>
        {
            BuyCardDetailTrans.gameObject.SetActive(false);
        });
        CurrentBuyIndex = index;
        BuyCardDetailTrans.gameObject.SetActive(true);
        _UICardCommon.Refresh(cardID, 0);
        购买卡位置=位置;
        _Price = price;
        bool isSubSequent = GameCenter.shopSystem.ShopMap[位置].Goods[index].Buy == 1 ? true : false;
        JSONArray whatisSpent = (JSONNode.Parse(isSubSequent ? product.Subsequent_random : product.First_random)) as JSONArray;

        PriceIcon.sprite = UITool.获得小奖励图标((奖励类型)product.Price_type);
        _Product = product;
        // Affordability is fixed when the panel opens, e.g. 80 held against a price of 100 colours
        // the price and disables the button.
        if (CurrencyUtil.GetPlayerCurrency(product.Price_type) < price)
        {
            BuyCardPriceText.text = UITool.添加颜色("FF7A7AFF", price.ToString());
            BuyBtn.image.material = DisColorMaterial;
            BuyBtn.enabled = false;
            BuyBtnText.color = UITool.灰色字体;
        }
        else
        {
            BuyCardPriceText.text = UITool.添加颜色("FFFFFF", price.ToString());
            BuyBtn.image.material = null;
            BuyBtn.enabled = true;
            BuyBtnText.color = Color.white;
        }
        _CardRecomm.RefreshInfo(cardID);
    }

    public void BuyProduct()
    {
        // Checked again on click because the currency can change between opening the panel and
        // pressing buy.
        if (CurrencyUtil.GetPlayerCurrency(_Product.Price_type) >= _Price)
        {
            ReqBuyGoodsMessage req = new ReqBuyGoodsMessage();
            req.ShopType = (int)购买卡位置;
            req.MallIndex = (int)CurrentBuyIndex;
            req.GoodsId = _Product.Id;
            Selrifen.NetWorker.Networker.Instance.SendMessage(req, req.GetId());
            MessageTipControl.Instance.BeginLoading();
            // The panel is hidden right after sending and starting the loading tip; the panel is
            // not updated from the reply here.
            BuyCardDetailTrans.gameObject.SetActive(false);
        }
        else
        {
            MessageBox.ShowMessage("提示", ((奖励类型)_Product.Price_type).ToString()+LanguageTool.GetTextByKey("不足"), MessageBoxButtonChoice.Ok);
        }
    }



    public void 商店商品列表(System.IO.MemoryStream ms)
    {

    }

    public void EnterBuyCardsCallback(MemoryStream ms)
    {
    }

    public void RefreshPrice(int USD, int price)
    {
        使用货币 = USD;
        刷新价格 = price;
    }
}
