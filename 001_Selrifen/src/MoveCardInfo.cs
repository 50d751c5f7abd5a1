/*
 * Drives the card proxy that follows the pointer on the deck-building screen. While dragging, the
 * proxy's x position compared with xPos decides whether the large card view (UIUICardCommonForm)
 * or the in-deck strip (CardInDeckTrans) is visible. When the drag ends right of xPos, a
 * collection card is added through CardControl, or the deck is redisplayed if the card came from
 * the deck. When it ends at or left of xPos, a card dragged from the deck is removed and all cards
 * are refreshed. OnPressCard shows the large view at its start position, Refresh fills the strip
 * from a CardInfo, and isCanDrag, isShowTweenFinsh and GlassMask gate the drag events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MoveCardInfo : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler {

    private UICardCommonForm UIUICardCommonForm;

    public CardInfo cardInfo;

    public Transform CardTrans;

    public Transform CardInDeckTrans;


    public Text CardNameText;

    public Text CardCostText;

    public Image CardRaceIcon;

    public Image CardIcon;
    /// <summary>
    /// 长条的卡片
    /// </summary>
    public Image LongImage;

    /// <summary>
    /// 是否显示卡牌详情
    /// </summary>
    public bool isShowBigCard;

    [HideInInspector]
    public CardInDeck mCacheCardInDeck;

    /// <summary>
    /// 是否从卡组中删除
    /// </summary>
    public bool isDragFromDeck;

    /// <summary>
    /// 卡片碰撞坐标
    /// </summary>
    public float xPos;

    public bool isSingleCard;

    /// <summary>
    /// 卡堆遮罩
    /// </summary>
    public GameObject GlassMask;

    /// <summary>
    /// 按住选项
    /// </summary>
    private bool isPressing;

    public bool isShowTweenFinsh = true;

    public bool isCanDrag;

    private Vector3 mCardPos = new Vector3();

    public Vector2 tweenPos = new Vector2();

    private Vector3 screenOffset = new Vector3();

    private Vector3 screenScale = new Vector3();

    /// <summary>
    /// Returns the component stored by Awake, so the most recently awakened MoveCardInfo wins;
    /// before any Awake it falls back to constructing one with new.
    /// </summary>
    public static MoveCardInfo Instance
    {
        get
        {
            if(_Instance == null)
            {
                _Instance = new MoveCardInfo();
            }
            return _Instance;
        }
    }

    private static MoveCardInfo _Instance;


    private bool isColidering;



    private Vector3 cardScale = Vector3.one;

    void Awake()
    {
        // Captured before Refresh touches the icon, so Refresh multiplies the table scale against
        // the prefab's own scale instead of compounding it on every call.
        cardScale = CardIcon.transform.localScale;
        _Instance = this;
        
        UIUICardCommonForm = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), CardTrans).GetComponent<UICardCommonForm>();

        Vector2 referenceResolution = GameMain.Instance.GameMainCanvasObj.GetComponent<CanvasScaler>().referenceResolution;
        //屏幕分辨率
        screenOffset = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        //与缩放比
        screenScale = new Vector3(referenceResolution.x / Screen.width, referenceResolution.y / Screen.height, 0);
    }

    void Start()
    {
        // Cached once so OnPressCard can put the large card back where it started after drags have
        // moved CardTrans.
        mCardPos = CardTrans.position;
        tweenPos = CardTrans.localPosition;
        // Boundary between the collection side (at or left of xPos) and the deck side (right of
        // it), used by both OnDrag and OnEndDrag.
        xPos = CardControl.Instance.xdistance;
        Debug.Log((CardControl.Instance.xdistance + Screen.width / 2) * GameMain.Instance.GameMainCanvasObj.transform.localScale.x);
        GlassMask.SetActive(false);
        UIUICardCommonForm.gameObject.SetActive(false);
    }

    public bool isClickCarding;
    public void OnDrag(PointerEventData eventData)
    {
        if (!CardSystem.isInDeckFace || GlassMask.activeInHierarchy)
        {
            return;
        }
        if (!isCanDrag) return;
        // Kept so OnApplicationFocus can finish a drag that a focus change interrupted.
        mEventData = eventData;
        // The proxy, the large card and the deck strip all follow the same converted mouse point,
        // so whichever one is visible stays under the pointer.
        transform.position = Vector3.Scale(Vector3.Scale(Input.mousePosition - screenOffset, GameMain.Instance.GameMainCanvasObj.transform.localScale), screenScale);
        CardTrans.position = Vector3.Scale(Vector3.Scale(Input.mousePosition - screenOffset, GameMain.Instance.GameMainCanvasObj.transform.localScale), screenScale);

        CardInDeckTrans.position = Vector3.Scale(Vector3.Scale(Input.mousePosition - screenOffset, GameMain.Instance.GameMainCanvasObj.transform.localScale), screenScale);
        if (cardInfo != null)
        {
            // When the proxy returns to the collection side while a deck entry is highlighted,
            // that entry's strip goes back to white and the reference is dropped, so the reset
            // happens only once.
            if (transform.position.x <= xPos && isColidering)
            {
                mCacheCardInDeck.CardLongImage.color = Color.white;
                mCacheCardInDeck = null;
                isColidering = false;

            }
            // The deck side shows the strip and hides the large card; the collection side does the
            // reverse and clears CardControl's deck scroll flag.
            if (transform.position.x > xPos)
            {
                if (!CardInDeckTrans.gameObject.activeInHierarchy)
                {
                    CardInDeckTrans.gameObject.SetActive(true);
                }

                if (UIUICardCommonForm.gameObject.activeInHierarchy)
                {
                    UIUICardCommonForm.gameObject.SetActive(false);
                }
            }
            else
            {
                CardControl.Instance.isDeckInfoScroll = false;
                if (!UIUICardCommonForm.gameObject.activeInHierarchy)
                {
                    UIUICardCommonForm.gameObject.SetActive(true);
                }

                if (CardInDeckTrans.gameObject.activeInHierarchy)
                {
                    CardInDeckTrans.gameObject.SetActive(false);
                }
            }
        }
    }

    public void DragCard(Vector3 iniPosition)
    {
        CardTrans.position = Vector3.Scale(Vector3.Scale(Input.mousePosition - screenOffset, GameMain.Instance.GameMainCanvasObj.transform.localScale), screenScale);
        UIUICardCommonForm.gameObject.SetActive(true);
    }

    public void DradDeck(Vector3 iniPosition)
    {
        CardInDeckTrans.position = Vector3.Scale(Vector3.Scale(Input.mousePosition - screenOffset, GameMain.Instance.GameMainCanvasObj.transform.localScale), screenScale);

        if (isSingleCard)
        {

            // A single card only moves the strip and keeps it hidden.
            CardInDeckTrans.gameObject.SetActive(false);
            return;
        }
        CardInDeckTrans.gameObject.SetActive(true);
    }

    // 结束拖拽
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!CardSystem.isInDeckFace || !isShowTweenFinsh) return;
        // Cleared on every accepted drop, so later OnDrag calls do nothing until isCanDrag is set
        // again.
        isCanDrag = false;
        UIUICardCommonForm.gameObject.SetActive(false);
        GlassMask.SetActive(false);
        CardControl.Instance.isDeckInfoScroll = false;
        // Every view is hidden before the null check, so even a drop with no card leaves no proxy
        // on screen.
        CardInDeckTrans.gameObject.SetActive(false);

        if (cardInfo == null)
        {
            return;
        }

        if (transform.position.x > xPos)
        {
            if (!isDragFromDeck)
            {
                //点击添加卡牌
                if (GameCenter.cardSystem.deckCardNum < CardSystem.DeckMaxNum)
                {
                    CardControl.Instance.SelectCardOnClick(cardInfo);
                }
                else if (GameCenter.cardSystem.deckCardNum == CardSystem.DeckMaxNum)
                {
                    MessageBox.ShowMessage("提示", "套牌张数已满");
                    CardControl.Instance.RefreshCardAll(false);
                }
            }
            else
            {
                // A deck card dropped back on the deck side only redisplays the deck, passing -1.
                DeckDetail.Instance.RefreshDeckShow(-1);
            }
        }
        else if (transform.position.x <= xPos|| transform.position.x>Screen.width*0.92f)
        {
            if (isDragFromDeck)
            {
                // Only cards that came from the deck are removed by ID; collection cards dropped
                // here just trigger the refresh.
                GameCenter.cardSystem.RemoveCard(cardInfo.dCardInfo.ID);
            }
            CardControl.Instance.RefreshCardAll(false);
        }
    }


    // 开始拖动卡
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!CardSystem.isInDeckFace || !isShowTweenFinsh|| GlassMask.activeInHierarchy)
        {
            return;
        }
        // Resets a scale that a press or tween may have changed, so the dragged card shows at
        // normal size.
        CardTrans.localScale = Vector3.one;
        CardTrans.position = Vector3.Scale(Vector3.Scale(Input.mousePosition - screenOffset, GameMain.Instance.GameMainCanvasObj.transform.localScale), screenScale);
        CardInDeckTrans.position = Vector3.Scale(Vector3.Scale(Input.mousePosition - screenOffset, GameMain.Instance.GameMainCanvasObj.transform.localScale), screenScale);
    }

    public void OnPressCard(CardInfo card, Vector3 position, bool b = false)
    {
        // A press is shown only once any show tween has finished; otherwise the call falls through
        // to the hiding branch.
        if (b&&isShowTweenFinsh)
        {
            // The isPressing guard means repeated calls during one press refresh and reposition
            // the large card only once.
            if (!isPressing)
            {
                cardInfo = card;
                UIUICardCommonForm.Refresh(card);
                CardTrans.localScale = Vector3.one;
                CardTrans.position = mCardPos;
                UIUICardCommonForm.gameObject.SetActive(true);
                isPressing = true;
            }
        }
        else
        {
            CardTrans.localScale = Vector3.one;
            UIUICardCommonForm.gameObject.SetActive(false);
            GlassMask.SetActive(false);
            isPressing = false;
        }
    }

    public void Refresh(CardInfo card)
    {
        cardInfo = card;
        UIUICardCommonForm.Refresh(cardInfo);
        // The display name is looked up by the key "Name" followed by the card ID, e.g.
        // "Name1005".
        CardNameText.text = LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID);
        CardCostText.text =  cardInfo.dCardInfo.Cost + "";

        CardRaceIcon.sprite = CustomResources.GetSpriteByName("UI/Common/minicardcolor_phyle_" + (int)cardInfo.dCardInfo.种族);

        //图片精灵
        CardIcon.sprite = CustomResources.GetSpriteByName(cardInfo.dCardInfo.图片精灵);
        CardIcon.SetNativeSize();

        LongImage.sprite = CustomResources.GetSpriteByName("UI/CardControl/dm_btn_race" + (int)cardInfo.dCardInfo.种族);
        CardCostText.text = cardInfo.dCardInfo.Cost + "";
        CardIcon.sprite = CustomResources.GetSpriteByName(cardInfo.dCardInfo.图片精灵);
        CardIcon.SetNativeSize();
        // An entry in the per-card table offsets and scales the icon. With Long_card 1.2 and a
        // prefab scale of (1,1,1), the icon becomes (1.2,1.2,1) at (Long_card_X - 80,
        // Long_card_Y).
        T_cardDateRateResolve tcdr = SrcFactory.t_cardDateRateContainer.GetBean(cardInfo.dCardInfo.ID);
        if (tcdr != null)
        {
            CardIcon.transform.localPosition = new Vector2(tcdr.Long_card_X - 80, tcdr.Long_card_Y);
            CardIcon.transform.localScale = new Vector3(cardScale.x * tcdr.Long_card, cardScale.y * tcdr.Long_card, cardScale.z);
        }
        else
        {
            // Without an entry the position and the prefab scale are restored.
            CardIcon.transform.localPosition = new Vector2(-80, 0);
            CardIcon.transform.localScale = cardScale;
        }


        // This replaces the race sprite set earlier, so the final CardRaceIcon sprite depends on
        // rarity.
        CardRaceIcon.sprite = CustomResources.GetSpriteByName("UI/CardControl/card_q" + (int)cardInfo.dCardInfo.稀有度);
        LongImage.sprite = CustomResources.GetSpriteByName("UI/CardControl/dm_btn_race" + (int)cardInfo.dCardInfo.种族);
    }
    bool isOnFous = false;
    /// <summary>
    /// isOnFous flips on every focus callback. Starting from false, every second callback ends the
    /// drag with the stored event data, and only while the large card is visible.
    /// </summary>
    void OnApplicationFocus()
    {

        if (isOnFous && UIUICardCommonForm.gameObject.activeInHierarchy)
        {
            OnEndDrag(mEventData);
        }
        isOnFous = !isOnFous;


    }

    private PointerEventData mEventData;
}
