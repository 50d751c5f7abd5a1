/*
 * Shows one card of the open deck as a row and handles its pointer input. Refresh shows the name
 * coloured by rarity, the count, the cost, and art placed and scaled from per-card data. Holding
 * the pointer for over 0.15 s shows card details through MoveCardInfo. A mostly vertical drag is
 * passed to the deck list's ScrollRect when isCanDragVertical is set. Any other drag pulls one
 * copy out through MoveCardInfo: a single-copy row is reparented and follows the pointer, while a
 * multi-copy row shows one fewer and stays.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardInDeck : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public CardInfo cardInfo;
    public Text CardNameText;
    public Text CardNumText;
    public Text CardCostText;

    public Image CardIcon;//卡牌图标


    public Image CardLongImage;
    public Image CostRaceIcon;//花费种族图标

    #region 拖拽效果
    private bool isDragOutDeck;
    private bool isOutOfDeck;
    [HideInInspector]
    public VerticalLayoutGroup DeckGroup;
    /// <summary>
    /// Copied from CardControl.xdistance in Start. A dragged single card right of this x shows its
    /// texts and long image, and left of it hides them.
    /// </summary>
    private float xPos;
    private bool isSingleCard;//是否是单卡
    private bool isPress;
    private float pressTime;
    Vector3 pressCardPos;
    private bool isDragVertical;
    /// <summary>
    /// Static, so the setting is shared by every row.
    /// </summary>
    public static bool isCanDragVertical = false;
    public static bool isDragRight;
    ScrollRect scrollView;
    #endregion

    public Image selectIcon;

    public TweenScale selectTweenScale;

    public DG.Tweening.DOTweenAnimation mDoTween;

    private Vector3 cardScale = Vector3.one;

    void Awake()
    {
        // Captures the icon's prefab scale once, so Refresh scales from it and repeated refreshes
        // don't compound.
        cardScale = this.CardIcon.transform.localScale;
    }

    void Start()
    {
        selectIcon.enabled = false;
        scrollView = DeckGroup.transform.GetComponent<ScrollRect>();
        xPos = CardControl.Instance.xdistance;
    }

    public void Refresh(CardInfo card)
    {

        // A null argument keeps the previously assigned cardInfo.
        if (card != null)
        {

            cardInfo = card;

        }
        // A rarity outside these four cases leaves the name text unchanged.
        switch (cardInfo.dCardInfo.稀有度)
        {
            case 卡牌稀有度.普通:
                CardNameText.text = LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID);
                break;
            case 卡牌稀有度.稀有:
                CardNameText.text = UITool.添加颜色("12B5E8FF", LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID));
                break;
            case 卡牌稀有度.史诗:
                CardNameText.text = UITool.添加颜色("A64BDFFF", LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID));
                break;
            case 卡牌稀有度.传说:
                CardNameText.text = UITool.添加颜色("F98B00FF", LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID));
                break;
        }



        CardNumText.text = cardInfo.CardNum.ToString();

        CardCostText.text = cardInfo.dCardInfo.Cost + string.Empty;

        CardIcon.sprite = CustomResources.GetSpriteByName(cardInfo.dCardInfo.图片精灵);

        CardIcon.SetNativeSize();
        T_cardDateRateResolve cardResolve = SrcFactory.t_cardDateRateContainer.GetBean(cardInfo.dCardInfo.ID);
        //卡牌显示位置调整
        if (cardResolve != null)
        {
            // Shifts the per-card offset by -80 in x and multiplies the base scale by Long_card.
            // For example, a base scale of 1 with Long_card 1.2 gives 1.2 in x and y.
            CardIcon.transform.localPosition = new Vector2(cardResolve.Long_card_X - 80, cardResolve.Long_card_Y);
            CardIcon.transform.localScale = new Vector3(cardScale.x * cardResolve.Long_card, cardScale.y * cardResolve.Long_card, cardScale.z);
        }
        else
        {
            CardIcon.transform.localPosition = new Vector2(-80, 0);
            CardIcon.transform.localScale = cardScale;
        }
        // CostRaceIcon's sprite is chosen by the rarity's integer value, and CardLongImage's by
        // the race's integer value.
        CostRaceIcon.sprite = CustomResources.GetSpriteByName("UI/CardControl/card_q" + (int)cardInfo.dCardInfo.稀有度);
        CardLongImage.sprite = CustomResources.GetSpriteByName("UI/CardControl/dm_btn_race" + (int)cardInfo.dCardInfo.种族);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Once a drag has been judged vertical in OnBeginDrag, every move goes to the scroll view
        // instead.
        if (isDragVertical)
        {
            scrollView.OnDrag(eventData);
            return;
        }
        if (isSingleCard)
        {
            if (this.transform.position.x > xPos)
            {
                this.CardLongImage.enabled = true;
                this.CardNameText.enabled = true;
                this.CardNumText.enabled = true;
                this.CardCostText.enabled = true;
            }
            else
            {
                this.CardLongImage.enabled = false;
                this.CardNameText.enabled = false;
                this.CardNumText.enabled = false;
                this.CardCostText.enabled = false;
            }
            this.transform.position = Input.mousePosition;
        }
        isOutOfDeck = true;
        MoveCardInfo.Instance.OnDrag(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The ratio |dy/dx| exceeds 1 for mostly vertical motion. For example, a delta of (2,5)
        // gives 2.5. A zero dx with non-zero dy gives infinity and counts as vertical, and a zero
        // delta gives NaN and does not.
        float dragAmount = Mathf.Abs(eventData.delta.y / eventData.delta.x);
        if (isCanDragVertical && dragAmount > 1)
        {
            isDragVertical = true;
            scrollView.OnBeginDrag(eventData);
            return;
        }
        if (cardInfo != null)
        {
            if (MoveCardInfo.Instance != null)
            {
                MoveCardInfo.Instance.isCanDrag = true;
                if (cardInfo.CardNum == 1)
                {
                    isSingleCard = true;
                    // A single copy is moved out of the layout group, under CardControl's
                    // grandparent, so it can follow the pointer freely.
                    this.transform.SetParent(CardControl.Instance.transform.parent.parent);
                    this.transform.position = Input.mousePosition;
                    MoveCardInfo.Instance.isSingleCard = true;
                    MoveCardInfo.Instance.mCacheCardInDeck = this;
                }
                else
                {
                    // With several copies the row stays in place and shows one fewer while a copy
                    // is dragged.
                    this.CardNumText.text = (cardInfo.CardNum - 1).ToString();
                    MoveCardInfo.Instance.isSingleCard = false;
                    isSingleCard = false;
                }
                MoveCardInfo.Instance.isDragFromDeck = true;
                MoveCardInfo.Instance.Refresh(cardInfo);
                MoveCardInfo.Instance.DradDeck(this.transform.position);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragRight = false;
        if (isDragVertical)
        {
            scrollView.OnEndDrag(eventData);
            isDragVertical = false;
            return;
        }

        if (isOutOfDeck && !isDragOutDeck)
        {
            //拖拽后还原图片转态
            CardLongImage.enabled = true;
            CardNameText.enabled = true;
            CardNumText.enabled = true;
            CardCostText.enabled = true;
        }
        // The row goes back under DeckGroup, and a multi-copy row is deactivated.
        this.transform.SetParent(DeckGroup.transform);
        if (!isSingleCard)
        {
            this.gameObject.transform.gameObject.SetActive(false);
        }
        MoveCardInfo.Instance.OnEndDrag(eventData);
        // Resets the hold timer, so a drag doesn't also trigger the long-press popup.
        pressTime = 0;
    }

    private void Update()
    {
        if (isPress)
        {
            pressTime += Time.deltaTime;
        }
        // Once past 0.15 s, OnPress(true) is called every frame until pointer up or exit resets
        // the timer.
        if (pressTime > 0.15f)
        {
            OnPress(true);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPress = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPress = false;
        pressTime = 0;
        OnPress(false);
    }

    /// <summary>
    /// 按下卡牌后显示卡牌基本信息
    /// </summary>
    public void OnPress(bool b = false)
    {
        if (isPress)
        {
            selectIcon.enabled = true;
        }
        else
        {
            selectIcon.enabled = false;
        }
        // The details popup is placed 100 left of and 50 above the row.
        pressCardPos = new Vector3(transform.position.x - 100, transform.position.y + 50);
        MoveCardInfo.Instance.OnPressCard(cardInfo, pressCardPos, b);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPress = false;
        pressTime = 0;
        OnPress(false);
    }

    /// <summary>
    /// 保存卡组之后对应显示卡组的动画
    /// </summary>
    public void ShowDeckOnline()
    {
        // Started by name, so it can be found by that name later.
        StartCoroutine("ShowOnline");
    }

    private IEnumerator ShowOnline()
    {
        // After 0.2 s the selection tween replays from its start, and the highlight shows for 2 s.
        yield return new WaitForSeconds(0.2f);
        selectTweenScale.ResetToBeginning();
        selectTweenScale.enabled = true;
        selectTweenScale.PlayForward();
        selectIcon.enabled = true;
        yield return new WaitForSeconds(2f);
        selectIcon.enabled = false;
    }

    /// <summary>
    /// 打开卡组时对应的动画
    /// </summary>
    public void ShowDeck(int index)
    {
        // Staggers rows by 0.06 s from a 0.1 s base. For example, index 5 waits 0.4 s.
        mDoTween.delay = 0.1f + index * 0.06f;
        mDoTween.DOPlay();
    }

    /// <summary>
    /// 控制卡牌显示
    /// </summary>
    public void Show(bool b)
    {

        // Checks activeInHierarchy, so under an inactive parent a true value still calls
        // SetActive.
        if (this.gameObject.activeInHierarchy != b)
        {
            this.gameObject.SetActive(b);
        }
    }
}
