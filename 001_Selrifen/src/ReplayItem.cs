/*
 * Shows one recorded fight in the replay list and replays it on request. Refresh stores the
 * FightRecordInfo in replayInfo, fills the winner widgets from Boxer1 and the loser widgets from
 * Boxer2, shows the row and writes how long ago the fight was. A click on playBtn sends
 * ReqFightRecordMessage with the stored FightId and starts the loading indicator. replayInfo is
 * the only state linking Refresh to the click handler and to getTime.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Selrifen.NetWorker;

public class ReplayItem : MonoBehaviour {

    /// <summary>
    /// 播放按钮
    /// </summary>
    public Button playBtn;

    /// <summary>
    /// 胜利者名字
    /// </summary>
    public Text winnerName;

    /// <summary>
    /// 胜利者国家
    /// </summary>
    public Image winnerCountry;

    public Text winnerGrade;

    /// <summary>
    /// 段位 - 级
    /// </summary>
    public Image winnerGrageIcon;

    /// <summary>
    /// 羽翼
    /// </summary>
    public Image winnerRace1;

    public Image winnerRace2;

    /// <summary>
    /// 头像
    /// </summary>
    public Image winnerHeadIcon;


    /// <summary>
    /// 失败者名字
    /// </summary>
    public Text loserName;

    /// <summary>
    /// 失败者国家
    /// </summary>
    public Image loserCountry;

    public Text loserGrade;

    /// <summary>
    /// 失败者段位
    /// </summary>
    public Image loserGradeIcon;

    /// <summary>
    /// 失败者羽翼
    /// </summary>
    public Image loserRace1;

    public Image loserRace2;

    /// <summary>
    /// 失败者头像
    /// </summary>
    public Image loserHeadIcon;

    /// <summary>
    /// 战斗时间
    /// </summary>
    public Text timeText;


    public FightRecordInfo replayInfo;

    public Text btnText;

	/// <summary>
	/// The listener is added once, and each click reads whatever replayInfo the latest Refresh
	/// left.
	/// </summary>
	void Start () {
        playBtn.onClick.AddListener(请求回放战斗录像);
	}


    public void Refresh(FightRecordInfo 录像) {

        replayInfo = 录像;


        winnerName.text = 录像.Boxer1.ShowInfo.Name;
        // The grade text is the value from Player.获取段位数字 for DuanGrade; the icon is the frame for
        // the same grade.
        winnerGrade.text = Player.获取段位数字(录像.Boxer1.ShowInfo.DuanGrade).ToString();
        winnerGrageIcon.sprite = UITool.获取段位框(录像.Boxer1.ShowInfo.DuanGrade);
        winnerRace1.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + 录像.Boxer1.Race1 + "_L");
        // A second race icon appears only when Race2 is not -1, differs from Race1 and is below
        // 100. For example, Race1 3 with Race2 3 hides it, while Race2 5 loads
        // "UI/Common/btn_race_img5_L".
        if (录像.Boxer1.Race2 != -1 && 录像.Boxer1.Race2 != 录像.Boxer1.Race1 && 录像.Boxer1.Race2 < 100) {
            if (!winnerRace2.enabled) {
                winnerRace2.enabled = true;
            }
            winnerRace2.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + 录像.Boxer1.Race2 + "_L");
        } else {
            winnerRace2.enabled = false;
        }
        // The flag sprite name comes from GameMain.Instance.国旗资源表 indexed by Country and is loaded
        // as "guoqi/<name>_1".
        string name = GameMain.Instance.国旗资源表[录像.Boxer1.ShowInfo.Country].name;
        winnerCountry.sprite = CustomResources.GetSpriteByName("guoqi/" + name + "_1");

        loserName.text = 录像.Boxer2.ShowInfo.Name;
        loserGrade.text = Player.获取段位数字(录像.Boxer2.ShowInfo.DuanGrade).ToString();
        loserGradeIcon.sprite = UITool.获取段位框(录像.Boxer2.ShowInfo.DuanGrade);
        loserRace1.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + 录像.Boxer2.Race1 + "_L");
        if (录像.Boxer2.Race2 != -1 && 录像.Boxer2.Race2 != 录像.Boxer2.Race1 && 录像.Boxer2.Race2 < 100) {
            if (!loserRace2.enabled) {
                loserRace2.enabled = true;
            }
            loserRace2.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + 录像.Boxer2.Race2 + "_L");
        } else {
            loserRace2.enabled = false;
        }
        name = GameMain.Instance.国旗资源表[录像.Boxer2.ShowInfo.Country].name;
        loserCountry.sprite = CustomResources.GetSpriteByName("guoqi/" + name + "_1");

        //头像显示
        T_headBean tHeadBean = SrcFactory.t_headContainer.GetBean(录像.Boxer1.ShowInfo.Head);
        if (tHeadBean == null) {
            tHeadBean = SrcFactory.t_headContainer.GetBean(1);
        }
        winnerHeadIcon.sprite = CustomResources.GetSpriteByName("UI/Head/" + tHeadBean.CardId);

        tHeadBean = SrcFactory.t_headContainer.GetBean(录像.Boxer2.ShowInfo.Head);
        if (tHeadBean == null) {
            tHeadBean = SrcFactory.t_headContainer.GetBean(1);
        }
        loserHeadIcon.sprite = CustomResources.GetSpriteByName("UI/Head/" + tHeadBean.CardId);

        // Turns the row back on in case the list handler hid it on an earlier, shorter list.
        this.gameObject.SetActive(true);
        getTime();
    }

    //回放战斗录像：  发-ReqFightRecordMessage
    public void 请求回放战斗录像() {


        ReqFightRecordMessage msg = new ReqFightRecordMessage();
        msg.FightId = replayInfo.FightId;
        GameCenter.battleSystem.State.Logdebug("请求回放战斗录像  ==  ReplayItem == 79 == 战斗ID ==", replayInfo.FightId);
        Selrifen.NetWorker.Networker.Instance.SendMessage(msg,msg.GetId());
        MessageTipControl.Instance.BeginLoading();
    }


    /// <summary>
    /// Returns with no change when Refresh has not run. Otherwise it shows the age of FightTime in
    /// local time: under an hour shows whole minutes, or the "刚刚" text when the minutes are zero.
    /// Under 24 hours shows whole hours, and longer shows whole days. For example, 150 minutes
    /// gives hour 2, and 50 hours gives 50/24 = 2 days. A fight time later than now never makes
    /// minute positive, so it also shows "刚刚".
    /// </summary>
    public void getTime() {
        if(replayInfo == null) {
            return;
        }
        string strTime = string.Empty;
        DateTime ddt = TimeUtils.GetTime(replayInfo.FightTime.ToString());
        TimeSpan ts = DateTime.Now - ddt.ToLocalTime();
        int hour = (int)ts.TotalHours;
        int minute = (int)ts.TotalMinutes - (int)ts.TotalHours * 60;
        if (hour < 1) {
            strTime = (minute > 0 ? minute + LanguageTool.GetTextByKey("分钟前") : LanguageTool.GetTextByKey("刚刚"));
        } else {
            if (hour < 24) {
                strTime = hour + LanguageTool.GetTextByKey("小时前");
            } else {
                strTime = (hour/24) + LanguageTool.GetTextByKey("天前");
            }
        }

        timeText.text = strTime;
    }


}
