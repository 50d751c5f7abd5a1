/*
 * Builds the shop's pack grid and pages through it. Awake creates a pack view for each card shop
 * config entry, then sorts the config so unlocked packs come first. It collects the packs whose
 * purchase limit is not used up into cardShopList and pre-creates page containers of eight slots
 * each. RefreshCardPackage runs on the card package refresh event, rebuilds cardShopList, then
 * InitShopItem and RefreshNewCard refill the views and return to the first page. Horizontal swipes
 * in Update and the arrow buttons both page the grid by moving one container a fixed width per
 * page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;using System.Collections.Generic;
using Selrifen.NetWorker;
using System;

public class PackShop : MonoBehaviour
{
    public GameObject CardPackPrefab;
    private GameObject _FragmentPackPrefab;
    public RectTransform Content;
    public GameObject PackArea;
    public RectTransform PackTrans;
    public RectTransform PackRectTrans;
    public Scrollbar scrollBar;
    /// <summary>
    /// One view per config entry, created in Awake; InitShopItem fills the first cardShopList.Count
    /// of them and hides the rest.
    /// </summary>
    public List<CardPack> PackList = new List<CardPack>();
    /// <summary>
    /// Packs that can still be bought, in sorted config order; packs whose limited count is used up
    /// are left out.
    /// </summary>
    private List<PackStruc> cardShopList = new List<PackStruc>();
    /// <summary>
    /// One page object per group of eight; CardPackList holds the slot views of all pages in order,
    /// so slot j belongs to page j / 8.
    /// </summary>
    private List<GameObject> PageCardPacks = new List<GameObject>();
    private List<CardPack> CardPackList = new List<CardPack>();
    private static PackShop _Instance;
    public RectTransform scrollRectTrans;
    private Vector3 m_pressDownPos = Vector3.zero;
    private Vector3 m_pressUpPos = Vector3.zero;
    public RectTransform tempTran;
    public GameObject m_leftBtn;
    public GameObject m_rightBtn;
    private float xValue;
    private bool m_isPress;
    private int m_pageIndex = 0;//当前页码
    private int m_maxPage = 0;//最大页码
    /// <summary>
    /// Counts the views in InitShopItem whose CardPack component is enabled.
    /// </summary>
    private int PackCount;//可以开的包数量

    public static PackShop Instance
    {
        get { return _Instance; }
    }


    /// <summary>
    /// 开包次数
    /// </summary>
    public static int 开包数量 = 0;

    private void Awake()
    {
        _Instance = this;
        _FragmentPackPrefab = CustomResources.GetPrefabByName("UI/UIFragmentPackForm");
        List<T_cardshopBean> list = SrcFactory.t_cardshopContainer.GetList;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = Instantiate(CardPackPrefab);
            obj.name = CardPackPrefab.name + i;
            CardPack pack = obj.GetComponent<CardPack>();
            obj.transform.SetParent(tempTran);
            obj.transform.localScale = Vector3.zero;
            PackList.Add(pack);
        }
        xValue = 700;

        // Sorts the list returned by GetList in place with PackSortFunc: unlocked packs first,
        // then ascending Id.
        list.Sort(new PackSortFunc());
        for (int i = 0; i < list.Count; i++)
        {
            // A pack is skipped only when it has a positive limit that PackTimes has reached, so
            // Num 3 with 3 opens is dropped, while Num -1 or 0 is always kept.
            if (list[i].Num > 0 && GameCenter.cardPackageSystem.PackTimes.ContainsKey(list[i].Id) && GameCenter.cardPackageSystem.PackTimes[list[i].Id] >= list[i].Num)
            {
                continue;
            }
            PackStruc pack = new PackStruc();
            GameCenter.cardPackageSystem.PackPayTimes.TryGetValue(list[i].Id, out pack.extractNum);
            pack.cardBean = list[i];
            cardShopList.Add(pack);
        }

        // Ceiling division by eight: 17 entries give 17 / 8 = 2 plus 1, so 3 pages, and 16 entries
        // give exactly 2.
        int x = list.Count % 8 == 0 ? 0 : 1;
        int pageIndex = list.Count / 8 + x;
        for (int i = 0; i < pageIndex; i++)
        {
            GameObject obj = GameObject.Instantiate(PackArea);
            PageCardPacks.Add(obj);
            obj.transform.SetParent(PackTrans);
            obj.transform.localScale = Vector3.one;
            Transform panel = PageCardPacks[i].transform.Find("PackRect");
            obj.SetActive(false);
            for (int j = 0; j < list.Count; j++)
            {
                // Slot j goes on page i when i * 8 <= j < (i + 1) * 8, so page 1 receives entries
                // 8 through 15.
                if (j >= i * 8 && j < (i + 1) * 8)
                {
                    GameObject os = Instantiate(CardPackPrefab);
                    os.transform.SetParent(panel);
                    os.transform.localScale = Vector3.one;
                    os.SetActive(false);
                    CardPack pack = os.GetComponent<CardPack>();
                    CardPackList.Add(pack);
                }
            }
        }
        //注册召唤后，卡院请求到数据以后刷新卡牌界面
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UICardPackage_Refresh, RefreshCardPackage);
    }

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UICardPackage_Refresh, RefreshCardPackage);
    }

    private void Update()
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
            // A release more than Screen.width / 20 to the right of the press goes back a page,
            // and one that far to the left goes forward; on a 1920-pixel-wide screen the threshold
            // is 96, and shorter drags do not page.
            if ((m_pressUpPos - m_pressDownPos).x > 0)
            {
                if((m_pressUpPos - m_pressDownPos).x > Screen.width/20)
                    onPageDown();
            }
            if ((m_pressUpPos - m_pressDownPos).x < 0)
            {
                if ((m_pressUpPos - m_pressDownPos).x < -Screen.width/20)
                    onPageUp();
            }
        }
    }

    private void Start()
    {
        if(UIGuideManagerForm.Instance != null && Player.PlayerData.GuideId == 33)
        {
            // During guide step 33, opens the detail panel for the pack with Id 1 as soon as the
            // shop starts.
            ShopControl.Instance.mPackShow.ShowPack(cardShopList.Find(s=>s.cardBean.Id==1));
        }
    }


    /// <summary>
    /// 初始化卡包列表
    /// </summary>
    public void InitShopItem()
    {
        PackCount = 0;
        int shopCount = cardShopList.Count;
        // Views are matched to cardShopList by index; each pack is also sent to the detail panel,
        // which ignores it unless that pack is the one shown.
        for (int i = 0; i < shopCount; i++)
        {
            CardPack pack = PackList[i];
            if (pack != null)
            {
                pack.RefreshPack(cardShopList[i]);
                ShopControl.Instance.mPackShow.RefreshPack(cardShopList[i]);
                pack.transform.localScale = Vector3.one;
                if (pack.enabled)
                {
                    PackCount++;
                }
            }
        }
        for (int i = shopCount; i < PackList.Count; i++)
        {
            CardPack pack = PackList[i];
            if (pack != null)
            {
                pack.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 刷新卡包
    /// </summary>
    public void RefreshCardPackage()
    {
        cardShopList.Clear();
        List<T_cardshopBean> list = SrcFactory.t_cardshopContainer.GetList;
        for (int i = 0; i < list.Count; i++)
        {
            // Packs at their limit stay out of the list but are still sent to the detail panel, so
            // an open panel showing that pack still refreshes its prices and buttons.
            if (list[i].Num > 0 && GameCenter.cardPackageSystem.PackTimes.ContainsKey(list[i].Id) && GameCenter.cardPackageSystem.PackTimes[list[i].Id] >= list[i].Num)
            {
                PackStruc pack = new PackStruc();
                GameCenter.cardPackageSystem.PackPayTimes.TryGetValue(list[i].Id, out pack.extractNum);
                pack.cardBean = list[i];
                ShopControl.Instance.mPackShow.RefreshPack(pack);
                continue;
            }
            PackStruc os = new PackStruc();
            GameCenter.cardPackageSystem.PackPayTimes.TryGetValue(list[i].Id, out os.extractNum);
            os.cardBean = list[i];
            cardShopList.Add(os);
        }
        InitShopItem();
        RefreshNewCard();
    }

    /// <summary>
    /// 依据页码刷新
    /// </summary>
    public void RefreshNewCard()
    {
        // Always returns to the first page; m_maxPage is the list size divided by eight, rounded
        // up.
        m_pageIndex = 0;
        PackArea.SetActive(false);
        int x = cardShopList.Count % 8 == 0 ? 0 : 1;
        m_maxPage = cardShopList.Count / 8 + x;
        for (int i = 0; i < PageCardPacks.Count; i++)
        {
            PageCardPacks[i].SetActive(false);
        }
        for (int i = 0; i < CardPackList.Count; i++)
        {
            CardPackList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_maxPage; i++)
        {
            PageCardPacks[i].SetActive(true);
            for (int j = 0; j < cardShopList.Count; j++)
            {
                if (j >= i * 8 && j < (i + 1) * 8)
                {
                    CardPackList[j].RefreshPack(cardShopList[j]);
                }
            }
        }
        m_leftBtn.SetActive(m_pageIndex > 0);
        m_rightBtn.SetActive(m_pageIndex < m_maxPage - 1);
        // Each page is 1180 units wide with an 80-unit offset, so page 0 sits at x 80 and page 2
        // at -2280.
        PackTrans.parent.parent.transform.localPosition = new Vector2(-m_pageIndex * 1180 + 80, -20);
      
    }

    private void onPageDown()
    {
        // Clamped at 0, so swiping right on the first page leaves the position unchanged.
        m_pageIndex--;
        if (m_pageIndex < 0)
        {
            m_pageIndex = 0;
        }
        PackTrans.parent.parent.transform.localPosition = new Vector2(-m_pageIndex * 1180 + 80, -20);
        m_leftBtn.SetActive(m_pageIndex > 0);
        m_rightBtn.SetActive(m_pageIndex < m_maxPage - 1);
    }

    private void onPageUp()
    {
        m_pageIndex++;
        // Clamped to the last page index, m_maxPage - 1.
        if (m_pageIndex > m_maxPage - 1)
        {
            m_pageIndex = m_maxPage - 1;
        }
        PackTrans.parent.parent.transform.localPosition = new Vector2(-m_pageIndex * 1180 + 80, -20);
        m_leftBtn.SetActive(m_pageIndex > 0);
        // The left arrow shows only past the first page, and the right arrow only before the last
        // page.
        m_rightBtn.SetActive(m_pageIndex < m_maxPage - 1);
    }



    private void OnEnable()
    {
    }

    IEnumerator RefreshPackRect()
    {
        // Waits 0.3 seconds, then snaps PackRectTrans back to x 0 while keeping its y.
        yield return new WaitForSeconds(0.3f);
        PackRectTrans.anchoredPosition = new Vector2(0, PackRectTrans.anchoredPosition.y);
    }

    public void NextOnClick()
    {
        onPageUp();
    }

    public void PreOnClick()
    {
        onPageDown();
    }

}

public class PackSortFunc : IComparer<T_cardshopBean>
{
    /// <summary>
    /// Nulls are handled first; otherwise unlocked packs sort before locked ones, and packs with
    /// the same unlock state are ordered by ascending Id, so an unlocked Id 7 comes before a locked
    /// Id 2.
    /// </summary>
    public int Compare(T_cardshopBean x, T_cardshopBean y)
    {
        if (x == null && y == null)
        {
            return 1;
        }
        else if (x == null)
        {
            return -1;
        }
        else if (y == null)
        {
            return 1;
        }
        if (Player.判断是否满足解锁条件(x.Unlock))    //如果已解锁
        {
            if (!Player.判断是否满足解锁条件(y.Unlock))    //y包没解锁
            {
                return -1;
            }
        }
        else//x包没解锁
        {
            if (Player.判断是否满足解锁条件(y.Unlock))
            {
                return 1;
            }
        }

        if (x.Id < y.Id)
        {
            return -1;
        }
        else if (x.Id > y.Id)
        {
            return 1;
        }

        return 0;
    }
}
