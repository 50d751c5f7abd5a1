/*
 * Holds the player's card collection view and the deck being edited, and handles the server
 * requests and callbacks for creating, deleting, renaming, copying and saving decks.
 * RefreshCardCount turns HaveCardList into cardOfPlayer, which RefreshCardAll filters and sorts
 * into cardDisplayList for paging. The deck being edited is deckInfo at deckIndex in
 * Player.PlayerData.DeckList. cardInDeck is its raw id list and cardInfoInDeck is the same list
 * grouped with counts, so ShowDeck or OnResCreateCardGroup must set deckInfo before AddCard or
 * RemoveCard run. displayDeckList holds the on-screen deck objects, indexed in step with DeckList.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CardSystem
{
    public bool isSaving = true;
    //检测是否正在保存
    private bool IsSaving
    {
        get { return isSaving; }
        set {
            isSaving = value;
        }
    }
    public List<int> NewCardList = new List<int>();
    public List<int> NewCardListFive = new List<int>();
    /// <summary>
    /// Most cards a deck can hold; AddCard and SelectCardToDeck stop at this count.
    /// </summary>
    public const int DeckMaxNum = 30;
    /// <summary>
    /// Cards per page, used by GetPageMax and GetCardOnPage.
    /// </summary>
    public const int CardRowNum = 8;
    public const int MaxRaceNum = 2;

    //套牌类
    public List<Deck> displayDeckList = new List<Deck>();

    /// <summary>
    /// Counts copies of each owned id, capped at 3: an id listed 5 times in HaveCardList ends with
    /// HasNum 3. cardID tells whether a CardInfo already exists for an id, so each id gets only one
    /// entry.
    /// </summary>
    public void RefreshCardCount() //初始化界面卡牌默认数量
    {
        cardID.Clear();
        cardOfPlayer.Clear();
        for (int i = 0; i < cardAllList.Count; i++)
        {
            if (cardID.Contains(cardAllList[i]))
            {
                CardInfo card = cardOfPlayer.Find(s => s.GetCardID() == cardAllList[i]);
                if (card.HasNum < 3)
                {
                    card.HasNum++;
                }
            }
            else
            {
                CardInfo card = UITool.GetCardInfo(DBtools.GetCardMod((int)cardAllList[i]));
                card.HasNum = 1;
                cardID.Add(card.GetCardID());
                cardOfPlayer.Add(card);
            }
        }
    }
    //是否为保存卡组后状态
    public bool isNotSaveCopy = false;
    private List<套牌> PlayerDeckList { get { return Player.PlayerData.DeckList; } }
    private List<int> cardAllList { get { return Player.PlayerData.HaveCardList; } }

    public void ClearNewCardListFive()
    {
        NewCardListFive.Clear();
    }

    public void InitUICard()
    {
    }

    /// <summary>
    /// 返回可显示的卡组展示数量
    /// </summary>
    /// <returns></returns>
    public int GetDisplayDeckCount()
    {
        return displayDeckList.Count;
    }

    /// <summary>
    /// 添加卡组展示对象
    /// </summary>
    /// <param name="item"></param>
    public void AddDisplayDeckList(Deck item)
    {
        displayDeckList.Add(item);
    }

    /// <summary>
    /// 移除持有卡组展示对象
    /// </summary>
    /// <param name="index">Index.</param>
    public void RemoveDisplayDeckList(int index)
    {
        // Out-of-range indices are ignored. The deck is removed from the list and its GameObject
        // is destroyed.
        if (index < displayDeckList.Count)
        {
            Deck deck = displayDeckList[index];
            displayDeckList.Remove(deck);
            GameObject.Destroy(deck.gameObject);
        }
    }


    /// <summary>
    /// 设置展示卡组名称
    /// </summary>
    /// <param name="groupId"></param>
    /// <param name="name"></param>
    public void SetDeckInfo(long groupId, string name)
    {
        for (int i = 0; i < displayDeckList.Count; i++)
        {
            if (displayDeckList[i].GroupID == groupId)
            {
                displayDeckList[i].DeckNameText.text = name;
            }
        }
    }

    /// <summary>
    /// 卡组进入界面前戏
    /// </summary>
    /// <param name="delay"></param>
    public void PlayAdmissionTween(float delay)
    {
        // Staggers the decks by 0.05 s each. With delay 0.2, the deck at index 3 starts after 0.35
        // s. Rewind followed by Restart replays each tween from its start.
        for (int i = 0; i < displayDeckList.Count; i++)
        {
            var tween = displayDeckList[i].getTween();
            tween.SetDelay(i * .05f + delay);
            tween.Rewind(true);
            tween.Restart(true);
            tween.PlayForward();
        }
    }


    //刷新卡组数据
    public void RefreshDeck(int index, 套牌 item)
    {
        if (index >= displayDeckList.Count)
        {
            return;
        }
        displayDeckList[index].RefreshDeck(index, item);
    }

    /// <summary>
    /// Returns 0 when the index is past the end of the list.
    /// </summary>
    public long GetDisplayDeckID(int index)
    {
        if (index >= displayDeckList.Count)
        {
            return 0;
        }
        return displayDeckList[index].GroupID;
    }
    public void SelectCardToDeck(int CardId)
    {
        // DeckDetail.DeckNum is checked first; the card must also have a free copy left (CardNum
        // at least 1) before AddCard runs.
        if (DeckDetail.DeckNum >= DeckMaxNum)
        {
            return;
        }
        CardInfo card = cardDisplayList.Find(s => s.GetCardID() == CardId);
        if (card.CardNum < 1)
        { return; }
        card.CardNum--;
        AddCard(CardId);
    }

    /// <summary>
    /// 当前显示的卡牌列表
    /// </summary>
    List<CardInfo> cardDisplayList = new List<CardInfo>();
    List<CardInfo> cardOfPlayer = new List<CardInfo>();
    HashSet<int> cardID = new HashSet<int>();
    /// <summary>
    /// 隐藏普通卡牌
    /// </summary>
    public bool isHideOrdinaryCard = false;
    /// <summary>
    /// 施法对象
    /// </summary>
    public bool isSeletMagic = false;
    /// <summary>
    /// 召唤对象
    /// </summary>
    public bool isSeletMonster = false;
    public List<CardInfo> RefreshCardAll(bool isfirst = false)
    {
        // Starts from the same list object as cardOfPlayer, so resetting CardNum to HasNum changes
        // the shared CardInfo objects. Each FindAll then swaps in a new filtered list.
        cardDisplayList = cardOfPlayer;

        for (int i = 0; i < cardDisplayList.Count; i++)
        {
            cardDisplayList[i].CardNum = cardDisplayList[i].HasNum;
        }
        if (isHideOrdinaryCard)
        {
            cardDisplayList = cardDisplayList.FindAll(s => (int)s.dCardInfo.稀有度 > 0);
        }
        // The type filter applies only when exactly one of the monster and magic flags is set;
        // with both or neither, all types are kept.
        if (!isSeletMagic && isSeletMonster)
        {
            cardDisplayList = cardDisplayList.FindAll(s => s.dCardInfo.类型 == 卡牌类型.单位);
        }
        else if (!isSeletMonster && isSeletMagic)
        {
            cardDisplayList = cardDisplayList.FindAll(s => s.dCardInfo.类型 == 卡牌类型.辅助);
        }
        // In the deck editor, each copy already in the deck lowers that card's free count by one.
        if (isInDeckFace)
        {
            for (int i = 0; i < cardInDeck.Count; i++)
            {
                var tmp = cardDisplayList.Find(s => s.GetCardID() == cardInDeck[i]);
                if (tmp != null)
                {
                    tmp.CardNum--;
                }
            }
        }



        // ManaCache -1 means no cost filter. 6 keeps cost 6 and above, 1 keeps cost 1 and below,
        // and any other value keeps only that exact cost.
        if (ManaCache != -1)
        {
            cardDisplayList = cardDisplayList.FindAll(s =>
            {
                if (ManaCache == 6 && s.dCardInfo.Cost >= 6)
                {
                    return true;
                }
                if (ManaCache == 1 && s.dCardInfo.Cost <= 1)
                {
                    return true;
                }
                if (ManaCache == -1)
                {
                    return true;
                }
                if (ManaCache == s.dCardInfo.Cost)
                {
                    return true;
                }
                return false;
            });
        }


        // RaceCache -1 means no race filter; otherwise only cards whose race equals it are kept.
        if (RaceCache != -1)
        {
            cardDisplayList = cardDisplayList.FindAll(s =>
            {
                if (RaceCache == (int)s.dCardInfo.种族)
                {
                    return true;
                }
                return false;
            });
        }

        cardDisplayList.Sort(new CardSortFunc());
        return cardDisplayList;
    }
    /// <summary>
    /// 获取最大页数
    /// </summary>
    /// <returns></returns>

    public int GetPageMax()
    {
        // Rounds up and never returns less than 1: 17 cards give 2 + 1 + 0 = 3 pages, 16 give 2,
        // and 0 give 1.
        return cardDisplayList.Count / CardRowNum + (cardDisplayList.Count % CardRowNum == 0 ? 0 : 1) + (cardDisplayList.Count == 0 ? 1 : 0);
    }

    /// <summary>
    /// 获取某页某个卡牌
    /// </summary>
    /// <param name="pageNow"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public CardInfo GetCardOnPage(int pageNow, int index)
    {
        // pageNow starts at 1. Page 2, slot 3 maps to position (2 - 1) * 8 + 3 = 11. Positions
        // past the end return null.
        if (cardDisplayList.Count > (pageNow - 1) * CardRowNum + index)
        {
            var card = cardDisplayList[(pageNow - 1) * CardRowNum + index];
            if (deckInfo != null && cardInDeck != null && cardInDeck.Exists(s => s == card.GetCardID()))
            {
                int tmp = cardInDeck.FindAll(s => s == card.GetCardID()).Count;
                // Recomputes the free count as owned copies minus copies in the current deck.
                card.CardNum = card.HasNum - cardInDeck.FindAll(s => s == card.GetCardID()).Count;
            }
            return card;
        }
        return null;
    }
    /// <summary>
   /// 卡组信息
   /// </summary>
    public 套牌 deckInfo;
    public int deckIndex;
    public bool isCopy = false;
    /// <summary>
    /// Gives 0 when no deck is selected, without reading cardInDeck.
    /// </summary>
    public int deckCardNum
    {
        get
        {
            return deckInfo != null ? cardInDeck.Count : 0;
        }
    }
    /// <summary>
    /// Reads deckInfo.Deck directly, so any use needs deckInfo set.
    /// </summary>
    List<int> cardInDeck
    {
        get { return deckInfo.Deck; }
    }
    /// <summary>
    /// Races present in the deck being edited, in the order they are added. It is static and shared
    /// with BuildDeck and CardControlTool.
    /// </summary>
    public static List<int> RaceIndex = new List<int>();
    public static bool isInDeckFace = false;
    public List<int> GetCardList()
    {
        return cardInDeck;
    }
    //组建具体卡牌信息 根据id
    public List<CardInfo> cardInfoInDeck = new List<CardInfo>();
    /// <summary>
    /// Cost and race filters for RefreshCardAll; -1 turns a filter off.
    /// </summary>
    public int ManaCache = -1;
    public int RaceCache = -1;
    public Vector3 CardFromDeckTran;
    public Vector3 CardofPlayerTran;
    /// <summary>
    /// Sorting the ids puts duplicates next to each other, so every repeat of an id bumps the last
    /// grouped entry instead of making a new one. For example, [5,3,5] becomes [3,5,5], which gives
    /// 3 with one copy and 5 with two. RaceIndex is rebuilt from scratch and holds at most two
    /// distinct races. The recomputed deck is then written back to DeckList[deckIndex].
    /// </summary>
    public void RefreshCardInfo()
    {
        if (deckInfo == null || deckInfo.Deck == null)
        {
            return;
        }
        DeckTools.重算套牌(deckInfo);
        cardInfoInDeck.Clear();
        deckInfo.Deck.Sort();
        RaceIndex.Clear();
        int indx = 0;
        for (int i = 0; i < deckInfo.Deck.Count; i++)
        {
            if (i > 0 && cardInfoInDeck[indx - 1].GetCardID() == deckInfo.Deck[i])
            {
                cardInfoInDeck[indx - 1].CardNum++;
            }
            else
            {
                var card = UITool.GetCardInfo(DBtools.GetCardMod(deckInfo.Deck[i]));
                card.CardNum++;
                cardInfoInDeck.Add(card);
                indx++;
                if (RaceIndex.Count < 2 && !RaceIndex.Contains((int)card.GetCardRace()))
                {
                    RaceIndex.Add((int)card.GetCardRace());
                }
            }
        }
        cardInfoInDeck.Sort(new CardSortFunc());
        Player.PlayerData.DeckList[deckIndex] = deckInfo;
    }


    /// <summary>
    /// Rejects ids of 0 or below and a full deck. A repeated id bumps the grouped count; a new id
    /// adds a CardInfo and records its race if it is not in RaceIndex yet. The raw id is appended
    /// last, then the deck is recomputed and the detail view refreshed.
    /// </summary>
    public void AddCard(int id) //添加卡牌
    {
        if (cardInDeck == null)
        {
            deckInfo.Deck = new List<int>();
        }
        if (id <= 0 || cardInDeck.Count >= DeckMaxNum)
        {
            return;
        }
        if (cardInDeck.Contains(id))
        {
            cardInfoInDeck.Find(s => s.GetCardID() == id).CardNum++;
        }
        else
        {
            CardInfo card = UITool.GetCardInfo(DBtools.GetCardMod(id));
            card.CardNum = 1;
            cardInfoInDeck.Add(card);
            if (!RaceIndex.Contains((int)card.GetCardRace()))
            {
                RaceIndex.Add((int)card.GetCardRace());
            }
        }
        cardInDeck.Add(id);
        DeckTools.重算套牌(deckInfo);
        DeckDetail.Instance.RefreshDeckShow(id);
    }

    /// <summary>
    /// 建立套牌
    /// </summary>
    public void BuildDeck()
    {
        // Three cases: a missing or empty deck is built from scratch with RaceIndex, a partial
        // deck is completed, and a full deck is passed to ChangeDeck. In every case the result
        // replaces deckInfo.Deck.
        if (deckInfo == null || deckInfo.Deck == null || deckInfo.Deck.Count == 0)
        {
            if (deckInfo == null)
            {
                deckInfo = new 套牌();
            }
            if (deckInfo.Deck == null)
            {
                deckInfo.Deck = new List<int>();
            }
            deckInfo.Deck = CardControlTool.BuildDeck(RaceIndex);
        }
        else if (deckInfo.Deck.Count < DeckMaxNum)
        {
            deckInfo.Deck = CardControlTool.AddDeckFinish(cardInDeck, RaceIndex);
        }
        else
        {
            deckInfo.Deck = CardControlTool.ChangeDeck(cardInDeck, RaceIndex);
        }
    }


    /// <summary>
    /// List.Remove drops only one copy of the id, which matches decrementing the grouped count by
    /// one.
    /// </summary>
    public void RemoveCard(int id)  //去除卡牌
    {
        if (id <= 0 || cardInDeck.Count <= 0)
        {
            return;
        }

        var card = cardInfoInDeck.Find(s => s.GetCardID() == id);
        if (card.CardNum > 1)
        {
            card.CardNum--;
        }
        else
        {
            cardInfoInDeck.Remove(card);
        }
        cardInDeck.Remove(id);
        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.拖出卡牌);
        }
        DeckTools.重算套牌(deckInfo);
        DeckDetail.Instance.RefreshDeckShow();
    }
    /// <summary>
    /// Deletes every copy of every card whose race is RaceIndex[index]. RefreshCardInfo then
    /// rebuilds the grouped list and RaceIndex from what remains, before the views refresh.
    /// </summary>
    public void RemoveDeckRace(int index)
    {
        for (int i = 0; i < cardInfoInDeck.Count; i++)
        {
            if ((int)cardInfoInDeck[i].GetCardRace() == RaceIndex[index])
            {
                deckInfo.Deck.RemoveAll(s => s == cardInfoInDeck[i].GetCardID());
            }
        }
        Player.PlayerData.DeckList[deckIndex] = deckInfo;
        RefreshCardInfo();
        DeckDetail.Instance.Refresh(deckInfo);
        DeckDetail.Instance.RaceRemoveFromDeck();
        CardControl.Instance.RefreshCardAll();
    }


    public void ShowDeck(int DeckIndex)
    {
        // deckIndex is set even when out of range; the deck is loaded and shown only for a valid
        // index.
        deckIndex = DeckIndex;
        if (DeckIndex < Player.PlayerData.DeckList.Count)
        {
            deckInfo = Player.PlayerData.DeckList[DeckIndex];
            RefreshCardInfo();
            DeckDetail.Instance.Refresh(deckInfo);
        }
    }
    [HideInInspector]
    public bool isGetAddDeckCallback = true;
    /// <summary>
    /// 请求创建套牌
    /// </summary>
    public void OnReqCreateCardGroup()
    {
        // The flag blocks repeated create requests until OnResCreateCardGroup sets it back to
        // true.
        if (isGetAddDeckCallback)
        {
            isGetAddDeckCallback = false;
            ReqCreateCardGroupMessage msg = new ReqCreateCardGroupMessage();
            Networker.Instance.SendMessage(msg, msg.GetId());
            MessageTipControl.Instance.BeginLoading();
        }
    }

    /// <summary>
    /// 请求创建套牌返回
    /// </summary>
    /// <param name="groupId"></param>
    public void OnResCreateCardGroup(long groupId)
    {
        MessageTipControl.Instance.EndLoading();
        isInDeckFace = true;
        var cardGroup = new 套牌();
        cardGroup.Deck = new List<int>();
        cardGroup.名称 = LanguageTool.GetTextByKey("未命名卡组");
        // The new deck is filled from the current RaceIndex and gets the placeholder name before
        // it is added to DeckList and selected.
        cardGroup.Deck = CardControlTool.BuildDeck(RaceIndex);
        cardGroup.GroupId = groupId;

        DeckTools.重算套牌(cardGroup);
       
        Player.PlayerData.DeckList.Add(cardGroup);
        CardControl.Instance.创建套牌显示对象(cardGroup);
        deckInfo = cardGroup;
        // The new deck is the last entry in DeckList, so it becomes the current deck.
        deckIndex = PlayerDeckList.Count - 1;
        RefreshCardInfo();
        DeckDetail.Instance.Refresh(cardGroup);
        CardControl.Instance.DeckMove();
        isGetAddDeckCallback = true;
        CardControl.Instance.RefreshCardAll();
    }


    /// <summary>
    /// 请求删除套牌, 先获取索引
    /// </summary>
    /// <returns></returns>
    public void OnReqRemoveDeckConfirm()
    {
        ReqDeleteCardGroupMessage msg = new ReqDeleteCardGroupMessage();
        // Deletes the deck at deckIndex, identified by its GroupId.
        msg.GroupId = PlayerDeckList[deckIndex].GroupId;
        Networker.Instance.SendMessage(msg, msg.GetId());
        MessageTipControl.Instance.BeginLoading();
    }


    /// <summary>
    /// 删除套牌回调
    /// </summary>
    /// <param name="groupId"></param>
    public void OnResRemoveDeckCallback(long groupId)
    {
        MessageTipControl.Instance.EndLoading();
        // A negative groupId means the delete failed. On success, the last deck whose GroupId
        // matches is removed; if none matches, index stays 0. The same index is used for DeckList
        // and displayDeckList.
        if (groupId >= 0)
        {
            int index = 0;

            for (int i = 0; i < PlayerDeckList.Count; i++)
            {
                if (PlayerDeckList[i].GroupId == groupId)
                {
                    index = i;
                }
            }
            PlayerDeckList.RemoveAt(index);
            GameCenter.cardSystem.RemoveDisplayDeckList(index);
            isInDeckFace = false;
            CardControl.Instance.RefreshDeckList();
            RefreshCardAll();
            CardControl.Instance.DeckMoveReverse();
            DeckDetail.Instance.HideDialog();
            deckInfo = null;
        }
        else
        {
            MessageBox.ShowMessage("提示", "删除套牌失败", MessageBoxButtonChoice.Ok,
                null);
        }
    }



    /// <summary>
    /// 请求修改卡牌名称
    /// </summary>
    /// <param name="name">新的名称</param>
    /// <param name="deckIndex">套牌ID</param>
    public void OnResSaveDeckName(string name, long deckIndex)
    {
        try
        {
            ReqSetCardGroupNameMessage msg = new ReqSetCardGroupNameMessage();
            msg.Name = name;
            msg.GroupId = deckIndex;
            Networker.Instance.SendMessage(msg, msg.GetId());
            MessageTipControl.Instance.BeginLoading();
        }
        catch (System.Exception)
        {
            Debug.Log("修改套牌名失败");
        }
       
    }

    public void OnReqChangeDeckNameCallback(ResSetCardGroupNameResultMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        // Result 1 is a general failure and 2 means the name was rejected for its characters,
        // which refocuses the name input. Any other value counts as success and renames both the
        // display object and the stored deck.
        if (msg.Result == 1)
        {
            MessageBox.ShowMessage("提示", "修改套牌名失败", MessageBoxButtonChoice.Ok,
                null);
        }
        else if(msg.Result == 2)
        {
            MessageBox.ShowMessage("提示", "名称中含有敏感字符修改名称失败", MessageBoxButtonChoice.Ok,
                () => {
                    DeckDetail.Instance.ChangeNameInput.ActivateInputField();
                },null);
        }
        else
        {
            GameCenter.cardSystem.SetDeckInfo(msg.GroupId, msg.Name);
            for (int i = 0; i < PlayerDeckList.Count; i++)
            {
                if (PlayerDeckList[i].GroupId == msg.GroupId)
                {
                    PlayerDeckList[i].名称 = msg.Name;
                }
            }
            DeckDetail.Instance.CancelChangeName();
        }
    }
   
    public void OnReqCopyDeckCallback(ResCopyCardGroupInfoMessage msg)
    {
        isCopy = false;
        MessageTipControl.Instance.EndLoading();
        // On Result 0, the server's group becomes a new deck, is appended and selected, and the
        // view switches to it. Any other result shows a failure message.
        if (msg.Result == 0)
        {
            var cardGroup = new 套牌();
            cardGroup.GroupId = msg.Group.GroupId;
            cardGroup.名称 = msg.Group.Name;
            cardGroup.Deck = msg.Group.Cards;
            DeckTools.重算套牌(cardGroup);
            PlayerDeckList.Add(cardGroup);
            CardControl.Instance.创建套牌显示对象(cardGroup);
            deckInfo = cardGroup;
            deckIndex = PlayerDeckList.Count - 1;
            isInDeckFace = true;
            RefreshCardAll();
            DeckDetail.Instance.HideDialog();
            CardControl.Instance.DeckMoveReverse();
            CardControl.Instance.ShowCurrentDeck(deckIndex);
        }
        else
        {
            isSaving = false;
            MessageBox.ShowMessage("提示", "复制套牌失败", MessageBoxButtonChoice.Ok,
               null);
        }
    }

    /// <summary>
    /// 套牌返回结果确定回调
    /// </summary>
    public void OnReqDeckConfirmOkEvent()
    {
        MessageTipControl.Instance.BeginLoading();
        // isCopy selects between a copy request and a save. A save sends the card list and then a
        // separate rename request with the current name.
        if (isCopy)
        {
            ReqCopyCardGroupMessage msg = new ReqCopyCardGroupMessage();
            msg.GroupId = PlayerDeckList[deckIndex].GroupId;
            Networker.Instance.SendMessage(msg, msg.GetId());
        }
        else
        {
            ReqSetCardGroupMessage msg = new ReqSetCardGroupMessage();
            msg.GroupId = PlayerDeckList[deckIndex].GroupId;
            msg.Cards = PlayerDeckList[deckIndex].Deck;
            Networker.Instance.SendMessage(msg, msg.GetId());
            OnResSaveDeckName(PlayerDeckList[deckIndex].名称, PlayerDeckList[deckIndex].GroupId);
        }
    }

    /// <summary>
    /// 卡组保存返回
    /// </summary>
    public void OnReqSaveDeckCallback()
    {
        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击保存);
        }
        isSaving = true;
        isCopy = false;
        MessageTipControl.Instance.EndLoading();
        // The deck is recomputed before its 战斗力 is compared, and the higher of the stored value
        // and the deck's value is kept.
        var deck = Player.PlayerData.DeckList[deckIndex];
        DeckTools.重算套牌(deck);
        Player.玩家数据.最高战力 = Player.玩家数据.最高战力 > deck.战斗力 ? Player.玩家数据.最高战力 : deck.战斗力;

        // RefreshDeck has to run while deckIndex still points at the saved deck, because it is
        // reset to 0 just below.
        RefreshDeck(deckIndex, deck);
        isInDeckFace = false;

        RaceIndex.Clear();
        deckIndex = 0;
        deckInfo = null;
        RefreshCardAll();
        CardControl.Instance.PageChange();
        CardControl.Instance.DeckMoveReverse();
    }
    /// <summary>
    /// 卡组是否可选
    /// </summary>
    /// <returns></returns>
    public bool isDeckCanSelect(int index)
    {
        // In the deck editor, the deck currently being edited cannot be selected.
        if (isInDeckFace)
        {
            if (CardControl.Instance.currentDeckIndex == index)
                return false;
        }
        return true;
    }
    public void Update()
    {
    }


    public const int DeckSpacing = 56;
    public const int DeckCanDragNum = 8;

    /// <summary>
    /// Takes RaceIndex from UIBuildDeckForm. When isSaving is true, it sends a create request under
    /// the same flag that OnReqCreateCardGroup uses; otherwise it opens the deck options.
    /// </summary>
    public void QuickBuildDeck()
    {
        RaceIndex = UIBuildDeckForm.RaceIndex;
        if (isSaving)
        {
            if (!isGetAddDeckCallback)
            {
                return;
            }
            isGetAddDeckCallback = false;
            ReqCreateCardGroupMessage msg = new ReqCreateCardGroupMessage();
            Networker.Instance.SendMessage(msg, msg.GetId());
            MessageTipControl.Instance.BeginLoading();
        }
        else
        {
            DeckDetail.Instance.DeckOptions();
        }
    }
    /// <summary>
    /// Resets flags, filters and collection lists to their starting values.
    /// </summary>
    public void UnInitialization()
    {
        isSaving = true;
        isCopy = false;
        isNotSaveCopy = false;
        isGetAddDeckCallback = true;
        isHideOrdinaryCard = false;
        isSeletMagic = false;
        isSeletMonster = false;
        ManaCache = -1;
        RaceCache = -1;
        NewCardList.Clear();
        NewCardListFive.Clear();
        displayDeckList.Clear();
        cardDisplayList.Clear();
        cardOfPlayer.Clear();
        cardID.Clear();
    }
    public void DestroyClearInfo()
    {
     
    }
}
