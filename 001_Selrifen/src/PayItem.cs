using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Selrifen.SelrifenSDK;

public class PayItem : MonoBehaviour
{
    public Text titleName;     //商品标题 
    public Image Icon;         //图标
    public Image BtnImage;    //按钮
    public Button payBtn;    //购买按钮
    public Text payPrice;    //商品价格的文字显示
    public Text payTipText;    //购买按钮的文字提示
    private Image[] imageList;
    public Text LockText;       //解锁条件文字提示
    public Image mConfirm;      //已暑府对勾显示
    /// <summary>
    /// GP价格对应缓存
    /// </summary>
    [HideInInspector]
    public ProductJsonObject ProductCache;

    /// <summary>
    /// 商品信息缓存
    /// </summary>
    public T_gemStoreBean configCache;

    bool isCanbuy = true;


    void Awake()
    {
        payTipText.text = string.Empty;
        LockText.text = string.Empty;
        mConfirm.enabled = false;
    }

    void Start()
    {
    }

    public void OnEnable()
    {
        刷新月卡计时();
        刷新米拉财富();
    }
    public void RefrshEnPrice(Dictionary<string, ProductJsonObject> 商品列表)
    {
        if (!商品列表.ContainsKey(configCache.Id))
        {
            Debug.LogError(configCache.Id + " ID的商品没有对应的谷歌价格");
            return;
        }
        ProductCache = 商品列表[configCache.Id];
        payPrice.text = UITool.计算GP货币(ProductCache.price);
    }

    public void RefreshInfo(T_gemStoreBean config)
    {
        SetImageUnDisColor();

        payTipText.text = string.Empty;
        LockText.text = string.Empty;

        configCache = config;
        titleName.text = LanguageTool.GetTextByKey(config.Name);
        if (GameCenter.shopSystem.MapRecharge.ContainsKey(config.Id))
        {
            LockText.text = UITool.添加换行符(LanguageTool.GetTextByKey(config.Des02));
        }
        else
        {
            LockText.text = UITool.添加换行符(LanguageTool.GetTextByKey(config.Des01));
        }


        Icon.sprite = CustomResources.GetSpriteByName("UI/Shop/" + config.Icon);

        //图标设置为原始图片显示
        Icon.SetNativeSize();
        payPrice.text = "￥" + config.Price;



        //配置表显示问题
        if (config.On != 1)
        {
            this.gameObject.SetActive(true);
        }
        //商品是否有限购,如果限购商品，购买后重新购买天数刷新，商品显示为灰色
        if (config.Limit != 0)
        {
            //商品限购，所有才有剩余时限显示
            LockText.enabled = true;
            LockText.text = UITool.添加换行符(LanguageTool.GetTextByKey(GameCenter.shopSystem.MapRecharge.ContainsKey(configCache.Id) ? configCache.Des02 : configCache.Des01));
            payBtn.gameObject.SetActive(true);
            mConfirm.enabled = false;
        }
        else
        {
            LockText.enabled = true;
            LockText.text = LanguageTool.GetTextByKey("(限购1次)"); ;

            if (GameCenter.shopSystem.MapRecharge.ContainsKey(configCache.Id))
            {
                payBtn.gameObject.SetActive(false);
                mConfirm.enabled = true;
            }
        }



        刷新月卡计时();
        刷新米拉财富();
    }

    public void BuyOnClick()
    {
        ShopControl.Instance.mPackShow.ShowPayItem(configCache, ProductCache);
    }


    public void ShowInfoOnClick()
    {
        ShopControl.Instance.mPackShow.ShowPayItem(configCache, ProductCache);
    }

    public void SetImageUnDisColor()
    {
        if (imageList == null)
        {
            imageList = GetComponentsInChildren<Image>();
        }
        for (int i = 0; i < imageList.Length; i++)
        {
            imageList[i].material = null;
        }
    }


    /// <summary>
    /// 刷新月卡商品
    /// </summary>
    public void 刷新月卡计时()
    {
        if (configCache == null)
        {
            return;
        }
        if (configCache.Id.Equals("190010"))
        {
            LockText.enabled = true;
            bool is激活;
            if (GameCenter.buffSystem.BuffMap.ContainsKey(4))
            {
                is激活 = GameCenter.buffSystem.BuffMap[4].Limit > GameCenter.heartSystem.ServerTime;

            }
            else
            {
                is激活 = false;
            }
            // 已激活 剩余时间
            LockText.text = is激活 ? LanguageTool.GetTextByKey("月卡剩余时间") + TimeUtils.SplitTimeHour(GameCenter.buffSystem.BuffMap[4].Limit) : LanguageTool.GetTextByKey("购买后30天有效");
        }
    }
    /// <summary>
    /// 刷新米拉的财富商品
    /// </summary>
    public void 刷新米拉财富()
    {
        isCanbuy = true;
        if (configCache == null)
        {
            return;
        }
        if (configCache.Id.Equals("190013"))
        {
            if (imageList == null)
            {
                imageList = GetComponentsInChildren<Image>();
            }


            Player.刷新米拉财富相关();
            int kd = (Player.米拉专用开包数 / GameDatas.clientGameData.米拉财富解锁开包数) - Player.已购米拉次数;

            payTipText.text = LanguageTool.GetTextByKey("米拉的财富可购买次数", kd > 0 ? kd : 0);

            if (isCanbuy != kd > 0)
            {
                for (int i = 0; i < imageList.Length; i++)
                {
                    imageList[i].material = kd < 1 ? UITool.DisColor : null;
                }
            }

            isCanbuy = kd > 0;

            LockText.enabled = !isCanbuy;
            if (!isCanbuy)
            {
                LockText.text = LanguageTool.GetTextByKey("米拉解锁条件", GameDatas.clientGameData.米拉财富解锁开包数 - Player.米拉专用开包数 % GameDatas.clientGameData.米拉财富解锁开包数);
            }

        }
    }

}
public class PayInfoTest
{
    public int ID;
    public string Desc;
    public string 图片名;
    public int 解锁条件;
    public 奖励类型 奖励;


    public int 奖励数量;

    public float buff倍率;

    public string[] 参数值;
    public string payName;
    public int 价格;

    public float GP价格;

    //描述背景的图片
    public string 描述背景;

    //商品的名字，用于查找谷歌定价;    
    public string IOS商品名;

    //服务端项目购买后包含的段落，  w卡牌pid, d钻石，q碎片，   例如， w1010,w1020      锁定一次只给一种类型
    public string[] 购买后参数;
}
