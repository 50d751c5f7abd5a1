/*
 * Drives the deck detail panel of the card manager. Start loads the prefabs, wires the buttons and
 * calls Init, which builds a pool of one CardInDeck row per deck slot and six mana-curve bars;
 * every later refresh reads these pools. RefreshDeckShow rebuilds the rows from
 * GameCenter.cardSystem.cardInfoInDeck. It also recomputes the shared CardSystem.RaceIndex list,
 * the summed attack value and the cost histogram. DeckOptions is the one-tap build, fill or
 * optimise action: it asks the card system to build, then refreshes the race icons and rows and
 * resets the scroll. Rename, copy, delete and race-removal buttons forward to CardControl or the
 * card system.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DeckDetail : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the Instance getter falls back to searching the scene when it is read before
    /// any Awake has run.
    /// </summary>
    private static DeckDetail _Instance;
    /// <summary>
    /// Row pool created once in Init, one row per CardSystem.DeckMaxNum; refreshes show or hide
    /// rows rather than creating or destroying them.
    /// </summary>
    private List<CardInDeck> mCacheCardList = new List<CardInDeck>();
    private List<UIManaCountForm> ManaList = new List<UIManaCountForm>();
    /// <summary>
    /// Copies per cost bucket: index 0 holds cost 1 or less, indexes 1 to 4 hold costs 2 to 5, and
    /// index 5 holds cost 6 and above. It matches the six bars Init puts in ManaList, which
    /// RefreshDeckShow uses as the loop bound when clearing this array.
    /// </summary>
    private int[] ManaArray = new int[6];

    public Button DeckBtn;
    public Button DeleteDeckBtn;
    public Button RenameBtn;
    public Button CopyBtn;
    public Button RemoveRaceBtn;
    public GameObject DialogObj;
    public Text DeckNameText;
    public Image DeckIamge;
    public Image Race1Icon;
    public Image Race2Icon;
    public Text Race1NumText;
    public Text Race2NumText;
    public Button MaskBtn;
    public Text DeckOptionText;
    public Text CardNowNum;
    public Text CardTotalNum;
    public Transform AttackContent;
    private GameObject prefabAttackValue;
    /// <summary>
    /// 卡组战斗力显示
    /// </summary>
    public Text 战斗力显示;

    /// <summary>
    /// Attack value from the previous RefreshDeckShow, compared with the new one to decide whether
    /// to spawn the animated change text.
    /// </summary>
    private int mAttackValue;

    private Tweener ScrollTween;

    /// <summary>
    /// Set by an optimise build, or by refreshing around a specific card id; while it is true, a
    /// change in attack value spawns the DeckAttackValue animation. Nothing in this class sets it
    /// back to false.
    /// </summary>
    private bool 是否调整套牌;


    public static DeckDetail Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<DeckDetail>();
            }

            return _Instance;
        }
    }
    private GameObject CardInDeckPrefab;

    public VerticalLayoutGroup CardGroup;
    /// <summary>
    /// Content rect that holds the pooled rows; ResetTran and LerpMoveDeck scroll by moving its
    /// anchored y.
    /// </summary>
    public RectTransform CardInGroupTrans;
    public ScrollRect CardInDeckScroll;
    /// <summary>
    /// 显示卡片的数量
    /// </summary>
    int DisplayerNum;
    /// <summary>
    /// 卡组的种族数 一个还是两个
    /// </summary>
    public static int DeckNum;

    public GameObject RaceRemoveObj;
    public Image DeckRace1;
    public Image DeckRace2;
    public Text DeckRace1Text;
    public Text DeckRace2Text;

    private bool isLerpMoveDeck = false;
    private float lerpSpeed;
    private float cardStartValue;
    private float cardEndValue;

    public Transform ManaBgTran;
    private GameObject ManaPrefab;

    public GameObject ChangeNameObj;
    public InputField ChangeNameInput;
    public Button ChangeConfirmBtn;
    public Button ChangeCancelBtn;

    public Button CombatValueExplain;
    public GameObject Explain;
    public Text ExplainText;

    /// <summary>
    /// Marks the refresh that follows an optimise build, so that only a rise in attack value is
    /// animated; RefreshDeckShow clears it each time.
    /// </summary>
    private bool isOptionBuild = false;

    #region Unity回调
    void Awake()
    {
        _Instance = this; 
    }
    void Start()
    {
        CardInDeckPrefab = CustomResources.GetPrefabByName("UI/CardManager/CardDetail");
        prefabAttackValue = CustomResources.GetPrefabByName("AttackValueText");
        ManaPrefab = CustomResources.GetPrefabByName("UI/CardManager/UIManaCountForm");
        MaskBtn.gameObject.SetActive(false);
        DeckBtn.onClick.AddListener(ShowDialog);
        DeleteDeckBtn.onClick.AddListener(RemoveDeck);
        CopyBtn.onClick.AddListener(CopyDeck);
        RemoveRaceBtn.onClick.AddListener(RaceRemoveFromDeck);
        MaskBtn.onClick.AddListener(HideDialog);

        ChangeCancelBtn.onClick.AddListener(CancelChangeName);
        ChangeConfirmBtn.onClick.AddListener(ChangeName);
        RenameBtn.onClick.AddListener(ShowChangeNameObj);

        CombatValueExplain.onClick.AddListener(OpenCombatValueExplain);
        ChangeNameInput.onValueChanged.AddListener(CheckChangeName);
        // Init instantiates the prefabs loaded above, so it must run after them.
        Init();
    }
    #endregion

    #region 自定义方法
    public void Init()
    {
        CardInDeck script;
        // Creates DeckMaxNum hidden rows under CardInGroupTrans; RefreshDeckShow only fills them
        // when the pool is at least as large as the deck list.
        for (int i = 0; i < CardSystem.DeckMaxNum; i++)
        {
            GameObject obj = GameObject.Instantiate(CardInDeckPrefab);
            script = obj.GetComponent<CardInDeck>();
            script.DeckGroup = CardGroup;
            mCacheCardList.Add(script);
            obj.transform.SetParent(CardInGroupTrans);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(false);
        }

        // Six bars labelled 1 to 5 and 6+, one per ManaArray bucket.
        for (int i = 0; i < 6; i++)
        {
            ManaList.Add(UITool.生成对象(ManaPrefab, ManaBgTran).GetComponent<UIManaCountForm>());
            if (i == 5)
            {
                ManaList[5].Init("6+");
            }
            else
            {
                ManaList[i].Init((i + 1) + "");
            }
        }
    }

    public void PlayMove()
    {
        // Scrolls back to the top, then every pooled row, shown or not, plays ShowDeck with its
        // own index.
        ResetTran();
        for (int i = 0; i < mCacheCardList.Count; i++)
        {
            mCacheCardList[i].ShowDeck(i);
        }
    }

    /// <summary>
    /// 刷新整个界面
    /// </summary>
    /// <param name="deck"></param>
    public void Refresh(套牌 deck)
    {
        ChangeNameInput.text = deck.名称;
        DeckNameText.text = deck.名称;
        RefreshDeckShow(-1);
        RefreshRaceIcon();
        // Picks the label from the passed deck's own list and overrides the label that
        // RefreshDeckShow just set from cardSystem.deckCardNum: an empty or null list gives build,
        // fewer than DeckMaxNum gives fill, otherwise optimise.
        if (deck.Deck == null || deck.Deck.Count == 0)
        {
            DeckOptionText.text = LanguageTool.GetTextByKey("一键组卡");
        }
        else if (deck.Deck.Count < CardSystem.DeckMaxNum)
        {
            DeckOptionText.text = LanguageTool.GetTextByKey("一键补齐");
        }
        else
        {
            DeckOptionText.text = LanguageTool.GetTextByKey("一键优化");
        }
    }

    public bool isShowTip = false;       //此变量控制 如果是从提示框中点击的一键组卡 那么就不会再弹出卡组不够提示语

    /// <summary>
    /// Used as the Ok callback of the shortage message in DeckOptions, so the retry skips the
    /// owned-card check.
    /// </summary>
    public void Click()
    {
        isShowTip = true;
        DeckOptions();
    }

    public void DeckOptions()
    {
        // An empty deck with no chosen race falls back to creating a new deck; otherwise every
        // branch calls BuildDeck. A partial deck first checks owned cards, and a full deck marks
        // the refresh for the attack-value animation.
        if (GameCenter.cardSystem.deckCardNum == 0)
        {
            if (CardSystem.RaceIndex.Count == 0)
            {
                CardControl.Instance.AddNewDeckOnClick();
                return;
            }
            GameCenter.cardSystem.BuildDeck();
        }
        else if (GameCenter.cardSystem.deckCardNum < CardSystem.DeckMaxNum)
        {
            if (!isShowTip)
            {
                int cardTotalNum = 0;
                // Sums the owned cards of the deck's races; with DeckMaxNum 30 and races owning 12
                // and 10 cards, 22 < 30 shows the warning, whose Ok reruns this through Click.
                for (int i = 0; i < CardSystem.RaceIndex.Count; i++)
                {
                    cardTotalNum += Player.各个种族卡牌数量[CardSystem.RaceIndex[i]];
                }
                if (cardTotalNum < CardSystem.DeckMaxNum)
                {
                    MessageBox.ShowMessage("提示", "自动组卡卡牌不足提示", MessageBoxButtonChoice.Ok, Click, null);
                    return;
                }
            }
            GameCenter.cardSystem.BuildDeck();
            if (UIGuideManagerForm.Instance != null)
            {
                UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击一键组卡);
            }
        }
        else
        {
            GameCenter.cardSystem.BuildDeck();
            是否调整套牌 = true;
            isOptionBuild = true;
            if (UIGuideManagerForm.Instance != null)
            {
                UIGuideManagerForm.Instance.DoGuideUI(UIGuide.一键优化);
            }
        }
        isShowTip = false;
        GameCenter.cardSystem.RefreshCardInfo();
        // RefreshDeckShow also calls RefreshRaceIcon at its end, after it has recomputed
        // RaceIndex.
        RefreshRaceIcon();
        RefreshDeckShow(-1);
        if (!CardSystem.isInDeckFace)
        {
            Debug.Log("没有在组卡界面");
        }
        //重置卡牌位置
        PlayMove();

        // Index 1 gives an end position of 0, because 1 - 6 is not positive, so the tween heads
        // for the top; ResetTran right after also sets y to 0 directly.
        LerpMoveDeck(1);

        ResetTran();

        CardControl.Instance.RefreshCardAll(false);
    }

    /// <summary>
    /// 卡组显示两边的种族ICon
    /// </summary>
    public void RefreshRaceIcon()
    {
        var deckInfo = GameCenter.cardSystem.deckInfo;
        CardSystem.RaceIndex.Sort();
        if (CardSystem.RaceIndex == null || CardSystem.RaceIndex.Count < 0)
        {
            return;
        }
        // With two races the icons follow the sorted RaceIndex order, and each count comes from
        // Race1Num or Race2Num depending on whether deckInfo.种族1 equals the lower id. For example,
        // RaceIndex [2,5] with 种族1 = 5 shows Race2Num beside race 2 and Race1Num beside race 5.
        // With one race only the second icon is used.
        if (CardSystem.RaceIndex.Count > 1)
        {
            Race1Icon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + CardSystem.RaceIndex[0] + "_L");
            Race1NumText.text = (deckInfo.种族1 == CardSystem.RaceIndex[0] ? deckInfo.Race1Num : deckInfo.Race2Num) + "";
            Race1Icon.gameObject.SetActive(true);

            Race2Icon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + CardSystem.RaceIndex[1] + "_L");
            Race2NumText.text = (deckInfo.种族1 == CardSystem.RaceIndex[0] ? deckInfo.Race2Num : deckInfo.Race1Num) + "";
            Race2Icon.gameObject.SetActive(true);
        }
        else if (CardSystem.RaceIndex.Count == 1)
        {
            Race2Icon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + CardSystem.RaceIndex[0] + "_L");
            Race2NumText.text = deckInfo.Race1Num + "";
            Race2Icon.gameObject.SetActive(true);
            Race1Icon.gameObject.SetActive(false);
        }
        else
        {
            Race2Icon.gameObject.SetActive(false);
            Race1Icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示卡组数据
    /// </summary>
    /// <param name="id">id大于0时刷新某一张卡牌数据</param>
    public void RefreshDeckShow(int id = -1)
    {
        // RaceIndex is rebuilt from the sorted deck below, so the first two distinct card races in
        // sort order become the deck's races.
        CardSystem.RaceIndex.Clear();
        //先重新排下 因为卡组数量小于30时，一键组卡不会调用AdjustCard，就不会重新排列卡牌了
        GameCenter.cardSystem.cardInfoInDeck.Sort(new CardSortFunc());

        List<CardInfo> cardList = GameCenter.cardSystem.cardInfoInDeck;
        DisplayerNum = 0;
        // Rows are filled only when the pool can hold every entry; row i shows entry i and is
        // moved to sibling position i, so the layout follows the sort order.
        if (mCacheCardList.Count >= cardList.Count)
        {
            for (int i = 0; i < mCacheCardList.Count; i++)
            {
                if (i < cardList.Count)
                {
                    mCacheCardList[i].Show(true);
                    mCacheCardList[i].Refresh(cardList[i]);
                    DisplayerNum++;
                    mCacheCardList[i].transform.SetSiblingIndex(i);
                    if (CardSystem.RaceIndex.Count < 2 && !CardSystem.RaceIndex.Contains((int)cardList[i].GetCardRace()))
                    {
                        CardSystem.RaceIndex.Add((int)cardList[i].GetCardRace());
                    }

                    // A positive id marks the card that just changed: the list scrolls to it when
                    // there are more than six entries, and its row plays ShowDeckOnline.
                    if (id > 0 && cardList[i].dCardInfo.ID == id)
                    {
                        是否调整套牌 = true;
                        if (cardList.Count > 6)
                        {
                            LerpMoveDeck(i);
                        }
                        mCacheCardList[i].ShowDeckOnline();
                    }
                }
                else  //如果卡牌数量小于30 以下循环会运行并刷新出空卡牌数据
                {
                    mCacheCardList[i].Show(false);
                }
            }
        }
        if (GameCenter.cardSystem.deckCardNum == 0)
        {
            DeckOptionText.text = LanguageTool.GetTextByKey("一键组卡");
        }
        else if (GameCenter.cardSystem.deckCardNum < CardSystem.DeckMaxNum)
        {
            DeckOptionText.text = LanguageTool.GetTextByKey("一键补齐");
        }
        else
        {
            DeckOptionText.text = LanguageTool.GetTextByKey("一键优化");
        }

        // Rows can be dragged vertically only when more than eight are shown.
        CardInDeck.isCanDragVertical = DisplayerNum > 8;

        for (int i = 0; i < ManaList.Count; i++)
        {
            ManaList[i].Reset();
            ManaArray[i] = 0;
        }
        int attackValue = 0;
        // Attack value is the rarity weight times CardNum; for example, two copies of a rarity
        // weighted 5 add 10. The same copies go into ManaArray by cost: cost 0 or 1 to index 0,
        // cost 4 to index 3, cost 7 to index 5.
        for (int i = 0; i < cardList.Count; i++)
        {
            //战斗力累加
            attackValue += GameDatas.clientGameData.稀有度对应战斗力.Get((int)cardList[i].dCardInfo.稀有度) * cardList[i].CardNum;
            //费用计算
            int index = 0;
            if (cardList[i].GetCardCost() >= 6)
            {
                index = 5;
            }
            else if (cardList[i].GetCardCost() <= 1)
            {
                index = 0;
            }
            else
            {
                index = cardList[i].GetCardCost() - 1;
            }

            ManaArray[index] += cardList[i].CardNum;
        }
        战斗力显示.text = attackValue + "";

        // An empty deck clears the attack text, shows 0 and deactivates every pooled row.
        if (cardList.Count <= 0)
        {
            战斗力显示.text = string.Empty;
            CardNowNum.text = "0";
            for (int i = 0; i < mCacheCardList.Count; i++)
            {
                mCacheCardList[i].gameObject.SetActive(false);
            }
        }

        // Spawns an animation from the old value to the new one when the value changed and 是否调整套牌
        // is set; right after an optimise build only a rise is shown.
        if (mAttackValue != attackValue && 是否调整套牌)
        {
            if (!isOptionBuild || (isOptionBuild && mAttackValue < attackValue))
            {
                DeckAttackValue value = UITool.生成对象(prefabAttackValue, AttackContent).GetComponent<DeckAttackValue>();
                value.Init(mAttackValue, attackValue);
            }

        }
        // Cleared on every refresh, so the optimise rule applies to one refresh only; the new
        // value becomes the baseline for the next comparison.
        isOptionBuild = false;
        mAttackValue = attackValue;
        CardTotalNum.text = CardSystem.DeckMaxNum + "";
        // The current count is coloured B42626 while the deck is short of DeckMaxNum.
        CardNowNum.text = GameCenter.cardSystem.deckCardNum < CardSystem.DeckMaxNum ? UITool.添加颜色("B42626", GameCenter.cardSystem.deckCardNum.ToString()) : GameCenter.cardSystem.deckCardNum.ToString();
        RefreshRaceIcon();
        CalcMana();
    }

    /// <summary>
    /// 删除此卡组
    /// </summary>
    public void RemoveDeck()
    {
        //这时候删除的是卡组在卡组界面的index 不是服务器的下标
        if (CardControl.Instance != null)
        {
            CardControl.Instance.RemoveDeckOnClick(GameCenter.cardSystem.deckIndex);
        }
    }

    //财经界面上点击种族对应的删除按钮
    public void RemoveDeckRace1()
    {
        // Hides the badge at once and asks the card system to drop race slot 0; RemoveDeckRace2
        // does the same for slot 1.
        DeckRace1.gameObject.SetActive(false);
        GameCenter.cardSystem.RemoveDeckRace(0);
    }

    public void RemoveDeckRace2()
    {
        DeckRace2.gameObject.SetActive(false);
        GameCenter.cardSystem.RemoveDeckRace(1);
    }
    /// <summary>
    /// 复制卡组  1 发送创造卡组协议  2 自行刷新主界面 关闭卡组详情界面
    /// </summary>
    public void CopyDeck()
    {
        // Refuses once the saved deck count reaches the base deck limit plus the player's extra
        // limit.
        if (Player.PlayerData.DeckList.Count >= GameDatas.clientGameData.玩家套牌数上限 + Player.卡组上限)
        {
            MessageBox.ShowMessage("提示", "新建套牌失败");
            return;
        }

        if (CardControl.Instance != null)
        {
            GameCenter.cardSystem.isCopy = true;
            CardControl.Instance.DeckConfirmOnClick();
        }
    }

    public void ShowDialog()
    {
        MaskBtn.gameObject.SetActive(true);
        DialogObj.SetActive(true);
        RaceRemoveFromDeck();

        // Registers HideDialog with UITool as the close action of the current form.
        UITool.RegisterCurrentForm(HideDialog);
    }

    public void HideDialog()
    {
        // Returns early when the dialog is already hidden, so both the mask button and the
        // registered close action can call this.
        if (!DialogObj.activeSelf)
        {
            return;
        }
        MaskBtn.gameObject.SetActive(false);
        DialogObj.SetActive(false);
    }
    #endregion

    private byte[] bytes;
    private string oldName = string.Empty;
    public void CalcMana()
    {
        // The scale passed to every bar is 2 when the tallest bucket holds fewer than 15 cards and
        // 1 otherwise: a peak of 9 passes 2, and a peak of 15 passes 1.
        int maxValue = 1;
        if (Mathf.Max(ManaArray) < 15)
        {
            maxValue = 2;
        }
        for (int i = 0; i < ManaList.Count; i++)
        {
            ManaList[i].Refresh(ManaArray[i], maxValue);
        }
    }

    public void ResetTran()
    {
        // Keeps x and sets the content's y to 0, the top of the list.
        CardInGroupTrans.anchoredPosition = new Vector2(CardInGroupTrans.anchoredPosition.x, 0);
    }

    /// <summary>
    /// 平滑移动到某张牌
    /// </summary>
    /// <param name="i"></param>
    public void LerpMoveDeck(int i)
    {
        // The target y is 105 units per card past the sixth: i = 10 gives (10-6)*105 = 420, and
        // any i of 6 or less gives 0. Duration is distance over 2520, so a 420-unit move takes
        // about 0.17 seconds.
        cardStartValue = CardInGroupTrans.anchoredPosition.y;
        cardEndValue = (i - 6) > 0 ? (i - 6) : 0;
        cardEndValue *= 105;
        isLerpMoveDeck = true;
        lerpSpeed = Mathf.Abs(cardEndValue - cardStartValue) / 2520f;
        ScrollTween = CardInGroupTrans.DOAnchorPosY((float)(cardEndValue), lerpSpeed);
        ScrollTween.PlayForward();
    }

    /// <summary>
    /// 没有种族时 种族标签隐藏
    /// </summary>
    public void RaceRemoveFromDeck()
    {
        // Shows one badge per RaceIndex entry, up to two, and fills the counts with the same 种族1
        // matching rule as RefreshRaceIcon; with no races both badges and texts are blanked. The
        // container is shown in every case.
        if (CardSystem.RaceIndex.Count > 0)
        {
            DeckRace1.gameObject.SetActive(true);
            DeckRace1.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + CardSystem.RaceIndex[0] + "_L");
            if (CardSystem.RaceIndex.Count > 1)
            {
                DeckRace2.gameObject.SetActive(true);
                DeckRace2.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + CardSystem.RaceIndex[1] + "_L");
            }
            else
            {
                DeckRace2.gameObject.SetActive(false);
            }
        }
        else
        {
            DeckRace1.gameObject.SetActive(false);
            DeckRace2.gameObject.SetActive(false);
        }

        if (CardSystem.RaceIndex.Count > 0)
        {
            var deckInfo = GameCenter.cardSystem.deckInfo;
            DeckRace1Text.text = (deckInfo.种族1 == CardSystem.RaceIndex[0] ? deckInfo.Race1Num : deckInfo.Race2Num) + "";
            DeckRace2Text.text = (deckInfo.种族1 == CardSystem.RaceIndex[0] ? deckInfo.Race2Num : deckInfo.Race1Num) + "";
        }
        else
        {
            DeckRace1Text.text = DeckRace2Text.text = string.Empty;
        }
        RaceRemoveObj.SetActive(true);
    }

    /// <summary>
    /// 改变卡组名称面板的响应
    /// </summary>
    public void CheckChangeName(string str)
    {
        // Runs on every edit. Input whose trimmed Encoding.Default byte length exceeds 12 is
        // rolled back to the last accepted text; otherwise it becomes the accepted text. Because
        // the limit counts bytes, characters that encode to several bytes use it up faster.
        // Setting the text fires this again with the old value, which passes.
        bytes = Encoding.Default.GetBytes(str.Trim());
        if (bytes.Length > 12)
        {
            ChangeNameInput.text = oldName;
        }
        else
        {
            oldName = str;
        }
    }

    /// <summary>
    /// 改变名称
    /// </summary>
    public void ChangeName()
    {
        // Rejects blank names and names over 12 bytes with a message; the label and the saved name
        // use the untrimmed text, and both are updated only when CardControl exists.
        if (string.IsNullOrEmpty(ChangeNameInput.text.Trim()))
        {
            MessageBox.ShowMessage("提示", "卡组名称不能为空");
            return;
        }
        var bytes = Encoding.Default.GetBytes(ChangeNameInput.text.Trim());
        if (bytes.Length > 12)
        {
            MessageBox.ShowMessage("提示", "卡组名称过长");
            return;
        }

        if (CardControl.Instance != null)
        {
            DeckNameText.text = ChangeNameInput.text;
            CardControl.Instance.SaveDeckName(ChangeNameInput.text);
        }
    }

    /// <summary>
    /// 取消修改名称 关闭改名面板
    /// </summary>
    public void CancelChangeName()
    {
        // Clearing the text also fires CheckChangeName, which stores the empty string as the
        // accepted value.
        ChangeNameInput.text = string.Empty;
        ChangeNameObj.SetActive(false);
    }

    /// <summary>
    /// 显示改名界面
    /// </summary>
    public void ShowChangeNameObj()
    {
        ChangeNameObj.SetActive(true);
        // Pre-fills the current deck name from deckInfo; ForceLabelUpdate redraws the label right
        // away.
        ChangeNameInput.text = GameCenter.cardSystem.deckInfo.名称;
        ChangeNameInput.ForceLabelUpdate();
    }

    /// <summary>
    /// 开启战斗力详解
    /// </summary>
    private void OpenCombatValueExplain()
    {
        if (!Explain.activeSelf)
        {
            Explain.SetActive(true);
        }
        // Fills the explanation with the attack weights for rarities 0 to 3, taken from the table
        // that RefreshDeckShow sums.
        ExplainText.text = LanguageTool.GetTextByKey("战斗力详解", GameDatas.clientGameData.稀有度对应战斗力.Get(0),
            GameDatas.clientGameData.稀有度对应战斗力.Get(1),
            GameDatas.clientGameData.稀有度对应战斗力.Get(2), GameDatas.clientGameData.稀有度对应战斗力.Get(3));
    }

    public CardInDeck GetCardInDeck(int id)
    {
        // Returns the first pooled row whose card id matches, or null when the pool is empty or no
        // row matches.
        if (mCacheCardList == null || mCacheCardList.Count == 0)
        {
            return null;
        }
        return mCacheCardList.Find(s => s.cardInfo != null && s.cardInfo.GetCardID() == id);
    }
}
