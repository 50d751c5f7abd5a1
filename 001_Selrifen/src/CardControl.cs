/*
 * Runs the deck-building screen. It keeps a paged grid of cards filtered by race, mana and three
 * toggles, a list of deck tiles, and two slide tweens that switch between the deck list and one
 * deck's detail panel. Filtering and paging data is passed to GameCenter.cardSystem: this class
 * pushes toggle states and filter caches into it, asks it for the page count and the card in each
 * slot, then refreshes displayCardList. Awake loads the prefabs that Start needs for the one-time
 * setup, and Show resets filters, page and race buttons each time the screen opens. Page state
 * lives only here and is clamped in PageChange.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class CardControl : MonoBehaviour
{

    //显示预制
    private GameObject DeckPrefab;
    public RectTransform DeckListPos;
    public RectTransform DeckDetailPos;
    /// <summary>
    /// Both tweens are built once in Start. DeckMove replays them forward and DeckMoveReverse plays
    /// them backwards.
    /// </summary>
    public Tween DeckListTweenPos;
    public Tween DeckDetailTweenPos;
    public RectTransform DeckGroupTrans;
    public ScrollRect DeckGroupScroll;
    public RectTransform DeckListBgTran;
    public RectTransform DeckDetailBgTran;

    public Toggle 隐藏白卡;
    public Toggle 选择生物;
    public Toggle 选择法术;

    [HideInInspector]
    public GameObject m_lastCavas;

    public Text TitleText;

    public CardOfPlayer[] displayCardList;

    public Text pageNumText;

    /// <summary>
    /// The current page is 1-based. PageChange clamps it into the range 1..pageMax after every
    /// refresh or page turn.
    /// </summary>
    private int pageNow = 1;

    private int pageMax = 1;


    #region 种族筛选

    private GameObject RaceSelectPrefab;
    public Transform RaceFilterTrans;
    public ManaFilter[] mManaFilterList;

    /// <summary>
    /// Holds -1 first and then the races the player owns. Entry i is bound to race filter button i
    /// in mRaceFilterList.
    /// </summary>
    List<int> RaceList = new List<int>();
    List<UIRaceSelectForm> mRaceFilterList = new List<UIRaceSelectForm>();

    /// <summary>
    /// Set to the number of 种族枚举 values minus one. InitAllInfo creates exactly this many race
    /// filter buttons.
    /// </summary>
    private int RaceCount = 0; //种族总数

    #endregion

    [HideInInspector]
    public float xdistance = 0;

    public Button prePageBtn;
    public Button nextPageBtn;

    public int currentDeckIndex = 0;

    #region 一些组卡界面临时数据

    private static CardControl _Instance;
    /// <summary>
    /// Awake assigns _Instance, so once the scene object is awake this returns that component.
    /// </summary>
    public static CardControl Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = new CardControl();
            return _Instance;
        }
    }


    private List<套牌> PlayerDeckList
    {
        get
        {
            return Player.PlayerData.DeckList;
        }
    }

    [HideInInspector]
    public bool isDeckInfoScroll = false;
    private float deckStartValue = 0;

    public GameObject tipDialogObj;

    [HideInInspector]
    public bool isCopy = false;

    /// <summary>
    /// Allows one page turn per drag. DragWithPage clears it after turning, and DragWithPageEnd
    /// sets it again. It starts false, so no drag turns a page until some drag has ended.
    /// </summary>
    private bool isCanDargPage;
    /// <summary>
    /// True while a deck's detail panel is open (set in DeckMove). It makes QuitCardManager confirm
    /// the deck instead of leaving.
    /// </summary>
    private bool isSaveCardPage;

    #endregion

    /// <summary>
    /// Recomputed by RefreshDeckList as one more than the largest number found after the
    /// unnamed-deck text in any deck name.
    /// </summary>
    public int NewDeckIndex = 1;

    UIBuildDeckForm _buildDeck;

    public Transform CardChangeTran;

    public Button AddDeckBtn;
    public Button BackBtn;
    /// <summary>
    /// The prefabs must be loaded here, because Start calls InitAllInfo, which instantiates
    /// RaceSelectPrefab, and CheckDeckList instantiates DeckPrefab.
    /// </summary>
    private void Awake()
    {
        _Instance = this;
        DeckPrefab = CustomResources.GetPrefabByName("Deck");
        RaceSelectPrefab = CustomResources.GetPrefabByName("UI/CardManager/UIRaceSelectForm");
    }

    void Start()
    {
        Vector2 g_resolution = GameMain.Instance.GameMainCanvasObj.GetComponent<CanvasScaler>().referenceResolution;
        隐藏白卡.isOn = false;
        // Captured while the object is still active. The screen hides itself a few steps later.
        xdistance = CardChangeTran.position.x;

        //创建卡组
        InitAllInfo();

        // The one-time setup runs while active, then the screen stays hidden until it is shown
        // again.
        gameObject.SetActive(false);

        //页面移动
        DeckListTweenPos = DeckListPos.DOLocalMove(new Vector3(DeckListPos.localPosition.x + DeckListBgTran.sizeDelta.x, DeckListBgTran.localPosition.y), 0.3f, false);
        // The list tween moves right by the list background's width. The detail tween moves left
        // by the detail background's width plus 50. For example, with both at x 0 and widths of
        // 600, the targets are x 600 and x -650, each reached in 0.3 s.
        DeckDetailTweenPos = DeckDetailPos.DOLocalMove(new Vector3(DeckDetailPos.localPosition.x - DeckDetailBgTran.sizeDelta.x - 50, DeckDetailBgTran.localPosition.y), 0.3f, false);
    }

    /// <summary>
    /// Each opening resets the title, the back action, the toggles, the page, the mana and race
    /// filters, the card grid and the deck tiles, then plays the deck entry animation.
    /// </summary>
    public void Show()
    {
        TitleText.text = LanguageTool.GetTextByKey("所有种族");
        Singleton<EventManager>.Instance.UnRegisterType(UIEventDefine.CloseCurrentForm);
        Launcher.SetBackAction(QuitCardManager);

        // Setting isOn fires onValueChanged when the value changes, and InitAllInfo wired that
        // event to RefreshCardAll, so each change here refreshes the grid.
        隐藏白卡.isOn = false;
        选择生物.isOn = true;
        选择法术.isOn = true;

        Player.刷新玩家卡牌();
        GameCenter.cardSystem.RefreshCardCount();

        pageNow = 1;
        // Sets pageNow to 1 and ManaCache to -1, cancels every mana button whose index is not -1,
        // and refreshes the grid.
        SelectManaOnClick(-1);

        //新手引导
        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            UIGuideManagerForm.Instance.AddPosPoint(PointType.NewbieDeck, UITool.CalcPos(DeckGroupTrans.position, GameMain.Instance.GameMainCanvas.worldCamera));
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击卡组);

            // PageChange clamps this, so with only one page of cards the guide still ends up on
            // page 1.
            pageNow = 2;
        }

        //执行种族筛选，种族显示灰色板
        RaceCount = Enum.GetValues(typeof(种族枚举)).Length - 1;

        RaceList.Clear();
        // The -1 entry comes first, so the first button is the one for which the title shows the
        // "所有种族" text. Owned races follow it.
        RaceList.Add(-1);
        RaceList.AddRange(Player.获得玩家拥有种族());

        // Reset before the broadcast and before the loop below, so listeners and the isSelected
        // check both see -1 and only the first button is selected.
        GameCenter.cardSystem.RaceCache = -1;

        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRefreshRace, GameCenter.cardSystem.RaceCache);

        RefreshCardAll();
        CheckDeckList();

        // Buttons 0..RaceList.Count-1 are shown and bound to a race, and the rest are hidden. A
        // race past RaceCount entries would get no button.
        for (int i = 0; i < RaceCount; i++)
        {
            if (i < RaceList.Count)
            {
                if (!mRaceFilterList[i].gameObject.activeInHierarchy)
                {
                    mRaceFilterList[i].gameObject.SetActive(true);
                }
                int race = -1;
                race = RaceList[i];
                mRaceFilterList[i].isSelected = (GameCenter.cardSystem.RaceCache == race);
                mRaceFilterList[i].Refresh(race);
            }
            else
            {
                mRaceFilterList[i].gameObject.SetActive(false);
            }

        }

        // Scrolls the deck tile list back to its top.
        DeckGroupTrans.anchoredPosition = new Vector2(DeckGroupTrans.anchoredPosition.x, 0);
        GameMain.Instance.DeckTipScale.gameObject.SetActive(false);

        //如果玩家拥有的种族不少于2个，弹出种族说明
        if (RaceList.Count >= 3 && PlayerPrefs.GetInt(ClientSetting.Account + "RaceTip") != 1)
        {
            // The tip appears once per account, remembered under the account name plus "RaceTip",
            // and never while the newbie guide is running. RaceList.Count >= 3 means at least two
            // owned races besides the -1 entry.
            if (UIGuideManagerForm.Instance == null || UIGuideManagerForm.Instance != null && !UIGuideManagerForm.Instance.isGuide)
            {
                tipDialogObj.SetActive(true);
                PlayerPrefs.SetInt(ClientSetting.Account + "RaceTip", 1);
            }
        }

        // 播放套牌入场动画
        播放套牌进入动画(0.1f);
    }

    /// <summary>
    /// 播放套牌入场动画
    /// </summary>
    private void 播放套牌进入动画(float 延迟)
    {
        GameCenter.cardSystem.PlayAdmissionTween(延迟);

    }

    public void ShowAttackValueTip()
    {
        // Fills the four placeholders of the "战斗力详解" text with entries 0 to 3 of 稀有度对应战斗力 and
        // wraps the result in size 36 markup.
        MessageBox.ShowMessage("战斗力", UITool.添加换行符(string.Format("<size=36>"+ LanguageTool.GetTextByKey("战斗力详解") + "</size>", GameDatas.clientGameData.稀有度对应战斗力.Get(0), GameDatas.clientGameData.稀有度对应战斗力.Get(1), GameDatas.clientGameData.稀有度对应战斗力.Get(2), GameDatas.clientGameData.稀有度对应战斗力.Get(3))), MessageBoxButtonChoice.Ok);
    }

    /// <summary>
    /// 初始化一些数据
    /// </summary>
    void InitAllInfo()
    {
        // Called once from Start. The listeners and race buttons added here are never removed in
        // this class.
        RaceCount = Enum.GetValues(typeof(种族枚举)).Length - 1;
        pageNow = 1;
        prePageBtn.onClick.AddListener(PrePageOnClick);
        nextPageBtn.onClick.AddListener(NextPageOnClick);

        for (int i = 0; i < Enum.GetValues(typeof(种族枚举)).Length - 1; i++)
        {
            GameObject obj = GameObject.Instantiate(RaceSelectPrefab);
            UIRaceSelectForm raceSelectForm = obj.GetComponent<UIRaceSelectForm>();
            raceSelectForm.SelectRace = SelectRaceOnClick;
            mRaceFilterList.Add(raceSelectForm);
            obj.transform.SetParent(RaceFilterTrans);
            obj.transform.localScale = Vector3.one;
        }

        CheckDeckList();

        //法力值筛选，页信息
        for (int i = 0; i < mManaFilterList.Length; i++)
        {
            mManaFilterList[i].SelectMana = SelectManaOnClick;
        }

        // The only call that passes true, on the first fill of the grid.
        RefreshCardAll(true);

        // RefreshCardAll matches the toggle event's bool signature, so the toggle's new value is
        // passed as isfirst.
        隐藏白卡.onValueChanged.AddListener(RefreshCardAll);
        选择生物.onValueChanged.AddListener(RefreshCardAll);
        选择法术.onValueChanged.AddListener(RefreshCardAll);
    }

    /// <summary>
    /// 检查是否有新的套牌生成
    /// </summary>
    public void CheckDeckList()
    {
        // Starts at the number of tiles already shown, so repeated calls add tiles only for decks
        // appended since the last call. Tiles are never removed here.
        for (int i = GameCenter.cardSystem.GetDisplayDeckCount(); i < Player.PlayerData.DeckList.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(DeckPrefab);
            obj.transform.SetParent(DeckGroupTrans);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            Deck dk = obj.GetComponent<Deck>();
            套牌 pd = Player.PlayerData.DeckList[i];
            dk.RefreshDeck(i, pd);
            GameCenter.cardSystem.AddDisplayDeckList(dk);
        }
    }

    #region 卡牌选择及组卡

    /// <summary>
    /// 选择加入卡牌,传的参数为原始卡牌
    /// </summary>
    public void SelectCardOnClick(CardInfo cardInfo)
    {
        //新手引导长链接卡牌
        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.拖入卡牌);
        }
        // Adds the card to the deck being edited, then refreshes the grid so counts and pages
        // reflect it.
        GameCenter.cardSystem.SelectCardToDeck(cardInfo.GetCardID());
        RefreshCardAll(false);
    }

    public void DeckMove()
    {
        // Restart followed by PlayForward makes both slides always start from their original
        // positions.
        DeckListTweenPos.Restart();
        DeckDetailTweenPos.Restart();
        DeckListTweenPos.PlayForward();
        DeckDetailTweenPos.PlayForward();
        DeckDetail.Instance.PlayMove();

        // Clearing isSaving lets DeckConfirmOnClick accept the next save.
        GameCenter.cardSystem.isSaving = false;

        isSaveCardPage = true;
        CardSystem.isInDeckFace = true;
    }

    public void DeckMoveReverse()
    {
        DeckDetailTweenPos.PlayBackwards();
        DeckListTweenPos.PlayBackwards();
        // Setting isSaving here makes DeckConfirmOnClick ignore clicks until DeckMove opens a deck
        // again.
        GameCenter.cardSystem.isSaving = true;
        isSaveCardPage = false;
        CardSystem.isInDeckFace = false;
        // Uses a 0.4 s delay, longer than the 0.3 s slide back, where Show uses 0.1 s.
        播放套牌进入动画(0.4f);
    }

    /// <summary>
    /// 新建卡组
    /// </summary>
    public void AddNewDeckOnClick()
    {
        try
        {
            // The cap is the base limit plus Player.卡组上限. For example, with 10 + 2, a player who
            // already has 12 decks is refused.
            if (Player.PlayerData.DeckList.Count >= (GameDatas.clientGameData.玩家套牌数上限 + Player.卡组上限))
            {
                MessageBox.ShowMessage("提示", "新建套牌失败");
                return;
            }

            // The build form is created on first use under this transform and reused afterwards.
            if (_buildDeck == null)
            {
                _buildDeck = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UIBuildDeckForm"), transform).GetComponent<UIBuildDeckForm>();
            }
            _buildDeck.gameObject.SetActive(true);
        }
        catch (Exception)
        {
            Debug.Log("新建套牌失败");
        }
    }

    /// <summary>
    /// 删除卡组 
    /// </summary>
    public void RemoveDeckOnClick(int index)
    {
        // The last remaining deck can't be deleted.
        if (Player.PlayerData.DeckList.Count <= 1)
        {
            MessageBox.ShowMessage("提示", "不能删除该卡组");
            return;
        }

        MessageBox.ShowMessage("提示", LanguageTool.GetTextByKey("删除卡组提示", UITool.添加颜色("A00000", PlayerDeckList[index].名称)),
        MessageBoxButtonChoice.OkAndCancel, GameCenter.cardSystem.OnReqRemoveDeckConfirm);
        // The deletion itself runs later, when the user confirms, so the target index is stored
        // here.
        currentDeckIndex = index;
    }

    /// <summary>
    /// 卡组确认
    /// </summary>
    public void DeckConfirmOnClick()
    {
        // isSaving blocks double submission. It is set before branching, cleared only by the
        // Cancel callback, and otherwise left to the save path.
        if (GameCenter.cardSystem.isSaving)
        {
            return;
        }

        GameCenter.cardSystem.isSaving = true;
        // For example, with DeckMaxNum 30 and 25 cards, the user is asked first. OK then saves
        // anyway and Cancel reopens saving.
        if (GameCenter.cardSystem.GetCardList().Count < CardSystem.DeckMaxNum)
        {
            MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("卡组不足提示"), CardSystem.DeckMaxNum),
            MessageBoxButtonChoice.OkAndCancel, GameCenter.cardSystem.OnReqDeckConfirmOkEvent, delegate
            {
                GameCenter.cardSystem.isSaving = false;
            });
        }
        else
        {
            GameCenter.cardSystem.OnReqDeckConfirmOkEvent();
        }
    }

    /// <summary>
    /// 种族选择
    /// </summary>
    /// <param name="raceIndex"></param>
    public void SelectRaceOnClick(int raceIndex)
    {

        // Listeners receive raceIndex as the event argument. RaceCache is updated right after the
        // broadcast.
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRefreshRace, raceIndex);
        GameCenter.cardSystem.RaceCache = raceIndex;

        pageNow = 1;
        // A race index of 0 or more uses the 种族枚举 name as the text key, and -1 uses "所有种族".
        TitleText.text = LanguageTool.GetTextByKey(GameCenter.cardSystem.RaceCache >= 0 ? ((种族枚举)GameCenter.cardSystem.RaceCache).ToString() : "所有种族");
        RefreshCardAll(false);
    }

    public void SelectManaOnClick(int manaIndex)
    {
        pageNow = 1;
        GameCenter.cardSystem.ManaCache = manaIndex;
        // Buttons whose index equals manaIndex keep their state, and all others are cancelled.
        for (int i = 0; i < mManaFilterList.Length; i++)
        {
            if (mManaFilterList[i].ManaFilterIndex != manaIndex)
            {
                mManaFilterList[i].CancelSelect();
            }
        }
        RefreshCardAll(false);
    }

    public void SaveDeckName(string name)
    {
        try
        {

            // Renames the deck at cardSystem.deckIndex by its GroupId and starts a loading
            // indicator. Any exception, such as a bad index, is only logged.
            ReqSetCardGroupNameMessage msg = new ReqSetCardGroupNameMessage();

            msg.Name = name;
            msg.GroupId = PlayerDeckList[GameCenter.cardSystem.deckIndex].GroupId;

            Selrifen.NetWorker.Networker.Instance.SendMessage(msg, msg.GetId());
            MessageTipControl.Instance.BeginLoading();

        }
        catch (System.Exception)
        {
            Debug.Log("修改套牌名失败");
        }
    }

    /// <summary>
    /// 展示当前卡组
    /// </summary>
    /// <param name="DeckIndex"></param>
    public void ShowCurrentDeck(int DeckIndex)
    {
        // cardSystem.ShowDeck loads the deck before the panels slide and the grid refreshes. The
        // guide positions below need the refreshed grid and detail rows.
        isCopy = false;
        CardSystem.isInDeckFace = true;
        currentDeckIndex = DeckIndex;
        GameCenter.cardSystem.ShowDeck(DeckIndex);
        DeckMove();
        RefreshCardAll();
        if (UIGuideManagerForm.Instance == null || !UIGuideManagerForm.Instance.isGuide)
        {
            return;
        }
        // Records where card 1039 sits in the grid and where card 1002 sits in the deck detail. If
        // either is absent, the previously stored position is used.
        for (int i = 0; i < displayCardList.Length; i++)
        {
            if (displayCardList[i].cardInfo.GetCardID() == 1039)
            {
                GameCenter.cardSystem.CardofPlayerTran = displayCardList[i].transform.position;
            }
        }

        CardInDeck cardInDeck = DeckDetail.Instance.GetCardInDeck(1002);
        if (cardInDeck != null)
        {
            GameCenter.cardSystem.CardFromDeckTran = cardInDeck.transform.position;
        }

        UIGuideManagerForm.Instance.AddPosPoint(PointType.DropFromDeck, UITool.CalcPos(GameCenter.cardSystem.CardFromDeckTran, GameMain.Instance.GameMainCanvas.worldCamera), UITool.CalcPos(GameCenter.cardSystem.CardofPlayerTran, GameMain.Instance.GameMainCanvas.worldCamera));
        UIGuideManagerForm.Instance.AddPosPoint(PointType.DropToDeck, UITool.CalcPos(GameCenter.cardSystem.CardofPlayerTran, GameMain.Instance.GameMainCanvas.worldCamera), UITool.CalcPos(GameCenter.cardSystem.CardFromDeckTran, GameMain.Instance.GameMainCanvas.worldCamera));
        UIGuideManagerForm.Instance.AddPosPoint(PointType.SaveDeck, UITool.CalcPos(AddDeckBtn.transform.position, GameMain.Instance.GameMainCanvas.worldCamera));
        UIGuideManagerForm.Instance.AddPosPoint(PointType.DeckBack, UITool.CalcPos(BackBtn.transform.position, GameMain.Instance.GameMainCanvas.worldCamera));
        UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击新手卡组);
    }

    /// <summary>
    /// 刷新卡组列表
    /// </summary>
    public void RefreshDeckList()
    {
        // Starts at 0 and rises to one past the largest number suffix. For example, a name that is
        // the localized unnamed-deck text followed by "3" gives NewDeckIndex 4. Names whose
        // remainder doesn't parse as an integer are ignored.
        NewDeckIndex = 0;

        int DeckCount = PlayerDeckList.Count;
        for (int i = 0; i < DeckCount; i++)
        {
            //刷新卡组
            套牌 playerDeck = PlayerDeckList[i];
            GameCenter.cardSystem.RefreshDeck(i, playerDeck);

            //刷新新建卡组次数
            if (playerDeck.名称 != null && playerDeck.名称.Contains(LanguageTool.GetTextByKey("未命名卡组")))
            {
                string name = playerDeck.名称;
                name = name.Replace(LanguageTool.GetTextByKey("未命名卡组"), string.Empty);
                int index;

                if (int.TryParse(name, out index) && index >= NewDeckIndex)
                {
                    NewDeckIndex = index + 1;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Copies the three toggle states into cardSystem before it rebuilds its filtered list, then
    /// redraws the current page.
    /// </summary>
    public void RefreshCardAll(bool isfirst = false)
    {
        GameCenter.cardSystem.isHideOrdinaryCard = 隐藏白卡.isOn;
        GameCenter.cardSystem.isSeletMagic = 选择法术.isOn;
        GameCenter.cardSystem.isSeletMonster = 选择生物.isOn;

        GameCenter.cardSystem.RefreshCardAll(isfirst);

        PageChange();
    }

    /// <summary>
    /// Clamping order matters. If pageMax is 0, pageNow first becomes 1 and then 0, and the text
    /// reads "0/0".
    /// </summary>
    public void PageChange()
    {
        pageMax = GameCenter.cardSystem.GetPageMax();
        if (pageNow <= 1)
        {
            pageNow = 1;
        }
        if (pageNow >= pageMax)
        {
            pageNow = pageMax;
        }

        // Both arrows are hidden when there is at most one page. Each arrow is also hidden at its
        // own end.
        prePageBtn.gameObject.SetActive((pageMax > 1 && pageNow > 1));
        nextPageBtn.gameObject.SetActive((pageMax > 1 && pageNow < pageMax));

        pageNumText.text = pageNow + "/" + pageMax;

        // Slot i shows the card cardSystem returns for that page and slot. A null result hides the
        // slot, so a short last page leaves empty slots hidden.
        for (int i = 0; i < displayCardList.Length; i++)
        {
            CardInfo cardBase = GameCenter.cardSystem.GetCardOnPage(pageNow, i);
            if (cardBase != null)
            {
                displayCardList[i].Refresh(cardBase);
                displayCardList[i].Show(true);
                displayCardList[i].Refresh(CardSystem.RaceIndex);
            }
            else
            {
                displayCardList[i].Show(false);
            }
        }
    }

    public void PrePageOnClick()
    {
        if (pageNow > 1)
        {
            pageNow--;
        }
        // Called even when already on page 1, so the page display is redrawn anyway.
        PageChange();
    }

    public void NextPageOnClick()
    {
        if (pageNow < pageMax)
        {
            pageNow++;
        }
        PageChange();

    }

    public void 创建套牌显示对象(套牌 deck)
    {
        // The tile is parented to DeckGroupTrans and its tween is played immediately.
        var deckScript = UITool.生成对象(DeckPrefab, DeckGroupTrans).GetComponent<Deck>();
        var tween = deckScript.getTween();
        tween.Play();
        GameCenter.cardSystem.AddDisplayDeckList(deckScript);

        deckStartValue = DeckGroupScroll.verticalScrollbar.value;

        // Uses the last index of DeckList, so the new deck must already be appended there.
        deckScript.RefreshDeck(Player.PlayerData.DeckList.Count - 1, deck);
    }


    /// <summary>
    /// Opens the shop, switches it to area 2, then opens the pay panel 0.2 s later.
    /// </summary>
    private IEnumerator 打开商店()
    {
        ShopControl.Instance.Show();
        ShopControl.Instance.区域显示(2);
        yield return new WaitForSeconds(0.2f);
        PayShop.Instance.PayShow();
    }

    /// <summary>
    /// Registered as the back action in Show. While a deck is open, it only starts the deck
    /// confirm. Otherwise it hides the screen when the deck face flag is off, and reactivates the
    /// previous canvas or clears the back action.
    /// </summary>
    public void QuitCardManager()
    {
        if (isSaveCardPage)
        {
            DeckConfirmOnClick();
            return;
        }
        else
        {
            if (CardSystem.isInDeckFace)
            {

            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        if (m_lastCavas != null && m_lastCavas != GameMain.Instance.GameMainCanvasObj)
        {
            m_lastCavas.SetActive(true);
        }
        else
        {
            Launcher.SetBackAction(null);
        }
        GameMain.Instance.ShowMainUIAnima(true);

        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击组卡返回);
        }
    }

    /// <summary>
    /// A single drag event moving more than 30 units right turns back one page, and more than 30
    /// units left turns forward one page. Only the first such event per drag counts.
    /// </summary>
    public void DragWithPage(UnityEngine.EventSystems.PointerEventData v)
    {
        if (isCanDargPage)
        {
            if (v.delta.x > 30)
            {
                PrePageOnClick();
                isCanDargPage = false;
            }
            else if (v.delta.x < -30)
            {
                NextPageOnClick();
                isCanDargPage = false;
            }
        }
    }

    public void DragWithPageEnd()
    {
        isCanDargPage = true;
    }

    private void OnDestroy()
    {
        // Lets cardSystem drop its state when this screen is destroyed.
        GameCenter.cardSystem.DestroyClearInfo();
    }
}
