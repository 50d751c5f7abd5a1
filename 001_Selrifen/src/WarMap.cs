/*
 * Runs the campaign map screen. Create builds one WarMapItem page per sub-map of campaign m_mapID,
 * and Refresh shows or hides those pages by unlock count. Paging moves goMap left by Screen_X per
 * page. A battle panel shows enemies and the reward tiers. ChallengeBattle checks vitality and the
 * deck before it sends a challenge request, and server replies come back through the EventManager
 * handlers registered in Init and Start. The required order is Awake (singleton, drag callbacks,
 * Screen_X), then Init (prefab and handlers), then Create, which ends in Refresh. Refresh sets
 * m_maxPage and restores the page saved in PlayerPrefs, which SavePosition writes.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;
using System.IO;
using UnityEngine;
using System.Text;
using SimpleJSON;
using ProtoBuf;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A singleton MonoBehaviour. It holds the page state (m_pageIndex, m_maxPage, Screen_X) and the
/// lists of spawned icons that each reopen of a panel destroys and rebuilds.
/// </summary>
public class WarMap : MonoBehaviour
{
    /// <summary>
    /// Container of the page items. Its local x is always set to -m_pageIndex * Screen_X, so
    /// changing that value selects which page is visible.
    /// </summary>
    [SerializeField] private GameObject goMap;

	///// 战役描述面板 /////
	[SerializeField] private GameObject goDesc;
	[SerializeField] private Text textName;
	[SerializeField] private Text textDesc;
    [SerializeField] private Text textCardNumLimit;

    [SerializeField] private Text textWarName;
    [SerializeField] private Text textWarCount;
    [SerializeField] private Text textPlayerMP;
    [SerializeField] private Text textPlayerDiamond;
    [SerializeField] private Text textPlayerGold;
	public Canvas WarMapCanvas;
    [SerializeField] private Button buttonPrev;
    [SerializeField] private Button buttonNext;
    [SerializeField] private TweenPosition tpWarMap;
    [SerializeField] private GameObject goBattleMessageBox;
    [SerializeField] private Text textBattleMessageBox;
    public Button EnterShopBtn;
    public Button EnterDeckBtn;
    public Button EnterAchievementBtn;
    public Button EnterBattleBtn;
    [HideInInspector]
    public TweenScale EnterWorldTipScale;
    private TweenScale AchivementTipScale;
    private TweenScale ShopTipScale;
    private TweenScale DeckTipScale;

	/// <summary>
	/// 战斗描述
	/// </summary>
	[SerializeField] private GameObject goBattleDesc;
    public GameObject bossIcon;
    [SerializeField] private Text textBattleName;
    [SerializeField] private Text textBonus1;
    [SerializeField] private Text textBonus2;
    [SerializeField] private Image imageCheck1;
    [SerializeField] private Image imageCheck2;
    [SerializeField] private Image imageBonus1;
    [SerializeField] private Image imageBonus2;
    public GameObject goBonus;
    public Text testNoBonus;
    public Image imageChallenge;

    // 最后点击挑战按钮时间
    private DateTime dtLastClickChallengeButton;

    /// <summary>
    /// 卡组滑动条隐藏时间
    /// </summary>
    private float fDeckScrollBarHideTime;
    private BattleDeck[] battleDecks;

    [SerializeField] private GameObject goBattleBonus;
    [SerializeField] private Text textFinalBonus;
    [SerializeField] private Image imageBonusWindow;
    [SerializeField] private Image imageBonusFrame;
    [SerializeField] private Button buttonCloseBonus;
    [SerializeField] private RectTransform textBonusTran;

    [SerializeField] private GameObject goCardInfo;

    /// <summary>
    /// Read from PlayerPrefs in Start. Create and Refresh reset it to 0 whenever it falls outside
    /// the campaign's battle list.
    /// </summary>
    [HideInInspector] public int mapIndex = 0;
    /// <summary>
    /// Campaign id that drives every table lookup. A value of 0 makes Create log and return before
    /// building anything, and getAchievement maps only 1 to 8 to a specific task type.
    /// </summary>
    [HideInInspector] public int m_mapID = 0;
    public bool isShowDesc;
    GameObject PrefabWarMapItem;
    public 战役 war;

    /// <summary>
    /// Set elsewhere. CloseBattleBonus consumes it once, clears it, and then plays the unlock tween
    /// and effects.
    /// </summary>
    public bool isPlayUnlockEffect;
    public float iUnlockMoveX;
    /// <summary>
    /// Page to scroll to after an unlock. A value of 0 means no scroll, and the tween callback
    /// resets it to 0.
    /// </summary>
    public int m_unlockPage;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened WarMap is the one returned.
    /// </summary>
    public static WarMap Instance { get { return _Instance; } }
    static WarMap _Instance = null;

    public int CurPageIndex { get { return m_pageIndex; } }

    /// <summary>
    /// Shows vitality as "current/cap" from the client config, plus gold and diamonds from
    /// Player.PlayerData. The purchase and challenge results call it after currencies change.
    /// </summary>
    public void 刷新金币()
    {
        textPlayerMP.text = Player.PlayerData.Vitality + "/" + GameDatas.clientGameData.玩家活力值上限;
        textPlayerGold.text = Player.PlayerData.Gold.ToString();
        textPlayerDiamond.text = Player.PlayerData.Diamonds.ToString();
    }
    /// <summary>
    /// Must run before Create, because Create instantiates PrefabWarMapItem. The three handlers
    /// registered here are removed again in OnDestroy.
    /// </summary>
    public void Init()
    {
        PrefabWarMapItem = CustomResources.GetPrefabByName("UI/PVE/PrefabWarMapItem");

        Singleton<EventManager>.Instance.RegisterEventHandle<bool, object>(UIEventDefine.UIPVEEnterFight, 消息处理_请求挑战关卡结果);
        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIBuyVitality, BuyEnergyResult);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIRecoveryVitality, 恢复活力);
    }

    /// <summary>
    /// Child lookups use fixed hierarchy paths and throw if that structure changes. The drag
    /// component gets the same page callbacks as the arrow buttons, so dragging and clicking share
    /// one page index.
    /// </summary>
    void Awake()
    {
        _Instance = this;
        EnterWorldTipScale = transform.Find("goUI/ButtonEnterShop/tip").GetComponent<TweenScale>();
        AchivementTipScale = transform.Find("goUI/ButtonAchivement/tip").GetComponent<TweenScale>();
        DeckTipScale = transform.Find("goUI/ButtonDeck/tip").GetComponent<TweenScale>();
        m_leftBtn = transform.Find("leftBtn").GetComponent<Button>();
        m_rightBtn = transform.Find("rightBtn").GetComponent<Button>();

        WarMapDrag drag = goMap.GetComponent<WarMapDrag>();
        drag.m_keepPageCall = onPageKeep;
        drag.m_pageDownCall = onPageDown;
        drag.m_pageUpCall = onPageUp;

        // sr is how much wider the screen is than the 1334x750 reference. For 2436x1125, the ratio
        // is 2.1653 against 1.7787, so sr ≈ 1.2174 and Screen_X ≈ 1624. Narrower screens, such as
        // 1024x768, keep Screen_X = 1334.
        float sr = (float)Screen.width / (float)Screen.height / (1334 / 750.0f);
        Screen_X = (float)Screen.width / (float)Screen.height > 1334 / 750.0f ? 1334.0f * sr : 1334.0f;

        // The screen starts hidden. OnEnable runs later, when something activates it.
        gameObject.SetActive(false);
        initGuidePos();
    }

    /// <summary>
    /// Arrow buttons step one page with the same clamping as a drag. The energy buttons open the
    /// purchase panel, send the purchase request, or jump to the store.
    /// </summary>
    void Start()
    {
        m_leftBtn.onClick.AddListener(onPageDown);
        m_rightBtn.onClick.AddListener(onPageUp);

        goBuyEnergy.onClick.AddListener(OnClickEnergyBtn);
        energyBuyBtn.onClick.AddListener(OnClickBuyEnergyBtn);
        goBuyRMB.onClick.AddListener(OnClickGoStore);

        // Overrides the field initializer. After Start, ChallengeBattle skips the full-deck size
        // check unless the flag is set again.
        是否开启30张验证 = false;

        // The key is prefixed with the account so each account keeps its own value.
        mapIndex = PlayerPrefs.GetInt(ClientSetting.Account + "MapIndex", 0);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIPVE_Refresh, Refresh);
    }
    public bool 是否开启30张验证 = true;
    /// <summary>
    /// Caches the task button's y into the static yValue. It also routes the back action to
    /// ScenePVE.BackHome and drops every CloseCurrentForm handler, so no earlier panel closer stays
    /// registered.
    /// </summary>
    void OnEnable()
    {
        yValue = taskbtnTran.transform.localPosition.y;
        Launcher.SetBackAction(ScenePVE.Instance.BackHome);
        textPlayerMP.text = Player.PlayerData.Vitality + "/" + GameDatas.clientGameData.玩家活力值上限;

        Singleton<EventManager>.Instance.UnRegisterType(UIEventDefine.CloseCurrentForm);
    }

    /// <summary>
    /// Mirrors the registrations in Init and Start, so no handler outlives this object.
    /// </summary>
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIBuyVitality, BuyEnergyResult);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIRecoveryVitality, 恢复活力);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<bool, object>(UIEventDefine.UIPVEEnterFight, 消息处理_请求挑战关卡结果);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIPVE_Refresh, Refresh);
    }

    /// <summary>
    /// Page items in creation order. Create destroys and refills the list, and Refresh decides
    /// which items stay active.
    /// </summary>
    private List<WarMapItem> listWarMapItems = new List<WarMapItem>();

    /// <summary>
    /// The campaign id must be nonzero and present in the battle table. Old items are destroyed
    /// before new ones are created, so calling Create again rebuilds rather than duplicates.
    /// </summary>
    public void Create()
    {
		
        if (m_mapID == 0)
        {
            Debug.Log("错误：地图数据文件为空");
            return;
        }

        //生成各战役
        T_battleBean battle = SrcFactory.t_battleContainer.GetBean(m_mapID);
        if(battle == null)
        {
            FLogger.Log("错误：地图数据文件为空m_mapID=" + m_mapID);
            return;
        }
        // 清除原来还存在的WarMapItem        
        foreach (WarMapItem wmi in listWarMapItems)
        {
            Destroy(wmi.gameObject);
        }
        listWarMapItems.Clear();
        // Uses the previous page values. Refresh, at the end of Create, recomputes them and
        // refreshes the buttons again.
        RefreshPageBtn();

        m_backgroundImage.sprite = CustomResources.GetSpriteByName("UI/Textures/" + battle.Picture);

        List<List<string>> list = NewWorldMap.getMapBattleList(m_mapID);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = UITool.生成对象(PrefabWarMapItem, goMap.transform);
            WarMapItem wmi = go.GetComponent<WarMapItem>();
            RectTransform rt = go.GetComponent<RectTransform>();
            // Each page is exactly Screen_X wide and 750 high, which is why page n sits at n *
            // Screen_X in goMap.
            rt.sizeDelta = new Vector2(Screen_X, 750);
            wmi.Refresh(list[i], i+1);
            listWarMapItems.Add(wmi);
        }

        textWarName.text = LanguageTool.GetTextByKey(battle.Name);
        textPlayerMP.text = Player.PlayerData.Vitality + "/" + GameDatas.clientGameData.玩家活力值上限;
        textPlayerGold.text = Player.PlayerData.Gold.ToString();
        textPlayerDiamond.text = Player.PlayerData.Diamonds.ToString();

        // Clamped here because the saved mapIndex may come from another campaign with more
        // battles.
        if (mapIndex < 0 || mapIndex > NewWorldMap.getMapBattleList(m_mapID).Count - 1)
        {
            mapIndex = 0;
        }

        Refresh();
    }

    private void onDragMap(Vector2 pos)
    {
    }

    public Transform taskbtnTran;
    public Transform deckBtnTran;
    public static float yValue;
	/// <summary>
	/// Counts the unlocked sub-maps and classifies each item: at or below the count it is shown
	/// with unlockMap(false), the next one is shown with unlockMap(true), and later ones are
	/// hidden. m_maxPage counts the active items. Example: with 3 unlocked and 6 items, items 1 to
	/// 4 are active and 5 to 6 hidden, so m_maxPage = 4.
	/// </summary>
	public void Refresh()
	{
		int unlockMapCount = NewWorldMap.getUnlockMapCount(m_mapID);

        T_battleBean battle = SrcFactory.t_battleContainer.GetBean(m_mapID);

        m_maxPage = 0;
		foreach (WarMapItem wmi in listWarMapItems)
		{
			wmi.Refresh(null,0);

            if (wmi.m_subMapID <= unlockMapCount)
            {
                wmi.unlockMap(false);
                wmi.gameObject.SetActive(true);
               
            }
            else if (wmi.m_subMapID == unlockMapCount + 1) 
            {
                wmi.unlockMap(true);
                wmi.gameObject.SetActive(true);
            }
            else if (wmi.m_subMapID >= unlockMapCount + 2)
            {
                wmi.gameObject.SetActive(false);
            }

            if (wmi.gameObject.activeSelf)
            {
                m_maxPage++;
            }
        }

		textWarName.text = LanguageTool.GetTextByKey(battle.Name);
		textPlayerMP.text = Player.PlayerData.Vitality + "/" + GameDatas.clientGameData.玩家活力值上限;
		textPlayerGold.text = Player.PlayerData.Gold.ToString();
		textPlayerDiamond.text = Player.PlayerData.Diamonds.ToString();

		if (mapIndex < 0 || mapIndex > NewWorldMap.getMapBattleList(m_mapID).Count - 1)
		{
			mapIndex = 0;
		}

		// Only requests a balloon when some are pending. 生成气球 also returns early while a balloon
		// already exists.
		if (GameCenter.pveSystem.BalloonNum > 0)
		{
			生成气球(GameCenter.pveSystem.BalloonNum);
		}
		// The saved page is capped at the unlock count minus one. Example: a saved 5 with 3
		// unlocked restores page 2, placing goMap at -2 * Screen_X.
		int lastPosition = PlayerPrefs.GetInt(ClientSetting.Account + "War_" + m_mapID + "_MapPosition", 0);
		int maxPosition = (NewWorldMap.getUnlockMapCount(m_mapID) - 1);
		m_pageIndex = lastPosition > maxPosition ? maxPosition : lastPosition;
		goMap.transform.localPosition = new Vector2(-m_pageIndex * Screen_X, 0);
		RefreshPageBtn();

        RefreshAchievement();
    }

    public void RefreshAchievement()
    {
        m_achievementText.text = getAchievement();
    }

    /// <summary>
    /// The left arrow shows only above page 0, and the right arrow only below the last active page.
    /// Example: with m_maxPage 4, page 3 hides the right arrow.
    /// </summary>
    private void RefreshPageBtn()
    {
        m_leftBtn.gameObject.SetActive(m_pageIndex > 0);
        m_rightBtn.gameObject.SetActive(m_pageIndex < m_maxPage-1);
    }

    /// <summary>
    /// Maps m_mapID 1 to 8 onto an achievement task type, and any other id keeps the default. Rate
    /// is the progress and Reward is the index of the next tier in the task's TaskTimes JSON array.
    /// Example: with TaskTimes [3,6,10], Reward 1 targets 6, and Reward 5 (past the end) targets
    /// the last entry, 10.
    /// </summary>
    private string getAchievement()
    {
        TaskSubdivideType achievementType = TaskSubdivideType.RoadOfTruthBattle;
        switch (m_mapID)
        {
            case 1:
                achievementType = TaskSubdivideType.RoadOfTruthBattle;
                break;
            case 2:
                achievementType = TaskSubdivideType.OverlordBattles;
                break;
            case 3:
                achievementType = TaskSubdivideType.BattleOfArcadia;
                break;
            case 4:
                achievementType = TaskSubdivideType.BattleOfBliss;
                break;
            case 5:
                achievementType = TaskSubdivideType.AbyssBattle;
                break;
            case 6:
                achievementType = TaskSubdivideType.ArmageddonMission;
                break;
            case 7:
                achievementType = TaskSubdivideType.UltimateArtBattle;
                break;
            case 8:
                achievementType = TaskSubdivideType.ImperialGloryCampaign;
                break;
        }

        T_taskBean task = SrcFactory.t_taskContainer.GetBean((int)achievementType);
        int curComplate = 0;
        int nextReward = 0;
        int allComplate = 0;

        // Any parse or lookup exception is only logged. Both numbers then stay at 0, and the
        // progress shows as 0 of 0 using the met colour.
        try
        {
            if (GameCenter.taskSystem.AchievementInfoMap.ContainsKey(achievementType))
            {
                curComplate = GameCenter.taskSystem.AchievementInfoMap[achievementType].Rate;
                nextReward = GameCenter.taskSystem.AchievementInfoMap[achievementType].Reward;
            }

            SimpleJSON.JSONArray list = SimpleJSON.JSON.Parse(task.TaskTimes).AsArray;
            allComplate = list.Count - 1 < nextReward ? int.Parse(list[list.Count - 1]) : int.Parse(list[nextReward]);  //得到要求
        }
        catch (Exception ex)
        {
            Debug.Log("Exception" + ex);
        }

        int roadCurComplate = curComplate;
        int roadAllComplate = allComplate;
        // The progress number is wrapped in the first colour while below the target and in the
        // second once met. The target itself is passed uncoloured.
        if (roadCurComplate < roadAllComplate)
        {  //未达成显示红色
            return LanguageTool.GetTextByKey("成就奖励通关", string.Format("<color=#FD959BFF>{0}</color>", roadCurComplate), roadAllComplate);
        }
        else
        {
            return LanguageTool.GetTextByKey("成就奖励通关", string.Format("<color=#74F284FF>{0}</color>", roadCurComplate), roadAllComplate);
        }
    }

    /// <summary>
    /// Besides hiding the panel, it notifies the guide system so a tutorial step waiting on 关闭描述
    /// can advance.
    /// </summary>
    public void CloseDesc()
    {
        goDesc.SetActive(false);

        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.关闭描述, 0);
        }
    }

    /// <summary>
    /// 显示战役描述界面
    /// </summary>
    public void ShowWarDesc()
    {
        // Returns silently for an unknown campaign. The description text key is the campaign name
        // key with "描述" appended.
        T_battleBean battle = SrcFactory.t_battleContainer.GetBean(m_mapID);
        if (battle == null)
        {
            return;
        }

        textWarName.text = LanguageTool.GetTextByKey(battle.Name);
        textName.text = LanguageTool.GetTextByKey(battle.Name);
        textDesc.text = LanguageTool.GetTextByKey(battle.Name+"描述");

        // A positive Race_min means the campaign requires a minimum number of cards of one race.
        // The race enum name and that minimum fill the localized template.
        if (battle.Race_min > 0)
        {
            textCardNumLimit.text = string.Format(LanguageTool.GetTextByKey("参战条件_有"), LanguageTool.GetTextByKey(((种族枚举)battle.Race).ToString()), battle.Race_min);
        }
        else
        {
            textCardNumLimit.text = LanguageTool.GetTextByKey("参战条件_无");
        }

        goDesc.SetActive(true);
    }

    public void ShowBattleMessageBox(string text)
    {
        textBattleMessageBox.text = text;
        goBattleMessageBox.SetActive(true);
    }

    public void CloseBattleLock()
    {
        goBattleMessageBox.SetActive(false);
    }

    public Image goBattleImage;

    public GameObject bossImage;
    /// <summary>
    /// Looks up the PVE row by its string id and registers CloseBattleDesc as the current form's
    /// close action. Type 2 stages get the boss visuals and cost icon.
    /// </summary>
    public void ShowBattleDesc(string battleID)
    {
        T_pveBean battleData = SrcFactory.t_pveContainer.GetBean(battleID);
        UITool.RegisterCurrentForm(CloseBattleDesc);

        if (battleData.Type == 2)
        {
            bossIcon.SetActive(true);
            energyIcon.SetActive(true);
            bossImage.SetActive(true);
            goBattleImage.sprite = CustomResources.GetSpriteByName("UI/Common/bg_battle_2");

            // The first time per account that a type 2 stage is opened, an explanation box is
            // shown and the flag is set to 1 before returning. The OK callback calls
            // ShowBattleDesc again, and because the flag is now 1, the panel then opens normally.
            if (PlayerPrefs.GetInt(ClientSetting.Account + "是否完成大岛引导") == 0)
            {
                MessageBox.ShowMessage("挑战关", UITool.添加换行符(LanguageTool.GetTextByKey("挑战关提示")), MessageBoxButtonChoice.Ok, () =>
                {
                    ShowBattleDesc(battleData.Id);
                });
                PlayerPrefs.SetInt(ClientSetting.Account + "是否完成大岛引导", 1);
                return;
            }

        }
        else
        {
            energyIcon.SetActive(false);
            bossIcon.SetActive(false);
            bossImage.SetActive(false);
            goBattleImage.sprite = CustomResources.GetSpriteByName("UI/Common/bg_battle_1");
        }
        
        // Stores the current page so Refresh restores this position when the map is rebuilt after
        // the battle.
        SavePosition();

        textBattleName.text = LanguageTool.GetTextByKey(battleData.Name);

        // This list holds both the enemy icons and the reward card icons spawned below, so one
        // pass clears everything from the previous opening.
        foreach (var item in listOldBossImages)
        {
            Destroy(item);
        }
        listOldBossImages.Clear();

        if (battleData.Enemy_display != null)
        {
            List<int> ed_list = NewWorldMap.StringToList(battleData.Enemy_display);
            for (int i = 0; i < ed_list.Count; i++)
            {
                // At most three enemies are placed. x = i*170 - 170 gives -170, 0, 170 at y 140,
                // and a zero id skips its slot without shifting the others.
                if (i > 2)
                {
                    break;
                }
                if (ed_list[i] > 0)
                {
                    GameObject go = AddBossIcon(goBattleDesc.transform, ed_list[i], i * 170 - 170, 140);
                    listOldBossImages.Add(go);
                }
            }
        }

        foreach (var item in listOldBonusImages)
        {
            Destroy(item);
        }
        listOldBonusImages.Clear();

        // With no record, a fresh record (zero wins) is used so the reward logic below always has
        // a value.
        玩家关卡记录 rec = Player.获取玩家关卡记录(m_mapID, battleData.Id);
        if (rec == null)
        {
            rec = new 玩家关卡记录();
        }
        // Two or more wins hide both reward tiers and the challenge marker, and show the no-bonus
        // text instead.
        if (rec.胜利次数 >= 2)
        {
            goBonus.gameObject.SetActive(false);
            testNoBonus.gameObject.SetActive(true);
            imageChallenge.gameObject.SetActive(false);
        }
        else
        {
            if (battleData.Gold_reward1 > 0)
            {
                textBonus1.text = battleData.Gold_reward1.ToString();
                textBonus1.gameObject.SetActive(true);
                imageBonus1.gameObject.SetActive(true);
            }
            else
            {
                textBonus1.gameObject.SetActive(false);
                imageBonus1.gameObject.SetActive(false);
            }
            int cardIndex = 0;
            if (battleData.Card_reward1 != null)
            {
                List<int> bonus1_list = NewWorldMap.StringToList(battleData.Card_reward1);
                for (int i = 0; i < bonus1_list.Count; i++)
                {
                    if (bonus1_list[i] > 0)
                    {
                        // Only positive ids advance cardIndex, so zeros leave no gaps. Example:
                        // ids [0,12,34] place two icons at x 186 and 294, to the right of the gold
                        // amount.
                        listOldBossImages.Add(AddCardIcon(textBonus1.transform.parent, bonus1_list[i], cardIndex * 108 + 186, 0));
                        cardIndex++;
                    }
                }
            }
            // Tier 1 is marked claimed after one win, and tier 2 (below) after two.
            imageCheck1.gameObject.SetActive(rec.胜利次数 > 0);

            if (battleData.Gold_reward2 > 0)
            {
                textBonus2.text = battleData.Gold_reward2.ToString();
                textBonus2.gameObject.SetActive(true);
                imageBonus2.gameObject.SetActive(true);
            }
            else
            {
                textBonus2.gameObject.SetActive(false);
                imageBonus2.gameObject.SetActive(false);
            }
            cardIndex = 0;
            if (battleData.Card_reward2 != null)
            {
                List<int> bonus2_list = NewWorldMap.StringToList(battleData.Card_reward2);
                for (int i = 0; i < bonus2_list.Count; i++)
                {
                    if (bonus2_list[i] > 0)
                    {
                        listOldBossImages.Add(AddCardIcon(textBonus2.transform.parent, bonus2_list[i], cardIndex * 108 + 186, 0));
                        cardIndex++;
                    }
                }
            }
            imageCheck2.gameObject.SetActive(rec.胜利次数 > 1);
            cardIndex = 0;
            goBonus.gameObject.SetActive(true);
            testNoBonus.gameObject.SetActive(false);
            imageChallenge.gameObject.SetActive(true);

        }

        //战役进度
        string sn = battleData.Id.Substring(battleData.Id.IndexOf('_') + 1);
        // Takes the part after the first '_' of the stage id. Example: "3_12" gives 12.
        // ChallengeBattle rebuilds the id from Player.curMapID and this number.
        int battleNum = Convert.ToInt32(sn);
        Player.curBattleID = battleNum;

        goBattleDesc.SetActive(true);

        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击关卡, 0);
        }
    }

    public void CloseBattleDesc()
    {
        if (goBattleDesc != null)
        {
            goBattleDesc.SetActive(false);
        }
    }
    /// <summary>
    /// The card detail form is created once, on first use, and reused afterwards.
    /// </summary>
    private GameObject m_Obj;

    public void ShowCardDetail(int CardID)
    {

        if (m_Obj == null)
        {
            m_Obj = UITool.生成对象(CustomResources.GetPrefabByName("UI/UIShowCardDetailForm"), GameMain.Instance.canvasBonus.transform);
        }
        ShowCardDetail view = m_Obj.GetComponent<ShowCardDetail>();
        // Passes this map's own transform position, not the clicked card's.
        view.ShowCardInfo(CardID, transform.position);
        m_Obj.SetActive(true);
    }

    /// <summary>
    /// 挑战战斗
    /// </summary>
    public void ChallengeBattle()
    {
        //防止双击
        if (DateTime.Now < dtLastClickChallengeButton)
        {
            return;
        }
        // The next allowed click is set 3 seconds ahead before any checks, so even a rejected
        // attempt blocks further taps for 3 seconds.
        dtLastClickChallengeButton = DateTime.Now.AddSeconds(3);
        
        T_pveBean pveBean = SrcFactory.t_pveContainer.GetBean(Player.curMapID + "_" + Player.curBattleID);
        T_battleBean battleBean = SrcFactory.t_battleContainer.GetBean(Player.curMapID);

        // The vitality check applies only when the stage has no record or fewer than 3 wins. When
        // vitality falls short, the purchase panel is prepared and opened instead of sending the
        // request.
        if (Player.PlayerData.Vitality < pveBean.Cost && (Player.获取玩家关卡记录(m_mapID, Player.curBattleID) == null || (Player.获取玩家关卡记录(m_mapID, Player.curBattleID) != null && Player.获取玩家关卡记录(m_mapID, Player.curBattleID).胜利次数 < 3)))
        {
            // Each row of the energy table is one purchase for the day, so the number of rows is
            // the daily limit.
            if (Player.PlayerData.TodayBuyEnergyCount >= SrcFactory.t_energyContainer.GetList.Count)
            {
                bonusText.text = LanguageTool.GetTextByKey("挑战界面活力不足提示");
                titleText.text = LanguageTool.GetTextByKey("提示");
                energyBuyBtn.enabled = false;
                energyBuyBtn.GetComponent<Image>().material = UITool.DisColor;
            }
            else
            {
                // The next purchase uses row TodayBuyEnergyCount+1, and element 1 of its Price
                // array is the amount shown. Example: with 5 rows and 2 bought, row 3 is priced
                // and 3 purchases remain.
                T_energyBean energy = SrcFactory.t_energyContainer.GetBean(Player.PlayerData.TodayBuyEnergyCount+1);
                SimpleJSON.JSONNode ff = SimpleJSON.JSON.Parse(energy.Price);
                SimpleJSON.JSONArray gg = ff.AsArray;
                energyBuyBtn.enabled = true;
                energyBuyBtn.GetComponent<Image>().material = null;
                int num = SrcFactory.t_energyContainer.GetList.Count - Player.PlayerData.TodayBuyEnergyCount;
                bonusText.text = LanguageTool.GetTextByKey("挑战界面活力购买提示", gg[1].AsInt, energy.Energy, num);
                titleText.text = LanguageTool.GetTextByKey("恢复活力");
            }
            if (!energyPanel.activeInHierarchy)
            {
                energyPanel.SetActive(true);
            }
            return;
        }
        // 出站卡组判断
        if (Player.当前套牌编号 >= Player.PlayerData.DeckList.Count)
        {
            MessageBox.ShowMessage("错误", "卡组异常,暂时无法挑战", MessageBoxButtonChoice.Ok, null);
            return;
        }

        if (是否开启30张验证 && Player.PlayerData.DeckList[Player.当前套牌编号].Deck.Count < CardSystem.DeckMaxNum)
        {
            MessageBox.ShowMessage("错误", "卡牌不足30张无法挑战", MessageBoxButtonChoice.Ok, null);
            return;
        }

        // Counts the deck's cards that match the campaign's race. Counting stops at the first card
        // whose template is not found, so any cards after it are not counted.
        int race_num = 0;
        foreach (int id in Player.PlayerData.DeckList[Player.当前套牌编号].Deck)
        {
            dCard modCard = DBtools.getCardMod(id);
            if (modCard == null)
            {
                break;
            }
            if ((int)modCard.种族 == battleBean.Race)
            {
                race_num++;
            }
        }
        if (race_num < battleBean.Race_min)
        {
            MessageBox.ShowMessage("错误", string.Format(LanguageTool.GetTextByKey("无法挑战：卡组中{0}卡牌需要≥{1}张"), ((种族枚举)battleBean.Race).ToString(), battleBean.Race_min), MessageBoxButtonChoice.Ok, null);
            return;
        }

        // The loading indicator started here is ended in 消息处理_请求挑战关卡结果 when the server replies.
        // The request carries the "map_battle" stage id, the campaign id and the deck's GroupId.
        MessageTipControl.Instance.BeginLoading();
        PlayerPrefs.SetString(ClientSetting.Account + "CurrentBattleName", pveBean.Name);
        ReqChallengeBattleMessage reqChallengeBattleMessage = new ReqChallengeBattleMessage();
        reqChallengeBattleMessage.BarrierId = Player.curMapID + "_" + Player.curBattleID;
        reqChallengeBattleMessage.BattleId = Player.curMapID;
        reqChallengeBattleMessage.CardGroupId = Player.PlayerData.DeckList[Player.当前套牌编号].GroupId;
        Networker.Instance.SendMessage(reqChallengeBattleMessage, reqChallengeBattleMessage.GetId());

        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击挑战, 0);
        }
    }

    /// <summary>
    /// 请求挑战关卡结果
    /// </summary>
    public void 消息处理_请求挑战关卡结果(bool isFail, object obj)
    {
        // Handles the UIPVEEnterFight event registered in Init, with obj expected to be a
        // ResChallengeBattleMessage. Result 0 hides the PVE canvas, records PVE as the page to
        // return to, and closes the battle panel. Codes 1 to 8 each show their own message box,
        // and any other code shows nothing.
        GameMain.新手引导中 = false;
        ResChallengeBattleMessage message = (ResChallengeBattleMessage)obj;
        MessageTipControl.Instance.EndLoading();
        switch (message.Result)
        {
            //挑战成功
            case 0:
                ScenePVE.Instance.CanvasPVE.gameObject.SetActive(false);
                GameMainSystem.战斗前页面 = 战斗前页面类型.PVE;

                if (Player.curBattleID != 0 && Player.当前战役记录 != null)
                {
                    T_pveBean pveBean = SrcFactory.t_pveContainer.GetBean(Player.curMapID + "_" + Player.curBattleID);
                    玩家关卡记录 rec = Player.当前战役记录.取得关卡记录(Player.curBattleID);
                    // Refreshes the currency display only for stages still under 3 wins, where
                    // vitality is being spent, and only while vitality exceeds the stage cost.
                    if (rec == null || rec.胜利次数 < 3)
                    {
                        if (Player.玩家数据.活力 > pveBean.Cost)
                        {
                            刷新金币();
                        }
                    }
                }

                CloseBattleDesc();
                break;
            //计划状态不正确
            case 1:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败状态不正确", MessageBoxButtonChoice.Ok, null);
                break;
            //没有这个战役
            case 2:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败没有这个战役", MessageBoxButtonChoice.Ok, null);
                break;
            //战役没有开启
            case 3:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败战役没有开启", MessageBoxButtonChoice.Ok, null);
                break;
            //没有这个关卡
            case 4:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败没有这个关卡", MessageBoxButtonChoice.Ok, null);
                break;
            //没有这个卡组ID
            case 5:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败没有这个卡组", MessageBoxButtonChoice.Ok, null);
                break;
            //关卡没有开启
            case 6:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败关卡没有开启", MessageBoxButtonChoice.Ok, null);
                break;
            //卡组不可使用
            case 7:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败卡组不能使用", MessageBoxButtonChoice.Ok, null);
                break;
            //体力不够
            case 8:

                MessageBox.ShowMessage("提示", "请求挑战关卡失败体力不够", MessageBoxButtonChoice.Ok, null);
                break;
        }


    }

    /// <summary>
    /// Instantiates the BossIcon prefab under parent with unit scale at local (x, y), then lets
    /// BossIcon render the card id.
    /// </summary>
    public GameObject AddBossIcon(Transform parent, int card_id, float x, float y)
    {
        GameObject prefab = UnityEngine.Object.Instantiate(CustomResources.GetPrefabByName("UI/PVE/BossIcon"));
        prefab.transform.SetParent(parent);
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = new Vector2(x, y);

        BossIcon bi = prefab.GetComponent<BossIcon>();
        bi.Refresh(card_id);

        return prefab;
    }

    /// <summary>
    /// Builds a bare 64x64 Image named "card" plus the id, with the sprite looked up by the id
    /// string. raycastTarget is off, so it never intercepts clicks.
    /// </summary>
    public GameObject AddBonusCardIcon(Transform parent, int card_id, float x, float y)
    {
        GameObject prefab = new GameObject("card" + card_id);
        prefab.transform.SetParent(parent);
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = new Vector2(x, y);

        Image img = prefab.AddComponent<Image>();
        img.sprite = CustomResources.GetSpriteByName(card_id.ToString());
        img.raycastTarget = false;
        img.rectTransform.sizeDelta = new Vector2(64, 64);

        return prefab;
    }

    /// <summary>
    /// Returns null when the CardIcon prefab cannot be loaded. Otherwise it returns the placed
    /// icon.
    /// </summary>
    public GameObject AddCardIcon(Transform parent, int card_id, float x, float y)
    {
        GameObject pre = CustomResources.GetPrefabByName("UI/PVE/CardIcon");
        if (pre == null) {
            return null;
        }

        GameObject prefab = UnityEngine.Object.Instantiate(pre);
        CardIcon ci = prefab.GetComponent<CardIcon>();

        prefab.transform.SetParent(parent);
        prefab.transform.localScale = Vector3.one;
        ci.Refresh(card_id);
        prefab.transform.localPosition = new Vector2(x, y);

        //消灭卡需要加框
        CardInfo cardInfo = UITool.GetCardInfo(DBtools.GetCardMod(card_id));
        // Magic cards have their inner art scaled to 0.8 and get an extra child frame, chosen by
        // rarity from FC_1 to FC_4 and sized to the sprite's native size.
        if (cardInfo.isMagic())
        {
            prefab.transform.GetChild(0).transform.GetChild(0).localScale = Vector3.one * 0.8f;

            GameObject child = new GameObject();
            child.transform.SetParent(prefab.transform);
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one * 0.8f;
            Image image = child.AddComponent<Image>();
            switch (cardInfo.GetCardRarity())
            {
                case 卡牌稀有度.普通:
                    image.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/FC_1");
                    image.SetNativeSize();
                    break;
                case 卡牌稀有度.稀有:
                    image.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/FC_2");
                    image.SetNativeSize();
                    break;
                case 卡牌稀有度.史诗:
                    image.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/FC_3");
                    image.SetNativeSize();
                    break;
                case 卡牌稀有度.传说:
                    image.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/FC_4");
                    image.SetNativeSize();
                    break;
            }
        }
        return prefab;
    }

    public bool isWin = false;

    /// <summary>
    /// Deserializes the protobuf message and stores the win flag. Only 战斗类型 2 is handled, by
    /// clearing the old reward cards, closing the battle panel and showing the rewards.
    /// </summary>
    public void 消息处理_胜利奖励(MemoryStream ms)
    {

        消息_胜利奖励 data = Serializer.Deserialize<消息_胜利奖励>(ms);
        isWin = data.是否获胜;
        if (data.战斗类型 != 2)
        {
            return;
        }

        foreach (var item in listOldBonusImages)
        {
            Destroy(item);
        }
        listOldBonusImages.Clear();

        CloseBattleDesc();
        发放奖励(data.金钱奖励, data.卡牌奖励);
    }

    /// <summary>
    /// Gold alone gives a 730x444 window. Any cards resize it to 676x650, overriding the gold
    /// layout. Each card is spawned, shown, added to listOldBonusImages and granted through
    /// Player.获得卡牌.
    /// </summary>
    public void 发放奖励(int 金钱, List<int> cardList)
    {
        if (金钱 > 0)
        {
            imageBonusWindow.rectTransform.localPosition = Vector2.zero;
            imageBonusWindow.rectTransform.sizeDelta = new Vector2(730, 444);
            textBonusTran.anchoredPosition = new Vector2(0, -126);
            textFinalBonus.text = Player.显示金币加成文本(金钱);
            textFinalBonus.gameObject.SetActive(true);
        }
        else
        {
            textFinalBonus.gameObject.SetActive(false);
        }
        if (cardList != null && cardList.Count > 0)
        {
            imageBonusWindow.rectTransform.localPosition = Vector2.zero;
            imageBonusWindow.rectTransform.sizeDelta = new Vector2(676, 650);
            textBonusTran.anchoredPosition = new Vector2(0, -120);
            for (int i = 0; i < cardList.Count; i++)
            {
                GameObject prefab = UnityEngine.Object.Instantiate(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"));
                prefab.transform.SetParent(imageBonusWindow.transform);
                prefab.transform.localScale = Vector2.one;
                // Centres the cards 336 apart. Example: three cards land at -336, 0 and 336, and
                // two at -168 and 168.
                prefab.transform.localPosition = new Vector2(i * 336 - (cardList.Count - 1) / 2f * 336, 30);
                prefab.GetComponent<UICardCommonForm>().Refresh(cardList[i]);

                listOldBonusImages.Add(prefab);

                Player.获得卡牌(cardList[i]);
            }
        }
        goBattleBonus.SetActive(true);
    }

    /// <summary>
    /// When an unlock effect is pending and the target page is neither 0 nor the current one, goMap
    /// tweens there over 1 second. The page index and buttons update only when the tween finishes.
    /// Otherwise the duration is 0.2 and the map stays put. Each item then plays its unlock effect
    /// over that duration.
    /// </summary>
    public void CloseBattleBonus()
    {
        if (isPlayUnlockEffect)
        {
            isPlayUnlockEffect = false;

            TweenPosition tp = goMap.GetComponent<TweenPosition>();
            if (tp != null && m_unlockPage != m_pageIndex && m_unlockPage!=0)
            {
                tp.duration = 1.0f;
                tp.from = goMap.transform.localPosition;
                tp.to = new Vector2(-Screen_X * m_unlockPage, 0);
                tp.delay = 0.0f;
                tp.ResetToBeginning();
                tp.PlayForward();
                tp.AddOnFinished(() =>
                {
                    m_pageIndex = m_unlockPage;
                    m_unlockPage = 0;
                    RefreshPageBtn();
                });
            }
            else
            {
                tp.duration = 0.2f;
            }

            foreach (var item in listWarMapItems)
            {
                item.PlayUnlockEffect(tp.duration);
            }
        }
        goBattleBonus.SetActive(false);

        // With the tutorial active, guide ids 32 and 33 get the exit-battle step. Otherwise, once
        // more than one PVE stage is passed, the step receives the campaign's win count.
        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            if (Player.PlayerData.GuideId == 32 || Player.PlayerData.GuideId == 33)
            {
                UIGuideManagerForm.Instance.DoGuideUI(UIGuide.退出战斗, 0);
            }
            else if (Player.GetPVEPassCount(0) > 1)
            {
                UIGuideManagerForm.Instance.DoGuideUI(UIGuide.战役胜场为N, Player.当前战役记录.获胜次数);
            }
        }

        // Clears the pending rewards on the PVE system so they are not shown twice.
        GameCenter.pveSystem.金钱奖励 = 0;
        GameCenter.pveSystem.卡牌奖励 = null;
    }

    public void EnterDeckManager(GameObject parentNode)
    {
        // Opens deck management under the given node and hides the PVP view.
        GameMain.Instance.EnterDeckManager(parentNode);
        GameMain.Instance.ShowPVP(false);
    }

    public void EnterAchievement()
    {
        GameMain.Instance.EnterAchievement();

        if (UIGuideManagerForm.Instance != null)
        {
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击PVE成就按钮, 0);
        }
    }

    /// <summary>
    /// Opening the shop also hides the deck button's tip animation if it is showing.
    /// </summary>
    public void EnterShop()
    {
        GameMain.Instance.EnterShop();

        if (DeckTipScale != null && DeckTipScale.gameObject.activeInHierarchy)
        {
            DeckTipScale.gameObject.SetActive(false);
        }
    }
    public Transform DeckContentTran;
    /// <summary>
    /// Fills DeckContentTran with the deck list, passing null as the second argument.
    /// </summary>
    public void ShowDeckList()
    {
        GameMain.Instance.ShowDeckList(DeckContentTran,null);
    }

    public GameObject PrefabBalloon;
    public GameObject energyIcon;
    private Balloon _balloon;
    public Transform BalloonPos;
    public Button goBuyEnergy;
    public GameObject energyPanel;
    public Text titleText;
    public Text bonusText;
    public Button energyBuyBtn;
    public GameObject goBuyDiamond;
    public Text buyDiamondText;
    public Button goBuyRMB;
    public GameObject goBuyWinPanel;
    public Text buyWinText;

    public DateTime 气球刷新时间;

    /// <summary>
    /// Same pricing logic as in ChallengeBattle, but with the standalone text keys. At the daily
    /// limit, the buy button is disabled and greyed with UITool.DisColor.
    /// </summary>
    void OnClickEnergyBtn()
    {
        if (Player.PlayerData.TodayBuyEnergyCount >= SrcFactory.t_energyContainer.GetList.Count)
        {
            bonusText.text = LanguageTool.GetTextByKey("今日购买体力次数已达上限");
            titleText.text = LanguageTool.GetTextByKey("提示");
            energyBuyBtn.enabled = false;
            energyBuyBtn.GetComponent<Image>().material = UITool.DisColor;
        }
        else
        {
            T_energyBean energy = SrcFactory.t_energyContainer.GetBean(Player.PlayerData.TodayBuyEnergyCount+1);
            SimpleJSON.JSONNode ff = SimpleJSON.JSON.Parse(energy.Price);
            SimpleJSON.JSONArray gg = ff.AsArray;
            energyBuyBtn.enabled = true;
            energyBuyBtn.GetComponent<Image>().material = null;
            int num = SrcFactory.t_energyContainer.GetList.Count - Player.PlayerData.TodayBuyEnergyCount;
            bonusText.text = LanguageTool.GetTextByKey("活力购买提示", gg[1].AsInt, energy.Energy, num);
            titleText.text = LanguageTool.GetTextByKey("恢复活力");
        }
        if (!energyPanel.activeInHierarchy)
        {
            energyPanel.SetActive(true);
        }

    }

    /// <summary>
    /// Re-checks the daily limit and requests purchase number TodayBuyEnergyCount+1. The loading
    /// indicator is ended in BuyEnergyResult.
    /// </summary>
    void OnClickBuyEnergyBtn()
    {
        if (Player.PlayerData.TodayBuyEnergyCount >= SrcFactory.t_energyContainer.GetList.Count)
        {
            return;
        }
        ReqBuyVitalityMessage reqBuyVitalityMessage = new ReqBuyVitalityMessage();
        reqBuyVitalityMessage.BuyNum = Player.PlayerData.TodayBuyEnergyCount + 1;
        Networker.Instance.SendMessage(reqBuyVitalityMessage, reqBuyVitalityMessage.GetId());
        energyPanel.SetActive(false);
        MessageTipControl.Instance.BeginLoading();
    }

    void OnClickGoStore()
    {
        goBuyDiamond.SetActive(false);
        GameMain.Instance.EnterShop();
        ShopControl.Instance.区域显示(1);
    }

    /// <summary>
    /// Handles the UIBuyVitality event. The price row is read before the counter is incremented, so
    /// it describes the purchase just made. On result 0, the counter goes up, currency type gg[0]
    /// is charged gg[1], and the gained energy is shown.
    /// </summary>
    public void BuyEnergyResult(int ms)
    {
        MessageTipControl.Instance.EndLoading();
        T_energyBean energy = SrcFactory.t_energyContainer.GetBean(Player.PlayerData.TodayBuyEnergyCount + 1);
        SimpleJSON.JSONNode ff = SimpleJSON.JSON.Parse(energy.Price);
        SimpleJSON.JSONArray gg = ff.AsArray;
        if (ms == 0)
        {
            Player.PlayerData.TodayBuyEnergyCount += 1;
            CurrencyUtil.UsePlayerCurrent(gg[0].AsInt, gg[1].AsInt);
            buyWinText.text = "+ " + energy.Energy;
            goBuyWinPanel.SetActive(true);
            刷新金币();
        }
        else if (ms == 2)
        {
            energyPanel.SetActive(false);
            goBuyDiamond.SetActive(true);
            buyDiamondText.text = LanguageTool.GetTextByKey("活力购买前往充值提示", gg[1].AsInt);
        }
        else
        {
            MessageBox.ShowMessage("提示", "购买体力异常", MessageBoxButtonChoice.Ok, null);
        }
    }

    private float mpPressTime = 0.00f;
    public Text mpTipText;
    public GameObject mpTipObj;
    private bool isPressMp = false;
    private double 剩余气球刷新时间;

    public void CardOnClick()
    {
        goCardInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles UIRecoveryVitality. At or above the cap it only redraws the text. Otherwise it adds
    /// one point, advances LastVitalityTime by 1800 and restarts the shown countdown at 1800.
    /// </summary>
    public void 恢复活力()
    {
        if (Player.PlayerData.Vitality >= GameDatas.clientGameData.玩家活力值上限)
        {
            textPlayerMP.text = Player.PlayerData.Vitality + "/" + GameDatas.clientGameData.玩家活力值上限;
            return;
        }
        Player.PlayerData.Vitality += 1;
        textPlayerMP.text = Player.PlayerData.Vitality + "/" + GameDatas.clientGameData.玩家活力值上限;
        GameCenter.pveSystem.LastVitalityTime += 1800;
        GameCenter.pveSystem.showVitalityTime = 1800f;
    }

    /// <summary>
    /// Reused each frame to build the tooltip without allocating a new builder.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    /// <summary>
    /// While the vitality icon is held for more than 0.35 seconds, the tooltip is rebuilt every
    /// frame. The recovery countdown line appears only below the cap. The card info popup closes as
    /// soon as no touches remain.
    /// </summary>
    void Update()
    {
        if (isPressMp)
        {
            mpPressTime += Time.deltaTime;
            剩余气球刷新时间 -= Time.deltaTime;
            if (mpPressTime > 0.35f)
            {
                sb.Remove(0, sb.Length);
                sb.Append(LanguageTool.GetTextByKey("每场PVE战斗消耗1点活力值"));
                sb.Append(Player.PlayerData.Vitality >= GameDatas.clientGameData.玩家活力值上限 ? string.Empty : "\n" + LanguageTool.GetTextByKey("活力值恢复倒计时") + GameCenter.pveSystem.获取体力恢复时间());
                sb.Append("\n").Append(LanguageTool.GetTextByKey("气球刷新倒计时", GameCenter.pveSystem.获取气球刷新倒计时()));
                mpTipText.text = UITool.添加换行符(sb.ToString());
				if(!mpTipObj.activeInHierarchy)
				{
					mpTipObj.SetActive(true);
				}
            }
        }

        if (goCardInfo.gameObject.activeInHierarchy && Input.touchCount == 0)
        {
            goCardInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Page width in UI units, computed in Awake and shared by Create, Refresh, the paging methods
    /// and the unlock tween.
    /// </summary>
    private float Screen_X;
    public ScrollRect warRect;

    private Vector3 m_pressDownPos = Vector3.zero;
    private Vector3 m_pressUpPos = Vector3.zero;

    /// <summary>
    /// Current page and number of active pages. Valid pages run from 0 to m_maxPage-1.
    /// </summary>
    private int m_pageIndex = 0;
    private int m_maxPage = 0;

    private Button m_leftBtn;
    private Button m_rightBtn;
    public Text m_achievementText;
    public Image m_backgroundImage;

    /// <summary>
    /// Steps back one page and clamps at 0, then snaps goMap and updates the arrows. Used by both
    /// the left button and a rightward drag.
    /// </summary>
    private void onPageDown()
    {
        m_pageIndex--;
        if (m_pageIndex < 0)
        {
            m_pageIndex = 0;
        }
        goMap.transform.localPosition = new Vector2(-m_pageIndex * Screen_X, 0);
        RefreshPageBtn();
    }

    /// <summary>
    /// Steps forward one page and clamps at the last active page, then snaps goMap and updates the
    /// arrows.
    /// </summary>
    private void onPageUp()
    {
        m_pageIndex++;
        if (m_pageIndex > m_maxPage-1)
        {
            m_pageIndex = m_maxPage-1;
        }
        goMap.transform.localPosition = new Vector2(-m_pageIndex * Screen_X, 0);
        RefreshPageBtn();
    }

    /// <summary>
    /// Called by the drag component when a drag does not change pages, to snap goMap back to the
    /// current page.
    /// </summary>
    private void onPageKeep()
    {
        goMap.transform.localPosition = new Vector2(-m_pageIndex * Screen_X, 0);
    }

    /// <summary>
    /// Boss icons and tier reward cards go in the first list, and victory reward cards in the
    /// second. Each list is destroyed wholesale before the next fill.
    /// </summary>
    private List<GameObject> listOldBossImages = new List<GameObject>();
    private List<GameObject> listOldBonusImages = new List<GameObject>();

    /// <summary>
    /// Pushes the deck scrollbar hide time 0.1 seconds into the future on every scroll change.
    /// </summary>
    public void OnDeckScrollViewValueChange()
    {
        fDeckScrollBarHideTime = Time.time + 0.1f;
    }

    public void OnPressMp()
    {
        isPressMp = true;
    }

    /// <summary>
    /// Releasing resets the hold timer, so the next press again waits 0.35 seconds before showing
    /// the tooltip.
    /// </summary>
    public void OnUnPressMp()
    {
        isPressMp = false;
        mpPressTime = 0.00f;
        mpTipObj.SetActive(false);
    }

    /// <summary>
    /// Key format is account plus "War_&lt;mapID&gt;_MapPosition", which is the key Refresh reads
    /// back. Save flushes it at once.
    /// </summary>
    public void SavePosition()
    {
        PlayerPrefs.SetInt(ClientSetting.Account + "War_" + m_mapID + "_MapPosition", m_pageIndex);
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// At most one balloon exists at a time, and counts below 1 create nothing. It is placed at
    /// BalloonPos at 0.8 scale.
    /// </summary>
    public void 生成气球(int num)
    {
        if (_balloon != null || num < 1)
        {
            return;
        }
        GameObject preGo = Instantiate(PrefabBalloon);
        preGo.transform.SetParent(BalloonPos);
        preGo.transform.localScale = new Vector2(0.8f, 0.8f);
        preGo.transform.localPosition = Vector2.zero;

        _balloon = preGo.GetComponent<Balloon>();
    }

	/// <summary>
	/// 初始化引导节点
	/// </summary>
	public void initGuidePos()
	{
		// Runs only while a tutorial is active. It registers the screen positions of the main
		// buttons, the first stage item and the back button so guide pointers can target them.
		if(UIGuideManagerForm.Instance==null || !UIGuideManagerForm.Instance.isGuide)
		{
			return;
		}
		//卡组管理按钮
		UIGuideManagerForm.Instance.AddPosPoint(PointType.DeckManagerBtn,new Vector3[]{
			UITool.CalcPos(EnterDeckBtn.transform.position)
		});
		//商店按钮
		UIGuideManagerForm.Instance.AddPosPoint(PointType.ShopBtnInPVE,new Vector3[]{
			UITool.CalcPos(EnterShopBtn.transform.position)
		});

		//pve挑战按钮
		UIGuideManagerForm.Instance.AddPosPoint(PointType.PveChanllge,new Vector3[]{
			UITool.CalcPos(EnterBattleBtn.transform.position)
		});

		//pve成就按钮
		UIGuideManagerForm.Instance.AddPosPoint(PointType.AchievementBtnInPve,new Vector3[]{
			UITool.CalcPos(EnterAchievementBtn.transform.position)
		});

		//pve第一个点击位置
		T_pveBean pve = SrcFactory.t_pveContainer.GetBean("1_1");
		// Moves firstItemTran by the stage "1_1" offsets minus 375 on y. Example: Pos_x 200 and
		// Pos_y 500 shift it by (200, 125).
		firstItemTran.localPosition = new Vector3(firstItemTran.localPosition.x + pve.Pos_x,firstItemTran.localPosition.y + pve.Pos_y - 375);
		UIGuideManagerForm.Instance.AddPosPoint(PointType.PveBattleItem,new Vector3[]{
			UITool.CalcPos(firstItemTran.position)
		});

		//卡组返回按钮
		UIGuideManagerForm.Instance.AddPosPoint(PointType.DeckBack,new Vector3[]{
			UITool.CalcPos(WarmapBack.transform.position)
		});
	}
	public RectTransform firstItemTran;
	public Button WarmapBack;
}
