/*
 * Displays one gift pack with its localised name and remaining purchase count. Its buy button
 * sends a claim request for the cached gift id to the game server. Clicking the pack opens the
 * shop's description panel.
 */
using RalsaRa;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 展示一个礼包，点击时会显示 
/// </summary>
public class UIFragmentPackForm : MonoBehaviour
{
    public Image PackImage;
    public Text PackText;
    public Text RemainCountText;
    public Image TextBg;
    public Button PackBtn;
    public Button BuyPackBtn;
    public Text BuyText;
    private T_giftsBean _giftCache;
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        BuyPackBtn.onClick.AddListener(BuyPack);
    }

    /// <summary>
    /// 购买礼包
    /// </summary>
    public void BuyPack()
    {
        MessageTipControl.Instance.BeginLoading();
        // Uses the gift cached by RefreshPack, so RefreshPack must run before the buy button is
        // pressed.
        Network.Instance.GSLink.SendMsg<int>(RalsaRa.MsgType.C2S_领取礼包, _giftCache.Id);
    }

    public void RefreshPack(T_giftsBean gift,int num=1)
    {
        _giftCache = gift;
        this.PackText.text = LanguageTool.GetTextByKey(gift.Name);
        this.RemainCountText.text = LanguageTool.GetTextByKey("可购买次数") + num;
        // Gift ids 2 and 3 get the same sprite; any other id keeps whatever sprite the image
        // already has.
        if (gift.Id == 2)
            PackImage.sprite = CustomResources.GetSpriteByName("Shop/shop_pack_zjb");
        else if (gift.Id == 3)
            PackImage.sprite = CustomResources.GetSpriteByName("Shop/shop_pack_zjb");
        
        this.transform.localScale = Vector3.one;
    }

    public  void OnCardPackClick()
    {
        // Builds the title and description keys from the cached gift's untranslated name key
        // plus a suffix.
        ShopControl.Instance.ShowDesc(LanguageTool.GetTextByKey(_giftCache.Name + "标题"), UITool.添加换行符(LanguageTool.GetTextByKey(_giftCache.Name + "描述")));
    }
}
