/*
 * Fills a profile honor panel from Player data each time it is enabled: name, income rates, rank,
 * best rank with its frame and stars, and progress counts. The honor statistics are also redrawn
 * whenever UIHonorRefresh is raised, through a handler registered in Awake and removed in
 * OnDestroy. The best rank shown is the higher of PVP_DanBest and the rank derived from the
 * current PVP_DanIntegral.
 */
using UnityEngine;
using UnityEngine.UI;
using RalsaRa;

public class rongyu : MonoBehaviour {
	
    public Text 金币收益, 粉尘收益, 名称, 段位, 最高段位;
    public Text 积分胜场, 娱乐胜场, 周赛最佳名次, 周赛冠军, 周赛亚军, 周赛季军, 战役通关;
    public Text 普通星海, 噩梦星海, 地狱星海, 开包数, 拥有卡牌, 金库全胜,流星拳赛全胜;
    public Image PVPRank;
    public GameObject m_starPanel1;
    public GameObject m_starPanel2;
    public GameObject m_starPanel3;

    void Awake()
    {
        // Registered in Awake rather than OnEnable, so the handler stays active while the panel is
        // hidden.
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIHonorRefresh, HonorRefresh);
    }

    void OnEnable()
    {
        名称.text = Player.名称;
        金币收益.text = Player.金币收益比例 + "%";
        粉尘收益.text = Player.粉尘收益比例 + "%";
        var tmpSrc = SrcFactory.t_arenaRankContainer.GetBean(Player.获取玩家段位(Player.PlayerData.PVP_DanIntegral));
        // The rank field shows the current rank's star count. It is blank when the row is missing
        // or has no stars.
        if (tmpSrc != null && tmpSrc.Star > 0)
        {
            段位.text = tmpSrc.Star.ToString();
        }
        else
        {
            段位.text = "";
        }
        int 段位Src = Player.获取玩家段位(Player.PlayerData.PVP_DanIntegral);
        // E.g. a stored best of 12 and a current rank of 9 show rank 12. If the current rank has
        // risen to 14, 14 is shown.
        最高段位.text = Player.获取段位名称(Player.PlayerData.PVP_DanBest > 段位Src ? Player.PlayerData.PVP_DanBest : 段位Src);
        PVPRank.sprite = UITool.获取段位框(Player.PlayerData.PVP_DanBest > 段位Src ? Player.PlayerData.PVP_DanBest : 段位Src);
        PVPRank.SetNativeSize();
        // Each count is formatted into a localized template with a {0} slot.
        战役通关.text = string.Format(LanguageTool.GetTextByKey("{0}关"), Player.GetPVEPassCount(0));
        开包数.text = string.Format(LanguageTool.GetTextByKey("{0}包"), GameCenter.cardPackageSystem.PackNum());
        拥有卡牌.text = string.Format(LanguageTool.GetTextByKey("{0}张"), Player.PlayerData.HaveCardList.Count);
        // Draws the honor stats now, as well as on each UIHonorRefresh event.
        HonorRefresh();
        RefreshStar(Player.PlayerData.PVP_DanBest > 段位Src ? Player.PlayerData.PVP_DanBest : 段位Src);
    }

    void RefreshStar(int playerRank)
    {
        var src = SrcFactory.t_arenaRankContainer.GetBean(playerRank);
        // Star_max picks the panel: 0 hides all three, 3 uses m_starPanel1, 4 uses m_starPanel3
        // and 5 uses m_starPanel2. Any other value leaves the panels as they were.
        if (src.Star_max == 0)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(false);
            m_starPanel3.SetActive(false);
        }
        else if (src.Star_max == 3)
        {
            m_starPanel1.SetActive(true);
            m_starPanel2.SetActive(false);
            m_starPanel3.SetActive(false);
            // Children are looked up by name, star1 to starN, and the first Star of them are
            // shown. E.g. Star 2 of 3 shows star1 and star2 and hides star3.
            for (int i = 1; i <= 3; i++)
            {
                GameObject star = m_starPanel1.transform.Find("star" + i).gameObject;
                if (i <= src.Star)
                {
                    star.SetActive(true);
                }
                else
                {
                    star.SetActive(false);
                }
            }
        }
        else if (src.Star_max == 4)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(false);
            m_starPanel3.SetActive(true);
            for (int i = 1; i <= 4; i++)
            {
                GameObject star = m_starPanel3.transform.Find("star" + i).gameObject;
                if (i <= src.Star)
                {
                    star.SetActive(true);
                }
                else
                {
                    star.SetActive(false);
                }
            }
        }
        else if (src.Star_max == 5)
        {
            m_starPanel1.SetActive(false);
            m_starPanel2.SetActive(true);
            m_starPanel3.SetActive(false);
            for (int i = 1; i <= 5; i++)
            {
                GameObject star = m_starPanel2.transform.Find("star" + i).gameObject;
                if (i <= src.Star)
                {
                    star.SetActive(true);
                }
                else
                {
                    star.SetActive(false);
                }
            }
        }
    }

    void HonorRefresh()
    {
        // With no honor data yet, the previous texts are left unchanged.
        if(Player.PlayerData.playerHonor != null)
        {
            积分胜场.text = string.Format(LanguageTool.GetTextByKey("{0}场"), Player.PlayerData.playerHonor.JifenWin);
            娱乐胜场.text = string.Format(LanguageTool.GetTextByKey("{0}场"), Player.PlayerData.playerHonor.YuleWin);
            // A best weekly place of 0 is displayed as 9999.
            if (Player.PlayerData.playerHonor.ZhousaiBest != 0)
            {
                周赛最佳名次.text = string.Format(LanguageTool.GetTextByKey("{0}名"), Player.PlayerData.playerHonor.ZhousaiBest);
            }
            else
            {
                周赛最佳名次.text = string.Format(LanguageTool.GetTextByKey("{0}名"), 9999);
            }
            周赛冠军.text = string.Format(LanguageTool.GetTextByKey("{0}次"), Player.PlayerData.playerHonor.ZhousaiChampion);
            周赛亚军.text = string.Format(LanguageTool.GetTextByKey("{0}次"), Player.PlayerData.playerHonor.ZhousaiSecond);
            周赛季军.text = string.Format(LanguageTool.GetTextByKey("{0}次"), Player.PlayerData.playerHonor.ZhousaiThird);
            普通星海.text = string.Format(LanguageTool.GetTextByKey("{0}通"), Player.PlayerData.playerHonor.XinghaiNormalCompleteTimes);
            噩梦星海.text = string.Format(LanguageTool.GetTextByKey("{0}通"), Player.PlayerData.playerHonor.XinghaiNightmareCompleteTimes);
            地狱星海.text = string.Format(LanguageTool.GetTextByKey("{0}通"), Player.PlayerData.playerHonor.XinghaiHellCompleteTimes);
            金库全胜.text = string.Format(LanguageTool.GetTextByKey("{0}次"), Player.PlayerData.playerHonor.JinkuCompleteWin);
            流星拳赛全胜.text = string.Format(LanguageTool.GetTextByKey("{0}次"), Player.PlayerData.playerHonor.MoheCompleteWin);
        }
    }

    void OnDestroy()
    {
        // Unregisters the handler added in Awake.
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIHonorRefresh, HonorRefresh);
    }
}
