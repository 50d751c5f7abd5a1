/*
 * Shows the newcomer-period notice. OpenGoBuff sets the end to 720 hours after character creation,
 * in local time, and starts a coroutine that rebuilds the text every second while the account is
 * still a newcomer. Veteran accounts get a fixed title and message instead.
 */
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UINewPlayerBuffForm : UnitySingleton<UINewPlayerBuffForm> {
    public Text 新手公告Title;
    public Text 新手公告文本;
    private DateTime 当前的时间;
    private DateTime 结束时间;
    private double InterHour;
    private double totalhour = 720;
    private long totalsec = 2592000;
    public void OpenGoBuff()
    {
        gameObject.SetActive(true);
        // 倒计时 reads 结束时间, so this must be set before UpdateTime or 显示文本内容 run.
        结束时间 = Player.玩家数据.角色创建时间.ToLocalTime().AddHours(720);
        StartCoroutine(UpdateTime());
        显示文本内容();
    }
    IEnumerator UpdateTime()
    {  
        while (Player.玩家数据.新手账号)
        {
            当前的时间 = DateTime.Now;
            double havehour = (当前的时间 - Player.玩家数据.角色创建时间.ToLocalTime()).TotalHours;
            InterHour = totalhour - havehour;
            显示文本内容();
            yield return new WaitForSeconds(1);
        }
    }
    public void 显示文本内容()
    {
        if (Player.玩家数据.新手账号)
        {
            当前的时间 = DateTime.Now;
            double havehour = (当前的时间 - Player.玩家数据.角色创建时间.ToLocalTime()).TotalHours;
            InterHour = totalhour - havehour;
            新手公告Title.text = LanguageTool.GetTextByKey("新手世界");
            新手公告文本.text = string.Format (LanguageTool.GetTextByKey("新玩家提示"),倒计时());
        }
        else
        {
            新手公告Title.text = LanguageTool.GetTextByKey("真理世界");
            新手公告文本.text = LanguageTool.GetTextByKey("老玩家提示");
        }
    }
    public string 倒计时()
    {
        string temText = string.Empty;
        System.TimeSpan cur = new System.TimeSpan(当前的时间.Ticks);
        System.TimeSpan end = new System.TimeSpan(结束时间.Ticks);
        // Duration takes the absolute value, so the span is never negative.
        System.TimeSpan total = cur.Subtract(end).Duration();
        // The remaining hours choose the format. For example, 30.5 hours gives 1 day 6 hours, and
        // 0.5 hours gives 30 minutes 0 seconds. Anything from 1 to 24 hours shows hours, minutes
        // and seconds.
        if (InterHour > 24)
        {
          temText = total.Days.ToString() + LanguageTool.GetTextByKey("天") + total.Hours.ToString() + LanguageTool.GetTextByKey("小时");
        }
        else if (InterHour < 1)
        {
            temText = total.Minutes.ToString() + LanguageTool.GetTextByKey("分") + total.Seconds.ToString() + LanguageTool.GetTextByKey("秒");
        }
        else
        {
            temText = total.Hours.ToString() + LanguageTool.GetTextByKey("小时") + total.Minutes.ToString() + LanguageTool.GetTextByKey("分") + total.Seconds.ToString() + LanguageTool.GetTextByKey("秒");
        }
        return temText;
    }
}
