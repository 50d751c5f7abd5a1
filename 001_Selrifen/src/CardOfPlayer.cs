/*
 * Shows one owned card in the card list, with its count, its "new" marker and masks that block it
 * from being dragged into a deck. Awake creates a UICardCommonForm view under CardTran and sends
 * its click and drag events to this component. Refresh(CardInfo) must run before the Refresh
 * overload that takes a race list, because that overload reads cardInfo. That overload sets
 * isRaceLimit and isNumLimit, and the drag handlers pass events on to the shared MoveCardInfo only
 * while both are false and CardSystem.isInDeckFace is true. A first click or drag removes the card
 * from GameCenter.cardSystem.NewCardList and tells the server.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class CardOfPlayer : MonoBehaviour
{
    public GameObject CardMask;
    public GameObject NewCardBg;
    public GameObject RaceMask;
    public GameObject NumMask;
    /// <summary>
    /// Set by the race-list Refresh when a two-race filter leaves out this card's 种族; it blocks
    /// dragging.
    /// </summary>
    bool isRaceLimit = false;
    /// <summary>
    /// True only when CardNum is below 1; it blocks dragging and makes the count show in red.
    /// </summary>
    bool isNumLimit = false;
    public Transform CardTran;

    private UICardCommonForm UIUICardCommonForm;
    /// <summary>
    /// Copied from cardInfo in Refresh; ClickCard passes it to ShowCardDetail.
    /// </summary>
    int CardId;
    public CardInfo cardInfo;
    public Text CountText;

    void Awake()
    {
        // Awake wires the events, so the view exists before any Refresh(CardInfo) call reaches it.
        UIUICardCommonForm = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), CardTran).GetComponent<UICardCommonForm>();
        UIUICardCommonForm.AddOnClick(ClickCard);
        UIUICardCommonForm.AddOnBeginDrag(OnBeginDrag);
        UIUICardCommonForm.AddDrag(OnDrag);
        UIUICardCommonForm.AddOnEndDrag(OnEndDrag);
    }

    void Start()
    {

    }

    public void ClickCard()
    {
        if (NewCardBg.activeInHierarchy)
        {
            NewCardBg.SetActive(false);
        }

        // Remove returns true only if the ID was still listed, so the request is sent at most once
        // per new card.
        if (GameCenter.cardSystem.NewCardList.Remove(cardInfo.dCardInfo.ID))
        {
            ReqShowNewCardMessage Message = new ReqShowNewCardMessage();
            Message.CardId = cardInfo.dCardInfo.ID;
            Selrifen.NetWorker.Networker.Instance.SendMessage(Message, Message.GetId());
        }
        // While the guide form is open and GuideId is below 54, the click clears the new marker
        // but opens no detail view.
        if (UIGuideManagerForm.Instance != null && Player.PlayerData.GuideId < 54)
        {
            return;
        }
        GameMain.Instance.ShowCardDetail(CardId, transform.position);
    }

    public void Refresh(List<int> RaceList = null, int MaxNum = 0)
    {
        if (CardControl.Instance == null)
        {
            return;
        }
        // A list of exactly two races acts as a filter. Example: RaceList {1,3} and card 种族 2 sets
        // isRaceLimit and shows the race mask. A null list or any other count clears the limit.
        if (RaceList != null && RaceList.Count == 2)
        {
            if (!RaceList.Contains((int)cardInfo.dCardInfo.种族))
            {
                isRaceLimit = true;
                if (RaceMask != null)
                {
                    CardMask.SetActive(true);
                    RaceMask.SetActive(true);
                    NumMask.SetActive(false);
                }
            }
            else
            {
                isRaceLimit = false;
                if (NumMask != null)
                {
                    CardMask.SetActive(false);
                }
            }
        }
        else
        {
            isRaceLimit = false;
            CardMask.SetActive(false);
        }

        // This check runs after the race check and can override its masks. For CardNum 0, NumMask
        // replaces RaceMask and "x0" is drawn in red. For CardNum 1 or more, only NumMask is
        // hidden.
        if (cardInfo.CardNum < 2)
        {
            if (cardInfo.CardNum < 1)
            {
                CardMask.SetActive(true);
                RaceMask.SetActive(false);
                NumMask.SetActive(true);
                isNumLimit = true;
            }
            else
            {
                NumMask.SetActive(false);
                isNumLimit = false;
            }
        }
        else
        {
            NumMask.SetActive(false);
            isNumLimit = false;
        }

        if (isNumLimit)
        {
            CountText.text = UITool.添加颜色("e60012", "x0");
        }
        else
        {
            CountText.text = "x" + cardInfo.CardNum.ToString();
        }


        CardId = cardInfo.dCardInfo.ID;
        if (GameCenter.cardSystem.NewCardList.Contains(cardInfo.dCardInfo.ID))
        {
            NewCardBg.SetActive(true);
        }
        else
        {
            NewCardBg.SetActive(false);
        }
    }

    /// <summary>
    /// Passes the card to the view and keeps it for the race-list Refresh and the drag handlers.
    /// </summary>
    public void Refresh(CardInfo card)
    {
        UIUICardCommonForm.Refresh(card);
        cardInfo = card;
    }

    public void OnDrag(BaseEventData eventData)
    {
        PointerEventData pd = eventData as PointerEventData;
        if (CardSystem.isInDeckFace && !isRaceLimit && !isNumLimit)
        {
            MoveCardInfo.Instance.OnDrag(pd);
        }
    }
    public void OnBeginDrag(BaseEventData eventData)
    {
        // isCanDrag is set before the limit checks, so a blocked card still sets it.
        MoveCardInfo.Instance.isCanDrag = true;
        if (GameCenter.cardSystem.NewCardList.Remove(cardInfo.dCardInfo.ID))
        {
            ReqShowNewCardMessage Message = new ReqShowNewCardMessage();
            Message.CardId = cardInfo.dCardInfo.ID;
            Selrifen.NetWorker.Networker.Instance.SendMessage(Message, Message.GetId());
        }
        if (isRaceLimit)
        {
            return;
        }
        if (isNumLimit)
        {
            return;
        }
        if (CardSystem.isInDeckFace && !isRaceLimit && !isNumLimit)
        {
            MoveCardInfo.Instance.DragCard(transform.position);
            MoveCardInfo.Instance.isDragFromDeck = false;
            MoveCardInfo.Instance.isSingleCard = false;
            if (cardInfo != null)
            {
                MoveCardInfo.Instance.Refresh(cardInfo);
                // While the card is dragged, the count shows one fewer, for example 3 becomes
                // "x2". Nothing here sets it back.
                CountText.text = "x" + (cardInfo.CardNum - 1);
            }
        }
    }

    public void OnEndDrag(BaseEventData eventData)
    {
        if (CardSystem.isInDeckFace && !isRaceLimit && !isNumLimit)
        {
            PointerEventData pd = eventData as PointerEventData;
            MoveCardInfo.Instance.OnEndDrag(pd);
        }
    }

    public void Show(bool b)
    {
        // Calls SetActive only when the hierarchy state differs from the request.
        if (gameObject.activeInHierarchy != b)
        {
            gameObject.SetActive(b);
        }
    }
}
