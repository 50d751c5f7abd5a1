/*
 * Fills one leaderboard row from a RankInfo record and its position, laying it out by NewRankType.
 * Both handled types show 段位页面, hide 金库页面 and 周赛页面, and load the same medal-or-number marker,
 * name, portrait and flag. RANK_JIFEN works out the tier from Parameter1 and shows the points
 * earned inside that tier. RANK_ZHOUSAI shows DuanGrade as it stands, puts Parameter1 in WeekNum
 * and hides RankIcon. Any other type leaves the row as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRankInfo : MonoBehaviour {
    public Text RankIdText;
    public Text NameText;
    public Text 段位;
    public Text 段位分;
    public Image Icon;
    public Image AwardIcon;
    public RectTransform imageRect;

    public GameObject 段位页面;
    public GameObject 金库页面;
    public GameObject 周赛页面;


    public Text 金库Name;
    public Text 金库胜场;

    public Text 周赛排名;
    public Text 周赛名称;
    public Text 周赛勋章;

    public Text RangNum;

    public Image HeadImg;
    public Image Flag;
    public Image RankIcon;

    public Text WeekNum;


    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Positions 1 to 3 get a medal sprite in Icon and hide RangNum; any other position turns Icon
    /// off and writes the number into RangNum.
    /// </summary>
    public void Refresh(RankInfo tempRank, int rank, NewRankType type)
    {
        switch (type) {
            case NewRankType.RANK_JIFEN:
                段位页面.SetActive(true);
                金库页面.SetActive(false);
                周赛页面.SetActive(false);
                switch (rank) {
                    case 1: Icon.enabled = true; Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_first"); RangNum.enabled = false;
                        break;
                    case 2: Icon.enabled = true; Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_second"); RangNum.enabled = false;
                        break;
                    case 3: Icon.enabled = true; Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_third"); RangNum.enabled = false;
                        break;
                    default: Icon.enabled = false; RangNum.enabled = true; RangNum.text = rank.ToString();
                        break;
                }
                NameText.text = tempRank.ShowInfo.Name;
                // A head id with no table entry falls back to "head_1", so the portrait path is
                // always "UI/Head/<CardId>_r".
                T_headBean headBean = SrcFactory.t_headContainer.GetBean(tempRank.ShowInfo.Head);
                string headicon = string.Empty;
                if (headBean != null) {
                    headicon = headBean.CardId;
                } else {
                    headicon = "head_1";
                }
                HeadImg.sprite = CustomResources.GetSpriteByName("UI/Head/" + headicon + "_r");
                // Resizes the portrait to the sprite's own pixel size, so portraits of different
                // sizes keep their proportions.
                HeadImg.SetNativeSize();


                Flag.sprite = UITool.获取国旗(tempRank.ShowInfo.Country, 国旗类型.斜国旗);
                // Parameter1 decides the tier; the point limits of this tier and the one below it
                // set the base that the shown points count from.
                int grade = Player.获取玩家段位(tempRank.Parameter1);
                int toplimit = Player.获取段位分数上限(grade);
                int _toplimit = Player.获取段位分数上限(grade - 1);
                段位.text = Player.获取段位数字(grade);
                // Example with limits of 1000 for grade-1 and 1500 for grade: Parameter1 1200 is
                // below 1500 and shows 200, while 1600 reaches 1500 and shows 100.
                段位分.text = (tempRank.Parameter1 >= toplimit ? (tempRank.Parameter1 - toplimit) : (tempRank.Parameter1 - _toplimit)) + string.Empty;
                RankIcon.sprite = UITool.获取段位框(grade);
                RankIcon.gameObject.SetActive(true);

                // Clears any weekly value left in WeekNum by an earlier RANK_ZHOUSAI refresh of
                // this row.
                WeekNum.text = string.Empty;
            		break;
            case NewRankType.RANK_ZHOUSAI:
                段位页面.SetActive(true);
                金库页面.SetActive(false);
                周赛页面.SetActive(false);
                switch (rank) {
                    case 1: Icon.enabled = true; Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_first"); RangNum.enabled = false;
                        break;
                    case 2: Icon.enabled = true; Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_second"); RangNum.enabled = false;
                        break;
                    case 3: Icon.enabled = true; Icon.sprite = CustomResources.GetSpriteByName("UI/Common/rank_third"); RangNum.enabled = false;
                        break;
                    default: Icon.enabled = false; RangNum.enabled = true; RangNum.text = rank.ToString();
                        break;
                }
                NameText.text = tempRank.ShowInfo.Name;
                T_headBean headBeans = SrcFactory.t_headContainer.GetBean(tempRank.ShowInfo.Head);
                string headicons = string.Empty;
                if (headBeans != null) {
                    headicons = headBeans.CardId;
                } else {
                    headicons = "head_1";
                }
                HeadImg.sprite = CustomResources.GetSpriteByName("UI/Head/" + headicons + "_r");
                HeadImg.SetNativeSize();

                Flag.sprite = UITool.获取国旗(tempRank.ShowInfo.Country, 国旗类型.斜国旗);

            		// Here 段位 shows DuanGrade as a raw number and WeekNum shows Parameter1 as the
            		// weekly score; the frame sprite is still set, but RankIcon is hidden and 段位分
            		// is emptied.
            		段位.text = tempRank.ShowInfo.DuanGrade.ToString();
            		WeekNum.text = tempRank.Parameter1.ToString();
                RankIcon.sprite = UITool.获取段位框(tempRank.ShowInfo.DuanGrade);
                RankIcon.gameObject.SetActive(false);
            		段位分.text = string.Empty;

            		break;
        }
    }
}
