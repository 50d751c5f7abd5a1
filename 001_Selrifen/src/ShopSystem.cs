using System.Collections.Generic;

/// <summary>
/// 商店系统(粉尘商铺、粉尘秘店、充值商店)
/// </summary>
public class ShopSystem
{
    //商店类型 -> 商品信息
    private Map<购买位置, ResGoodsMessage> shopMap = new Map<购买位置, ResGoodsMessage>();
    //充值商品id -> 已购买次数
    private Map<string, int> mapRecharge = new Map<string, int>();
    //刷新所用的货币
    public int Currency;

    public Map<购买位置, ResGoodsMessage> ShopMap
    {
        get { return shopMap; }
    }

    public Map<string, int> MapRecharge
    {
        get { return mapRecharge; }
    }

    /// <summary>
    /// 两个商店先放入空的商品信息,收到服务器的商品后替换
    /// </summary>
    public void Initialization()
    {
        shopMap[购买位置.粉尘商铺] = new ResGoodsMessage() { ShopType = (int)购买位置.粉尘商铺 };
        shopMap[购买位置.粉尘秘店] = new ResGoodsMessage() { ShopType = (int)购买位置.粉尘秘店 };
    }

    public void UnInitialization()
    {
        mapRecharge.Clear();
        Initialization();
    }

    public void SetShopInfo(ResGoodsMessage msg)
    {
        shopMap[(购买位置)msg.ShopType] = msg;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIShop_Refresh_Goods, msg.ShopType);
    }

    public void ShopRefreshTimes(int shopType, int refreshTimes)
    {
        shopMap[(购买位置)shopType].RefreshTimes = refreshTimes;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIShop_Refresh_Goods, shopType);
    }

    /// <summary>
    /// 刷新商品返回,成功时扣除本次刷新的费用
    /// </summary>
    public void ShopRefreshResult(int shopType, int refreshTimes, int result)
    {
        if (result != 0)
        {
            return;
        }
        T_refreshBean bean = SrcFactory.t_refreshContainer.GetList.Find(s => s.Type == shopType && s.Time == refreshTimes);
        if (bean != null && bean.Number > 0)
        {
            CurrencyUtil.UsePlayerCurrent(Currency, bean.Number);
        }
        shopMap[(购买位置)shopType].RefreshTimes = refreshTimes;
    }

    /// <summary>
    /// 购买单卡返回
    /// </summary>
    public void BuyOneCardCallback(ResBuyGoodsResultMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        if (msg.Result != 0)
        {
            MessageBox.ShowMessage("提示", "购买失败");
            return;
        }
        GoodsInfo goods = shopMap[(购买位置)msg.ShopType].Goods[msg.MallIndex];
        T_libraryBean product = SrcFactory.t_libraryContainer.GetBean(goods.GoodsId);
        int price = goods.Buy == 1 && goods.BuyedTimes > 1 ? product.Price : product.N_price;
        if (msg.ShopType == (int)购买位置.粉尘秘店 && goods.Discount > 0)
        {
            price = (int)System.Math.Ceiling(price * goods.Discount / 100f);
        }
        CurrencyUtil.UsePlayerCurrent(product.Price_type, price);
        goods.Buy = 1;
        goods.BuyedTimes++;
        Player.AddRewards(msg.Goods);
        MessageBox.ShowReward(msg.Goods);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIShop_Refresh_Goods, msg.ShopType);
    }

    public void SetRechargeInfo(List<RechargeInfo> recharges)
    {
        mapRecharge.Clear();
        for (int i = 0; i < recharges.Count; i++)
        {
            mapRecharge[recharges[i].GoodsId] = recharges[i].BuyedTimes;
        }
    }

    /// <summary>
    /// 充值到账
    /// </summary>
    public void ResBuyProductOrder(ResRechargeMessage msg)
    {
        int times;
        mapRecharge.TryGetValue(msg.GoodsId, out times);
        mapRecharge[msg.GoodsId] = times + 1;
        Player.AddRewards(msg.Rewards);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIShop_ResRecharge, msg);
    }

    public void Update()
    {
    }
}
