/*
 * Runs the ranked-match main screen. Awake wires the match, record, rank and close buttons and
 * subscribes Refresh to UIPVPJiFenRefresh. Each OnEnable requests the score, shows the opening
 * countdown, refreshes the screen and installs back and close actions. Refresh greys out the match
 * button while ranking is closed, redraws rank, progress and stars from PVP_DanIntegral, and grows
 * a pool of BattleDeck items to cover the player's decks. Update rewrites the season countdown
 * each frame while SeasonTime is not negative. Match throttles to one request per two seconds,
 * checks the chosen deck index, saves it and starts matching.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UIPVPWorldForm : MonoBehaviour
{
    public Text 积分赛_比赛倒计时;       //主界面比赛倒计时
    public Text 积分赛_倒计时标题;
    public Image 段位图标;

    public GameObject m_starPanel1;
    public GameObject m_starPanel2;
    public GameObject m_starPanel3;

    public VerticalLayoutGroup GroupDeckContent;     //卡组内容
    public Button m_matchBtn;                        //匹配按钮
    public Button m_championRecordBtn;               //积分按钮
    public Button m_rankBtn;                         //排行榜按钮
    public Image ImageRankScoreProgress;             //分数进度条
    public Text TextRankScore;                       //分数进度
    public Text TextPlayerRank;                      //玩家段位
    public Text NoticeText;                          //提示文本
    public Text m_endTimeText;                       //本赛季结束倒计时
    public Text m_lastChampionText;                  //上赛季冠军信息

    public GameObject m_topRankPanel;
    public GameObject m_progressPanel;
    public GameObject HelpTipObj;
    public Button m_closeBtn;

    GameObject PrefabBattleDeck;
    List<BattleDeck> DeckList = new List<BattleDeck>();

    private void Awake()
    {
        PrefabBattleDeck = CustomResources.GetPrefabByName("PrefabBattleDeck");
        m_matchBtn.onClick.AddListener(Match);
        m_championRecordBtn.onClick.AddListener(ShowChampionRecordUI);
        m_rankBtn.onClick.AddListener(ShowRankUI);
        m_closeBtn.onClick.AddListener(() => { GameMain.Instance.ShowPVP(true); });
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIPVPJiFenRefresh, Refresh);
    }

    void Start()
    {

    }

    private void Update()
    {
        if (GameCenter.pvpSystem.SeasonTime >= 0)
        {
            m_endTimeText.text = UITool.dateWeekTime((int)GameCenter.pvpSystem.SeasonTime);
        }
    }

    void RefreshDeck()
    {
        NoticeText.text = String.Format(LanguageTool.GetTextByKey("不足{0}的卡组不能参加积分赛"), GameDatas.clientGameData.积分赛要求战力);
        // The pool only grows. With 5 items and 3 decks, nothing is added and items 3 and 4 are
        // hidden. With 2 items and 4 decks, 2 are created.
        int k = DeckList.Count;
        if (Player.PlayerData.DeckList.Count > k)
        {
            for (int i = 0; i < Player.PlayerData.DeckList.Count - k; i++)
            {
                GameObject deckTemp = Instantiate(PrefabBattleDeck);
                deckTemp.transform.SetParent(GroupDeckContent.transform);
                // The scale is set after SetParent so the item shows at 0.6 under the layout
                // group.
                deckTemp.transform.localScale = Vector3.one * 0.6f;
                BattleDeck battleDeck = deckTemp.GetComponent<BattleDeck>();
                DeckList.Add(battleDeck);
            }
        }
        for (int i = 0; i < DeckList.Count; i++)
        {
            BattleDeck battleDeck = DeckList[i];
            if (i < Player.PlayerData.DeckList.Count)
            {
                battleDeck.deck = Player.PlayerData.DeckList[i];
                battleDeck.套牌编号 = i;
                // Only the entry whose index equals Player.当前套牌编号 is marked as chosen before its
                // Refresh.
                if (i == Player.当前套牌编号)
                {
                    battleDeck.选择当前卡组();
                }
                battleDeck.Refresh(battleDeck.deck, battleDeck.套牌编号, 选卡类型.实例选择);
            }
            else
            {
                battleDeck.gameObject.SetActive(false);
            }
        }
    }

    public void Refresh()
    {
        if (GameCenter.pvpSystem.isOpenRank)
        {
            // A null material restores the default look. Disabling the Button stops clicks while
            // leaving it visible.
            m_matchBtn.GetComponent<Image>().material = null;
            m_matchBtn.enabled = true;
        }
        else
        {
            m_matchBtn.GetComponent<Image>().material = UITool.DisColor;
            m_matchBtn.enabled = false;
        }
        RefreshPVPLevel();
        RefreshDeck();
    }

    public void RefreshPVPLevel()
    {
        int rank = Player.获取玩家段位(Player.PlayerData.PVP_DanIntegral);
        T_arenaRankBean arenaBean = SrcFactory.t_arenaRankContainer.GetBean(rank);
        TextPlayerRank.text = LanguageTool.GetTextByKey(arenaBean.Rank);

        int maxScore = Player.获取段位分数上限(rank);
        int lowerScore = Player.获取段位分数上限(rank - 1);


        // Example: with a previous-rank bound of 200, a rank bound of 300 and an integral of 250,
        // this shows 50/ 100. Integer math gives a width of 50*342/100+18 = 189. Scores above the
        // cell width are capped so the bar never exceeds full.
        int commonScore = Player.PlayerData.PVP_DanIntegral - lowerScore;
        int cell = maxScore - lowerScore;
        if (commonScore > cell)
            commonScore = cell;
        TextRankScore.text = commonScore + "/ " + cell;
        ImageRankScoreProgress.rectTransform.sizeDelta = new Vector2(commonScore * 342 / cell + 18, ImageRankScoreProgress.rectTransform.sizeDelta.y);
        段位图标.sprite = UITool.获取段位框(rank);

        RefreshStar(rank);

    }


    /// <summary>
    /// 刷新星星
    /// </summary>
    /// <param name="playerRank"></param>
    private void RefreshStar(int playerRank)
    {
        T_arenaRankBean arenaBean = SrcFactory.t_arenaRankContainer.GetBean(playerRank);
        if (arenaBean.Star_max == 0)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(false);
            m_starPanel3.SetActive(false);
        }
        else if (arenaBean.Star_max == 3)
        {
            m_starPanel1.SetActive(true);
            m_starPanel2.SetActive(false);
            m_starPanel3.SetActive(false);
            for (int i = 1; i <= 3; i++)
            {
                GameObject go = m_starPanel1.transform.Find("star" + i.ToString()).gameObject;
                if (i <= arenaBean.Star)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
        else if (arenaBean.Star_max == 4)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(false);
            m_starPanel3.SetActive(true);
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = m_starPanel3.transform.Find("star" + i.ToString()).gameObject;
                if (i <= arenaBean.Star)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
        else if (arenaBean.Star_max == 5)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(true);
            m_starPanel3.SetActive(false);
            for (int i = 1; i <= 5; i++)
            {
                GameObject go = m_starPanel2.transform.Find("star" + i.ToString()).gameObject;
                if (i <= arenaBean.Star)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 刷新上赛季冠军
    /// </summary>
    public void RefreshLastChampion()
    {
    }

    /// <summary>
    /// 显示前x名
    /// </summary>
    public void RefreshTopLevel()
    {
    }

    DateTime dtLastMatchTime;

    private void Match()
    {
        // dtLastMatchTime starts at DateTime.MinValue, so the first click always passes.
        if ((DateTime.Now - dtLastMatchTime).TotalSeconds < 2)
        {
            MessageBox.ShowMessage(LanguageTool.GetTextByKey("提示"), LanguageTool.GetTextByKey("操作频繁"), MessageBoxButtonChoice.Ok);
            return;
        }
        // Only the upper bound of the saved index is checked against the deck count.
        if (Player.当前套牌编号 >= Player.PlayerData.DeckList.Count)
        {
            MessageBox.ShowMessage(LanguageTool.GetTextByKey("提示"), LanguageTool.GetTextByKey("卡组异常"), MessageBoxButtonChoice.Ok);
            return;
        }
        PlayerPrefs.SetInt(ClientSetting.Account + "DeckIndex", Player.当前套牌编号);
        // The timestamp is set only after both checks pass, so rejected clicks do not restart the
        // two-second wait.
        dtLastMatchTime = DateTime.Now;
        GameCenter.pvpSystem.MatchPvp(FightType.PVP积分赛, Player.PlayerData.DeckList[Player.当前套牌编号].GroupId);
        // Shows a loading indicator after the match request is sent.
        MessageTipControl.Instance.BeginLoading();
    }

    void ShowChampionRecordUI()
    {
        GameMain.Instance.ShowPVPChampion();
    }

    void ShowRankUI()
    {
        GameMain.Instance.EnterRankList();
    }

    public void OnEnable()
    {
        GameCenter.pvpSystem.RequestJiFenScore();
        // RankOpenTime is read as seconds after 1970-01-01 and split into day of month minus one
        // and hour. Example: 90000 seconds gives January 2, 01:00, shown as 1 day and 1 hour.
        // Update overwrites this text whenever SeasonTime is not negative.
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds((int)GameCenter.pvpSystem.RankOpenTime);
        m_endTimeText.text = LanguageTool.GetTextByKey("倒计时天数", dt.Day - 1, dt.Hour);
        Refresh();
        Launcher.SetBackAction(() =>
        {
            this.gameObject.SetActive(false);
        });

        // Drops every CloseCurrentForm handler before this form registers its own, which only
        // hides the help tip.
        Singleton<EventManager>.Instance.UnRegisterType(UIEventDefine.CloseCurrentForm);
        UITool.RegisterCurrentForm(() => { HelpTipObj.SetActive(false); });
    }

    public void OnDisable()
    {

        // Hands the back action back to PvpControl when this screen is hidden.
        Launcher.SetBackAction(PvpControl.Instance.OnBackClicked);
    }
    private void OnDestroy()
    {
        // Matches the subscription made in Awake.
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIPVPJiFenRefresh, Refresh);
    }
}
