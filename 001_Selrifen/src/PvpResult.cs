/*
 * Animates the result of a ranked match. PlayEffect expects Player.PlayerData.PVP_DanIntegral to
 * already include the score just gained. It subtracts that score to show the old rank and works
 * out the progress inside the old and new ranks. It then writes the new integral back and starts
 * RankEffect, which counts the gain up one point every 0.04 seconds and switches to the new rank's
 * icon and star text when the old bar fills. It also redraws the star panels for the new rank and
 * shows a win-streak line once the streak passes two.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

/// <summary>
/// 段位结果
/// </summary>
public class PvpResult : MonoBehaviour
{
    public Text textPlayerName;
    public Text textPlayerRank;
    public TweenScale tsPlayerRank1;
    public Text textPlayerRank2;
    public TweenScale tsPlayerRank2;
    public Text textRankScore;
    public Image imageRankScoreProgress;
    public Image bigIcon;
    public Image smallIcon;
    public Text winText;
    public GameObject m_starPanel1;
    public GameObject m_starPanel2;
    public GameObject m_starPanel3;

    private int _oldScroe;
    private int _maxScroe = 100;
    private int _addScore;
    private int _newRank;
    private int _oldMaxScore = 100;
    private int _newScroe;
    public GameObject ast;
    public Text addValue;
    private int rankIndex;
    public int 玩家段位;
    private bool 是否升段;

    public void InfoInit(int currentRank)
    {

        // Both rank texts show the rank's star count, not a rank name.
        textPlayerRank.text = SrcFactory.t_arenaRankContainer.GetBean(currentRank).Star.ToString();//使用星星数表现；
        textPlayerRank2.text = SrcFactory.t_arenaRankContainer.GetBean(currentRank).Star.ToString();
    }

    public GameObject m_progressPanel;

    public void PlayEffect(int Scroe)
    {
        // Rewinds to the pre-match integral: a stored 250 with a gain of 20 becomes 230, so the
        // old rank is derived below.
        Player.PlayerData.PVP_DanIntegral = Player.PlayerData.PVP_DanIntegral - Scroe;
        玩家段位 = Player.获取玩家段位(Player.PlayerData.PVP_DanIntegral);
        //旧段位图标
        Sprite sprite = UITool.获取段位框(玩家段位);
        bigIcon.sprite = sprite;
        smallIcon.sprite = sprite;
        textPlayerRank.text = SrcFactory.t_arenaRankContainer.GetBean(玩家段位).Star.ToString();
        textPlayerRank2.text = SrcFactory.t_arenaRankContainer.GetBean(玩家段位).Star.ToString();
        textPlayerName.text = Player.名称;
        _addScore = Scroe;
        rankIndex = 玩家段位;
        // Progress inside the current rank is the integral minus the previous rank's upper bound.
        // If that bound is 200 and the integral is 230, this gives 30. At rank 1 or below, the
        // whole integral is used.
        _oldScroe = rankIndex - 1 > 0 ? Player.PlayerData.PVP_DanIntegral - Player.获取段位分数上限(rankIndex - 1) : Player.PlayerData.PVP_DanIntegral;
        _newScroe = Player.PlayerData.PVP_DanIntegral + Scroe;
        _newRank = Player.获取玩家段位(_newScroe);
        // On a rank-up, _oldMaxScore is the width of the old rank and _maxScroe the width of the
        // new one. Otherwise both hold the current rank's width.
        是否升段 = _newRank > 玩家段位;
        if (是否升段)
        {
            int max = Player.获取段位分数上限(_newRank);
            int maxLower = Player.获取段位分数上限(_newRank - 1);
            _maxScroe = max - maxLower;
            int maxOld = Player.获取段位分数上限(玩家段位);
            int maxLowerOld = Player.获取段位分数上限(玩家段位 - 1);
            _oldMaxScore = maxOld - maxLowerOld;
        }
        else
        {
            int max = Player.获取段位分数上限(玩家段位);
            int maxLower = Player.获取段位分数上限(玩家段位 - 1);
            _maxScroe = max - maxLower;
            _oldMaxScore = _maxScroe;
        }
        // Puts the post-match integral back so the broadcast below and any later reads see the new
        // value.
        Player.PlayerData.PVP_DanIntegral = _newScroe;

        // The progress bar is hidden once the new rank reaches PVPSystem.PlayerMaxPVPLevel.
        m_progressPanel.SetActive((_newRank < PVPSystem.PlayerMaxPVPLevel));

        // Unity cannot start a coroutine on an inactive object. If the object is inactive the
        // animation is skipped, but the icons, stars and streak text are still set.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("RankEffect");
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPRefresh);
        RefreshStar(Player.获取玩家段位(_newScroe));


        // The streak text appears only for three or more consecutive wins.
        if (GameCenter.pvpSystem.ContinuousWinTimes > 2)
        {
            winText.gameObject.SetActive(true);
            winText.text = LanguageTool.GetTextByKey("天梯赛连胜", GameCenter.pvpSystem.ContinuousWinTimes);
        }
        else
        {
            winText.gameObject.SetActive(false);
        }
    }

    IEnumerator RankEffect()
    {
        int z = 0;
        var _maxScore1 = _oldMaxScore;
        // Runs from 0 to _addScore inclusive, so the first step shows the unchanged score. A
        // negative gain makes the loop run zero times.
        for (int i = 0; i <= _addScore; i++)
        {
            yield return new WaitForSeconds(0.04f);
            // Example: with _oldMaxScore 100, _oldScroe 90 and a gain of 20, at i = 10 the sum
            // reaches 100. A star effect spawns, _oldScroe drops to -10, and the text then reads
            // from 0/_maxScroe up to 10/_maxScroe at i = 20.
            if (_oldMaxScore <= _oldScroe + i)
            {
                GameObject s = Instantiate(ast);
                s.transform.SetParent(textPlayerRank.transform);
                s.transform.localPosition = new Vector2(0, 25);
                s.transform.localScale = new Vector2(1.5f, 1f);
                z++;
                _oldScroe -= _oldMaxScore;
                Sprite sprite = UITool.获取段位框(_newRank);
                if (_newRank < PVPSystem.PlayerMaxPVPLevel)
                {
                    textPlayerRank.text = SrcFactory.t_arenaRankContainer.GetBean(_newRank).Star.ToString();
                    textPlayerRank2.text = SrcFactory.t_arenaRankContainer.GetBean(_newRank).Star.ToString();
                }
                else
                {
                    textPlayerRank.text = string.Empty;
                    textPlayerRank2.text = string.Empty;
                }
                bigIcon.sprite = sprite;
                smallIcon.sprite = sprite;
                _maxScore1 = _maxScroe;
            }
            textRankScore.text = (_oldScroe + i) + "/" + _maxScore1;
            addValue.text = i.ToString();
            // Width is 342 times the filled fraction plus 18, so the bar measures 18 when empty
            // and 360 when full.
            imageRankScoreProgress.rectTransform.sizeDelta = new Vector2(342f * (_oldScroe + i) / _maxScore1 + 18f, imageRankScoreProgress.rectTransform.sizeDelta.y);
        }
    }

    /// <summary>
    /// Picks the panel by Star_max: 3 uses panel 1, 4 uses panel 3, and 5 uses panel 2. Children
    /// "star1" to "starN" are lit up to Star. Any other Star_max leaves the panels as they were.
    /// </summary>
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
}
