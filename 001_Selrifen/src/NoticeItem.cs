/*
 * One row of the announcement list. Refresh stores the notice, then sets the reward icon by reward
 * type, the title by client language, the publish time in local time and the read look. 更新状态 can
 * be called alone to redraw the read look after the player views a notice. A click passes the
 * notice and this row to BroadcastSys.
 */
using RalsaRa;
using System;
using UnityEngine;
using UnityEngine.UI;

public class NoticeItem : MonoBehaviour
{
    /// <summary>
    /// 公告信息
    /// </summary>
    private Notice _NoticeInfo;
    /// <summary>
    /// 公告ID
    /// </summary>
    private int 公告ID;
    public Text 公告标题;

    public Text 公告时间;

    public Text 读取状态;

    public Image 奖品Icon;
    public Image Bg;
    public Sprite 未读Bg;
    public Sprite 已读Bg;

    void Start()
    {
    }

    /// <summary>
    /// 刷新公告信息
    /// </summary>
    public void Refresh(Notice info)
    {
        // The id is kept separately for the read check in 更新状态.
        公告ID = info.ID;
        _NoticeInfo = info;
        // Reward types without a case leave the icon sprite as it was.
        switch (info.奖品类型)
        {
            case RalsaRa.公告奖品类型.金币:
                奖品Icon.sprite = CustomResources.GetSpriteByName("UI/img_gold");
                break;

            case RalsaRa.公告奖品类型.粉尘:
                奖品Icon.sprite = CustomResources.GetSpriteByName("UI/shop_img_fenchen");
                break;

            case RalsaRa.公告奖品类型.体力:
                奖品Icon.sprite = CustomResources.GetSpriteByName("UI/warmap_img_power");
                break;

            case RalsaRa.公告奖品类型.卡牌:
                奖品Icon.sprite = CustomResources.GetSpriteByName("UI/zk");
                break;
        }

        // A language without a case leaves the title text unchanged.
        switch (ClientSetting.Language)
        {
            case LanguageEnum.Language_CN:
                公告标题.text = info.中文标题;

                break;

            case LanguageEnum.Language_EN:

                公告标题.text = info.英文标题;

                break;

            case LanguageEnum.Language_DE:

                公告标题.text = info.德文标题;

                break;

            case LanguageEnum.Language_FR:

                公告标题.text = info.法文标题;

                break;

            case LanguageEnum.Language_RU:

                公告标题.text = info.俄文标题;
                break;
        }
        // Converted to local time and shown in the default format.
        公告时间.text = info.发布时间.ToLocalTime().ToString();
        更新状态();
        // Shows the row if it was inactive.
        if (this.gameObject != null && !this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A notice counts as read only if its id is in the player's viewed list. A null list counts as
    /// unread.
    /// </summary>
    public void 更新状态()
    {
        if (Player.玩家数据.已查看公告 != null && Player.玩家数据.已查看公告.Contains(公告ID))
        {
            Bg.sprite = 已读Bg;
            读取状态.text = LanguageTool.GetTextByKey("已读");
            读取状态.color = UITool.公告已读;
            公告标题.color = UITool.公告已读;
            公告时间.color = UITool.公告已读;
        }
        else
        {
            Bg.sprite = 未读Bg;
            读取状态.text = LanguageTool.GetTextByKey("未读");
            读取状态.color = UITool.未读;
            公告标题.color = UITool.公告未读;
            公告时间.color = UITool.公告未读;
        }
    }

    public void OnClick()
    {
        BroadcastSys.Instance.显示公告信息(_NoticeInfo, this);
    }
}
