/*
 * Represents one entry in the event list. OnEnable shows either an unlock prompt or the open time,
 * depending on the event's unlock condition. Refresh turns the server's seconds-until-open into
 * StartTime and EndTime and writes the open-time text, and GetState compares the current time
 * against that window. OnClick checks unlocks and passes the event to
 * SceneTournament.ShowTournament. The star-ocean event returns from Refresh at once, so its times
 * stay unset.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class Tournament : MonoBehaviour
{
    public Text TextName;
    public Text TextOpenTime;
    public Text TextPrompt;

    public Text TextDesc;
    public Image ImageBg;

    /// <summary>
    /// Set only by Refresh. Until then both hold DateTime's default value, so GetState reports
    /// 未到开放时间.
    /// </summary>
    [HideInInspector]
    public DateTime StartTime;//开始时间
    [HideInInspector]
    public DateTime EndTime;//结束时间

    private int 真理之路胜利次数;

    public 赛事类型 类型;

    private bool isOpenTournament = true;

    private void Start()
    {
    }

    private void OnEnable()
    {
        // Runs each time the entry is shown. The prompt formats the Value of the unlock
        // condition's function-table row into the localized description.
        if (类型 == 赛事类型.远征星海)
        {
            T_functionBean functionBean = SrcFactory.t_functionContainer.GetBean(10);
            TextPrompt.text = Player.判断是否满足解锁条件(10) ? string.Empty : string.Format(LanguageTool.GetTextByKey("远征星海描述"), functionBean.Value);
        }
        else if (类型 == 赛事类型.金库争夺)
        {
            T_functionBean functionBean = SrcFactory.t_functionContainer.GetBean(24);
            if (Player.判断是否满足解锁条件(24))
            {
                TextPrompt.enabled = false;
                TextOpenTime.enabled = true;
            }
            else
            {
                TextPrompt.text = string.Format("<color=#fd979dff>"+LanguageTool.GetTextByKey("金库争夺描述")+"</color>", functionBean.Value);
                TextOpenTime.enabled = false;
            }
        }
    }

    public void Refresh(int nextTime, double min, bool isOpen)
    {
        if (类型 == 赛事类型.远征星海)//星海时间以服务器为准
        {
            return;
        }
        isOpenTournament = isOpen;
        // A start one minute off a half hour is snapped onto it: 19:59 and 20:01 both become
        // 20:00, and 20:29 and 20:31 become 20:30. EndTime is the start plus min minutes, so 20:00
        // plus 60 gives 21:00.
        StartTime = System.DateTime.Now.AddSeconds(nextTime);
        if (StartTime.Minute == 29 || StartTime.Minute == 59)
        {
            StartTime = StartTime.AddMinutes(1);
        }
        if(StartTime.Minute == 1 || StartTime.Minute == 31)
        {
            StartTime = StartTime.AddMinutes(-1);
        }
        EndTime = StartTime.AddMinutes(min);
        if(isOpenTournament)
        {
            // When open, the text says the event is in progress and the grey material is removed;
            // no time range is written.
            TextOpenTime.text = "<color=#9af9a7ff>"+LanguageTool.GetTextByKey("活动进行中")+"</color>";
            ImageBg.material = null;
            return;
        }
        else if (StartTime.DayOfWeek != DateTime.Now.DayOfWeek && StartTime.DayOfWeek== DayOfWeek.Monday )
        {
            // Reached when the next opening is on a Monday that isn't today. The text then names
            // the weekday along with the start and end times.
            TextOpenTime.gameObject.SetActive(true);
            string week = LanguageTool.GetTextByKey(StartTime.DayOfWeek.ToString());
            TextOpenTime.text = "<color=#fd979dff>"+LanguageTool.GetTextByKey("开放时间") + "  " + LanguageTool.GetTextByKey("下周开放时间", week, StartTime.Hour, StartTime.Minute, EndTime.Hour, EndTime.Minute)+"</color>";
            return;
        }
        else
        {
            TextOpenTime.gameObject.SetActive(true);
            // Otherwise the time is shown as HH:mm-HH:mm, for example 20:00-21:00.
            TextOpenTime.text = "<color=#fd979dff>" + LanguageTool.GetTextByKey("开放时间") + "  " + String.Format("{0:D2}:{1:D2}-{2:D2}:{3:D2}", StartTime.Hour, StartTime.Minute, EndTime.Hour, EndTime.Minute)+"</color>";
        }
    }

    public 赛事状态 GetState()
    {
        // The bounds are strict, so the exact StartTime or EndTime counts as 未到开放时间. Being open
        // also clears the grey background material.
        if(System.DateTime.Now > StartTime && System.DateTime.Now < EndTime)
        {
            ImageBg.material = null;
            return 赛事状态.开放中;
        }
        else
        {
            return 赛事状态.未到开放时间;
        }
    }

    /// <summary>
    /// GetState never returns 未开放 or 开放时间已结束.
    /// </summary>
    public enum 赛事状态
    {
        未开放,
        未到开放时间,
        开放中,
        开放时间已结束,
    }

    public void OnClick()
    {

        if (类型 == 赛事类型.远征星海)
        {
            T_functionBean functionBean = SrcFactory.t_functionContainer.GetBean(10);
            if (!Player.判断是否满足解锁条件(10))
            {
                MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("远征星海解锁提示"), functionBean.Value), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                return;
            }
        }

        if (类型 == 赛事类型.金库争夺)
        {
            T_functionBean functionBean = SrcFactory.t_functionContainer.GetBean(24);
            if (!Player.判断是否满足解锁条件(24))
            {
                MessageBox.ShowMessage("提示", string.Format(LanguageTool.GetTextByKey("金库争夺解锁提示"), functionBean.Value), MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                return;
            }

            // The first vault visit on a device shows a one-time reminder. The PlayerPrefs key is
            // the event type's name, and it is set to 1 afterwards.
            if (PlayerPrefs.GetInt(类型.ToString()) == 0)
            {
                MessageBox.ShowMessage("提示", "金库提醒", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
            }
            PlayerPrefs.SetInt(类型.ToString(), 1);
        }

        SceneTournament.Instance.ShowTournament(类型);
    }
}
