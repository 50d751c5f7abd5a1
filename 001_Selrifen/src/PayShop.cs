using UnityEngine;
using UnityEngine.UI;
using Selrifen.SelrifenSDK;
using System.Collections.Generic;
using System.Text;

public class PayShop : MonoBehaviour
{
    public GameObject PayItemPrefab;
    public RectTransform payRectTrans;
    public GameObject PayPrefab;
    public GameObject PayArea;
    public RectTransform PayTrans;
    public List<PayItem> payItemList = new List<PayItem>();
    private Vector2 beginPos = new Vector2();
    public List<PayInfoTest> payList = new List<PayInfoTest>();
    private List<int> cardIDs = new List<int>();
    private List<Transform> PayTranList = new List<Transform>();
    private static PayShop _Instance = null;
    /// <summary>
    /// 当前购买的商品
    /// </summary>
    [HideInInspector]
    public PayItem 当前购买商品;
    #region  下载，加载配置,排序
    //负责读取表格数据
    //负责打乱下载到的顺序信息，按照表格  xx 排序；

    public Image 商店红点;

    private Dictionary<string, ProductJsonObject> GP商品价格;
    #endregion

    public Image NextTip;
    public Image PreTip;
    public Scrollbar scrollBar;
    private float xValue;
    public ScrollRect scrollRect;
    public RectTransform scrollRectTrans;
    private bool bShowflag = false;
    private int m_pageIndex = 0;
    private int m_maxPage = 0;
    private bool m_isPress = false;
    private Vector3 m_pressDownPos = Vector3.zero;
    private Vector3 m_pressUpPos = Vector3.zero;

    public RectTransform PackTrans;

    public static PayShop Instance
    {
        get { return _Instance; }
    }
    // Use this for initialization
    void Awake()
    {
        _Instance = this;
    }

    void Start()
    {
        LoadConfig();
        beginPos = payRectTrans.anchoredPosition;
        Singleton<EventManager>.Instance.RegisterEventHandle<ResRechargeMessage>(UIEventDefine.UIShop_ResRecharge, BuyProductCallBack);
    }

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<ResRechargeMessage>(UIEventDefine.UIShop_ResRecharge, BuyProductCallBack);
    }

    public void PayShow()
    {
        商店红点.enabled = false;

    }
    public void BuyProductCallBack(ResRechargeMessage msg)
    {
        T_gemStoreBean config = SrcFactory.t_gemStoreContainer.GetBean(msg.GoodsId);
        StringBuilder sb = new StringBuilder();
        if (当前购买商品 != null)
        {
            if (GP商品价格 != null)
            {
                if (GP商品价格.ContainsKey(当前购买商品.configCache.Id))
                {
                    当前购买商品.ProductCache = GP商品价格[当前购买商品.configCache.Id];
                }
            }
            当前购买商品.RefreshInfo(SrcFactory.t_gemStoreContainer.GetBean(当前购买商品.configCache.Id));
            ShopControl.Instance.mPackShow.RefreshPayItem(SrcFactory.t_gemStoreContainer.GetBean(当前购买商品.configCache.Id));

            //购买月卡弹板
            if (当前购买商品.configCache.Id.Equals("190010"))
            {
                Debug.Log("当前购买的商品为" + config.Id);
                List<Reward> rewards = msg.Rewards;
                List<string> 显示文字 = new List<string>();
                显示文字.Add(LanguageTool.GetTextByKey("月卡购买结果第一次弹窗"));
                MessageBox.ShowReward(rewards, 显示文字, GoUIBoon, false);
                return;
            }
        }
        RefreshItem();

        sb.Append(LanguageTool.GetTextByKey(config.Des03));

        MessageBox.ShowMessage("提示", UITool.添加换行符(sb.ToString()), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);

    }

    /// <summary>
    /// 东西转向钻石碎片弹窗
    /// </summary>   
    public void CardReWard(List<Reward> 奖励, string Id)
    {
        List<string> 显示文字 = new List<string>();

        string 标题1 = "恭喜你获得如下奖励";

        显示文字.Add(标题1);

        MessageBox.ShowReward(奖励, 显示文字, () =>
        {
            CardShowTips(奖励);
        }, false);
    }

    /// <summary>
    /// 卡牌超出上限提示弹窗
    /// </summary>
    public void CardShowTips(List<Reward> results)
    {
        List<int> poolIds = new List<int>();
        List<int> amounts = new List<int>();
        for (int i = 0; i < results.Count; i++)
        {
            if (results[i].ChangeNumber > 0)
            {
                poolIds.Add(results[i].RewardId);
                amounts.Add(results[i].RewardNumber);
            }
        }
        var getCoin = 0;
        string str09 = string.Empty;
        if (poolIds.Count > 0)
        {
            int a1 = Player.计算转换粉尘数量(poolIds, amounts);

            getCoin = (Player.粉尘收益比例 * a1 / 100);
            var b10 = "(+" + getCoin + ")";
            if (getCoin > 0)
            {
                str09 = a1.ToString() + UITool.添加颜色("", b10);
            }
            else
            {
                str09 = a1.ToString();
            }

            string message = LanguageTool.GetTextByKey("卡牌超出上限提示", str09);
            MessageBox.ShowMessage("提示", message, MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
        }
    }


    public void GoUIBoon()
    {
        //查询已经领取过次数
        GameMain.Instance.ReqGiftsMess();

        Debug.Log("月卡二次弹窗");


        MessageBox.显示前往弹窗(UITool.添加换行符(LanguageTool.GetTextByKey(当前购买商品.configCache.Des03)), () =>
        {
            ShopControl.Instance.AreaLength[1].SetActive(false);
            ShopControl.Instance.mPackShow.ClosePack();
            ShopControl.Instance.ShopCanvas.gameObject.SetActive(false);
            GameMain.Instance.OpenUIBoonForm();
        });
    }

    public void 刷新商店价格(ProductJsonObject[] 价格Dic)
    {
        try
        {
            GP商品价格 = new Dictionary<string, ProductJsonObject>();
            foreach (var item in 价格Dic)
            {
                if (!GP商品价格.ContainsKey(item.productId))
                {
                    GP商品价格.Add(item.productId, item);
                }
            }
            for (int i = 0; i < payItemList.Count; i++)
            {
                payItemList[i].RefrshEnPrice(GP商品价格);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("刷新价格出错" + e);

            return;
        }

        Debug.Log("成功刷新GP商品价格");
    }

    public void LoadConfig()
    {
        //读取表格配置的信息中，已上架商品数量
        int i1 = 0;
        int i2 = 0;

        m_pageIndex = 0;

        List<T_gemStoreBean> 排序列表 = new List<T_gemStoreBean>();
        for (int i = 0; i < SrcFactory.t_gemStoreContainer.GetList.Count; i++)
        {
            T_gemStoreBean bean = SrcFactory.t_gemStoreContainer.GetList[i];
            if (bean.On == 1)
            {
                i2++;
                排序列表.Add(bean);
            }

        }

        //限购商品往后放
        List<T_gemStoreBean> 排队 = new List<T_gemStoreBean>();
        for (int i = 0; i < 排序列表.Count; i++)
        {
            if (GameCenter.shopSystem.MapRecharge.ContainsKey(排序列表[i].Id) && 排序列表[i].Limit == 0)
            {
                排队.Add(排序列表[i]);
            }
        }

        for (int i = 0; i < 排队.Count; i++)
        {
            排序列表.Remove(排队[i]);
            排序列表.Add(排队[i]);
        }

        //商品排版，根据上线的商品数量，  排列不同的页数
        int kk = i2 % 8 == 0 ? 0 : 1;
        m_maxPage = i2 / 8 + kk;

        //生成预设体
        PayArea.SetActive(false);
        for (int i = 0; i < m_maxPage; i++)
        {
            GameObject go = Instantiate(PayArea);
            go.transform.SetParent(PayTrans);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            Transform tran = go.transform.Find("PayRect");
            PayTranList.Add(tran);
        }

        for (int i = 0; i < PayTranList.Count; i++)
        {
            for (int j = 0; j < i2; j++)
            {
                if (j >= i * 8 && j < (i + 1) * 8)
                {
                    GameObject shopItemNew = Instantiate(PayItemPrefab);
                    shopItemNew.transform.SetParent(PayTranList[i]);
                    shopItemNew.transform.localScale = Vector2.one;

                    payItemList.Add(shopItemNew.GetComponent<PayItem>());
                    ///现在，根据本地的ID 查找信息
                    payItemList[j].RefreshInfo(排序列表[j]);
                }
            }
        }

        PackTrans.transform.localPosition = new Vector2(-m_pageIndex * 1220, 0);

        PreTip.gameObject.SetActive(m_pageIndex > 0);
        NextTip.gameObject.SetActive(m_pageIndex < m_maxPage - 1);
    }
    /// <summary>
    /// 专供ui打开的时候刷新数据用的
    /// </summary>
    void OnEnable()
    {
        RefreshItem();
    }

    /// <summary>
    /// 专供ui打开的时候刷新数据用的
    /// </summary>
    public void RefreshItem()
    {
        if (payItemList.Count == 0)
        {
            return;
        }

        //读取表格配置的信息中，已上架商品数量
        int i2 = 0;

        List<T_gemStoreBean> 排序列表 = new List<T_gemStoreBean>();
        for (int i = 0; i < SrcFactory.t_gemStoreContainer.GetList.Count; i++)
        {
            T_gemStoreBean bean = SrcFactory.t_gemStoreContainer.GetList[i];
            if (bean.On == 1)
            {
                i2++;
                排序列表.Add(bean);
            }

        }

        //限购商品往后放
        List<T_gemStoreBean> 排队 = new List<T_gemStoreBean>();
        for (int i = 0; i < 排序列表.Count; i++)
        {
            if (GameCenter.shopSystem.MapRecharge.ContainsKey(排序列表[i].Id) && 排序列表[i].Limit == 0)
            {
                排队.Add(排序列表[i]);
            }
        }

        for (int i = 0; i < 排队.Count; i++)
        {
            排序列表.Remove(排队[i]);
            排序列表.Add(排队[i]);
        }

        for (int i = 0; i < i2; i++)
        {
            payItemList[i].RefreshInfo(排序列表[i]);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_isPress = true;
            m_pressDownPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            m_isPress = false;
            m_pressUpPos = Input.mousePosition;

            if ((m_pressUpPos - m_pressDownPos).x > 0f)
            {
                if ((m_pressUpPos.x - m_pressDownPos.x) > Screen.width / 20)
                {
                    PreOnClick();
                }
            }
            if ((m_pressUpPos - m_pressDownPos).x < 0f)
            {
                if ((m_pressDownPos.x - m_pressUpPos.x) > Screen.width / 20)
                {
                    NextOnClick();
                }
            }
        }
    }


    public void NextOnClick()
    {
        m_pageIndex++;
        if (m_pageIndex > m_maxPage - 1)
        {
            m_pageIndex = m_maxPage - 1;
        }

        PackTrans.transform.localPosition = new Vector2(-m_pageIndex * 1220, 0);

        PreTip.gameObject.SetActive(m_pageIndex > 0);
        NextTip.gameObject.SetActive(m_pageIndex < m_maxPage - 1);
    }

    public void PreOnClick()
    {
        m_pageIndex--;
        if (m_pageIndex < 0)
        {
            m_pageIndex = 0;
        }

        PackTrans.transform.localPosition = new Vector2(-m_pageIndex * 1220, 0);

        PreTip.gameObject.SetActive(m_pageIndex > 0);
        NextTip.gameObject.SetActive(m_pageIndex < m_maxPage - 1);
    }

    /// <summary>
    /// 获取价格
    /// </summary>
    public ProductJsonObject GetProductCache(T_gemStoreBean config)
    {
        ProductJsonObject t = null;
        if (GP商品价格 != null)
        {
            GP商品价格.TryGetValue(config.Id, out t);
        }
        return t;
    }

}
