/*
 * Drives main-UI panels from server messages: a scrolling marquee queue, the announcement list
 * with its detail view and reward claim, and the mail form. Handlers registered with Network
 * deserialize ProtoBuf payloads from a MemoryStream, update local state and redraw. Marquee text
 * flows through 走马灯队列: 播放走马灯 shows the head and starts 关闭走马灯, which pops it and plays the next.
 * Announcements live in 公告缓存, merged by ID, and are drawn into a reused pool of at most ten
 * NoticeItem rows. 当前公告 and 当前item tie the opened detail to the later claim result.
 */
using RalsaRa;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BroadcastSys : MonoBehaviour
{
    #region 单例
    private static BroadcastSys _Instance;
    public static BroadcastSys Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new BroadcastSys();
            }
            return _Instance;
        }
    }
    #endregion

    #region 走马灯

    public TweenPosition BroadTweenPos;

    [SerializeField]
    Text 走马灯内容;

    List<string> 走马灯队列 = new List<string>();

    //播放的次数
    int 播放次数 = 1;
    public GameObject broadObj;

    //是否在播放
    bool isPlay = false;
    #endregion

    #region 公告

    /// <summary>
    /// 公告预制体
    /// </summary>
    public GameObject PrefabNoticeItem;

    /// <summary>
    /// 公告list
    /// </summary>
    public Transform content;

    /// <summary>
    /// 公告图
    /// </summary>
    public GameObject 公告Obj;

    /// <summary>
    /// 公告详细内容
    /// </summary>
    public GameObject 公告详细;

    public Text 公告标题栏;

    public RectTransform 公告ContentRect;
    public RectTransform 公告信息Rect;

    /// <summary>
    /// 公告标题
    /// </summary>
    public Text 公告标题;

    /// <summary>
    /// 公告信息
    /// </summary>
    public Text 公告信息;

    /// <summary>
    /// 公告领取按钮的文本
    /// </summary>
    public Text 公告按钮文本;

    /// <summary>
    /// 公告奖励图标
    /// </summary>
    public Image 公告奖励Icon;

    /// <summary>
    /// 公告奖励数量
    /// </summary>
    public Text 奖励数量;

    /// <summary>
    /// 当前选中的公告
    /// </summary>
    Notice 当前公告;

    /// <summary>
    /// 当前选中的item
    /// </summary>
    NoticeItem 当前item;

    /// <summary>
    /// 公告提示（感叹号）
    /// </summary>
    public TweenScale NoticeTipScale;
    #endregion

    #region 邮件
    public TweenScale EmailTipScale;	//邮件的提示

    UIEmailForm _UIEmailForm;	//邮件界面

    #endregion

    #region 新手公告
    public GameObject 新手公告Obj;
    public Text 新手公告Title;
    public Text 新手公告文本;

    DateTime 当前的时间;
    DateTime 结束时间 ;
    double InterHour;

    /// <summary>
    /// 720 hours, i.e. 30 days of 24 hours. totalsec is the same span in seconds, 2,592,000.
    /// </summary>
    double totalhour = 24 * 30;
    long totalsec = 24 * 30 * 60 * 60;
    #endregion

    #region MessBox
    public GameObject MessBoxObj;//弹出消息框
    public Text MessBox文本;
    #endregion

    /// <summary>
    /// Pool of instantiated list rows. It grows to at most ten entries and is never shrunk; surplus
    /// rows are hidden.
    /// </summary>
    private List<NoticeItem> 公告Item缓存 = new List<NoticeItem>();    //公告列表缓存
    /// <summary>
    /// Announcement data, one entry per ID. Notices that arrive marked expired are never added or
    /// replaced.
    /// </summary>
    private List<Notice> 公告缓存 = new List<Notice>();

    void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void OnDestroy()
    {
        // Removes the UILamp_Refresh handler added in Start, so the event manager no longer calls
        // into this destroyed component.
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UILamp_Refresh, RrefreshLamp);
    }

    void Start()
    {
        Network.注册消息(MsgType.S2C_公告更新, 消息处理_公告更新);
        Network.注册消息(MsgType.S2C_查看公告结果, 消息处理_公告查看结果);

        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UILamp_Refresh, RrefreshLamp);
        Network.注册消息(RalsaRa.MsgType.S2C_新邮件提醒, 消息处理_新邮件提醒);
        公告标题栏.text = LanguageTool.GetTextByKey("公告信息");
    }

    #region 走马灯
    public void 消息处理_跑马灯更新(System.IO.MemoryStream ms)
    {
        LampMsg msg = Serializer.Deserialize<LampMsg>(ms);
        // Fixed-text types use the localized template named after the enum value. Parameterized
        // types pass msg.参数 into that template.
        switch (msg.类型)
        {
            case 走马灯模板枚举.PVP已开启:
            case 走马灯模板枚举.金库已开启:
            case 走马灯模板枚举.联赛已开启:
            case 走马灯模板枚举.流星拳赛开启:
            case 走马灯模板枚举.娱乐赛已开启:
            case 走马灯模板枚举.跑马灯金库即将开启://金库开启的走马灯提示
            case 走马灯模板枚举.跑马灯周赛即将开启://联赛开启的走马灯提示
            case 走马灯模板枚举.跑马灯娱乐赛即将开启://娱乐赛开启的走马灯提示
            case 走马灯模板枚举.跑马灯积分赛即将开启://积分赛开启的走马灯提示
                走马灯队列.Add(LanguageTool.GetTextByKey(msg.类型.ToString()));
                break;
            case 走马灯模板枚举.跑马灯星海连胜://跑马灯星海连胜
            case 走马灯模板枚举.跑马灯金库连胜://跑马灯金库连胜
            case 走马灯模板枚举.跑马灯周赛连胜://跑马灯周赛连胜
            case 走马灯模板枚举.跑马灯娱乐赛连胜://跑马灯娱乐赛连胜
            case 走马灯模板枚举.跑马灯积分赛连胜://跑马灯积分赛连胜
            case 走马灯模板枚举.跑马灯段位积分://跑马灯段位积分
            case 走马灯模板枚举.跑马灯积分排行榜://积分排行榜
            case 走马灯模板枚举.跑马灯周赛排行榜://周赛排行榜
            case 走马灯模板枚举.跑马灯金库排行榜://金库排行榜

                走马灯队列.Add(LanguageTool.GetTextByKey(msg.类型.ToString(), msg.参数));
                break;
            case 走马灯模板枚举.跑马灯抽卡:

                // 参数[1] is a card shop ID resolved to its localized name, and 参数[2] is a card ID
                // turned into a colored name. 参数[0] is passed through unchanged as the first
                // template argument.
                string params2_1 = LanguageTool.GetTextByKey(SrcFactory.t_cardshopContainer.GetBean(Convert.ToInt32(msg.参数[1])).Name);
                string params2_2 = UITool.getCardNameWithColor(Convert.ToInt32(msg.参数[2]));

                走马灯队列.Add(LanguageTool.GetTextByKey(msg.类型.ToString(), new string[] { msg.参数[0], params2_1, params2_2 }));

                break;

            case 走马灯模板枚举.临时公告:
                // The raw text in 参数[0] goes through LanguageTool.parseLanguage before being
                // formatted into the 临时公告 template.
                string tempGongao = LanguageTool.parseLanguage(msg.参数[0]);
                走马灯队列.Add(string.Format(LanguageTool.GetTextByKey(走马灯模板枚举.临时公告.ToString()), tempGongao));
                break;
            default:

                // Unlisted types are queued only when they carry parameters.
                if (msg.参数 != null)
                {
                    走马灯队列.Add(string.Format(LanguageTool.GetTextByKey(msg.类型.ToString()), msg.参数));
                }
                break;
        }
        // Called with first = true, so if a marquee is already on screen the new text just waits
        // in the queue.
        播放走马灯();
    }
    #endregion

	#region 清空走马灯队列
	public void RrefreshLamp()
    {
        // Copies the list rather than sharing it. 关闭走马灯 removes the head from both lists, so a
        // shared list would lose two entries per cycle.
        走马灯队列 = new List<string>(GameCenter.lampMessagelSystem.LampList);
        播放走马灯(true);
    }

    IEnumerator 关闭走马灯()
    {
        // Each message stays up for 播放次数 × 15 seconds, which is 15 seconds with the default of 1.
        yield return new WaitForSeconds(播放次数 * 15);
        if (走马灯队列 == null || 走马灯队列.Count < 1)
        {
            BroadTweenPos.enabled = false;
            broadObj.SetActive(false);
        }
        else
        {
            // Drops the message that just finished. The GameCenter lamp list is trimmed in step,
            // so a later RrefreshLamp does not replay it.
            走马灯队列.RemoveAt(0);
            if (GameCenter.lampMessagelSystem.LampList.Count > 0)
            {
                GameCenter.lampMessagelSystem.LampList.RemoveAt(0);
            }
            if (走马灯队列.Count > 0)
            {
                // first = false skips the visibility check, since broadObj is still active at this
                // point.
                播放走马灯(false);
            }
            else
            {
                BroadTweenPos.enabled = false;
                broadObj.SetActive(false);
            }
        }
    }
    #endregion

    #region 邮件

    public void 打开邮件()
    {
        if (_UIEmailForm == null)
        {
            // Created under the main canvas on first use. After that, the cached
            // UIEmailForm.Instance is reused.
            UITool.生成对象(CustomResources.GetPrefabByName("UI/UiMailForm"), GameMain.Instance.GameMainCanvasObj.transform);
            _UIEmailForm = UIEmailForm.Instance;
        }
        _UIEmailForm.ShowEmail();
        GameMain.Instance.ShowMainUIAnima(false);
    }

    private void 消息处理_新邮件提醒(System.IO.MemoryStream ms)
    {
        bool value = Serializer.Deserialize<bool>(ms);
    }
    #endregion

    #region 播放走马灯
    public void 播放走马灯(bool first = true)
    {
        if (走马灯队列 == null || 走马灯队列.Count < 1) { return; }
        if(first)
        {
            if (broadObj.activeInHierarchy)
            {
                return;  //这个中断表示正在播放的走马灯没有播 完则不发执行下面的代码
            }
        }
        走马灯内容.text = 走马灯队列[0];
        // The tween runs from x = 1000 to -1000 minus the text width. A 400-wide text gives to.x =
        // -1400, so longer text travels further.
        BroadTweenPos.from.x = 1000;
		BroadTweenPos.to.x = -1000 - 走马灯内容.rectTransform.sizeDelta.x;
        broadObj.SetActive(true);
        BroadTweenPos.enabled = true;
        // ResetToBeginning restarts the tween from its from value for each new message.
        BroadTweenPos.ResetToBeginning();

        isPlay = true;
        StartCoroutine(关闭走马灯());
    }
    #endregion

    #region 公告

    public void 打开公告()
    {
        公告Obj.SetActive(true);
    }

    /// <summary>
    /// 通过收到的公告界面刷新：关闭不需要的item，激活需要的item
    /// </summary>
    public void 刷新所有公告()
    {
        //当公告量大于已实例化的公告量时，需要实例化，当公告量大于10时，只需要取10个
        if (公告Item缓存.Count < 公告缓存.Count)
        {
            // Tops the pool up to the notice count, capped at ten. With 3 rows and 15 notices,
            // need = 10 - 3 = 7.
            int need = (公告缓存.Count <= 10 ? 公告缓存.Count : 10) - 公告Item缓存.Count;
            for (int i = 0; i < need; i++)
            {
                GameObject item = GameObject.Instantiate(PrefabNoticeItem);
                公告Item缓存.Add(item.GetComponent<NoticeItem>());
                item.transform.SetParent(content);
                item.transform.localScale = Vector2.one;
            }
        }
        // Sorted with NoticeFunc before drawing, so row i shows the i-th notice in that order.
        // Notices past the tenth are not shown.
        公告缓存.Sort(new NoticeFunc());
        for (int i = 0; i < (公告Item缓存.Count < 10 ? 公告Item缓存.Count : 10); i++)
        {
            if (公告缓存.Count > i)//这个是当激活的公告比收到的公告数量还大时，多余的公告关闭
            {
                公告Item缓存[i].Refresh(公告缓存[i]);
            }
            else//没有的隐藏
            {
                公告Item缓存[i].gameObject.SetActive(false);
            }
        }
        计算红点();
    }

    /// <summary>
    /// 显示公告详情
    /// </summary>
    /// <param name="notice">公告数据</param>
    /// <param name="noticeItem">被点击的公告item</param>
    public void 显示公告信息(Notice notice, NoticeItem noticeItem)
    {
        // Stored before the language check. 领取公告奖励 and the claim result therefore use this notice
        // even if the early return below leaves the detail closed.
        当前公告 = notice;
        当前item = noticeItem;

		// Each language needs both a title and content; if either is null, the method returns
		// before the detail opens. Languages not listed keep the previous text.
		switch (ClientSetting.Language)
		{
		case LanguageEnum.Language_CN:
			if (notice.中文标题 == null || notice.中文内容 == null)
				return ;
			公告标题.text = notice.中文标题;
			公告信息.text = UITool.添加换行符(notice.中文内容);
			break;
		case LanguageEnum.Language_EN:
			if (notice.英文标题 == null || notice.英文内容 == null)
				return ;
			公告标题.text = notice.英文标题;
			公告信息.text = UITool.添加换行符(notice.英文内容);
			break;
		case LanguageEnum.Language_DE:
			if (notice.德文标题 == null || notice.德文内容 == null)
				return ;
			公告标题.text = notice.德文标题;
			公告信息.text = UITool.添加换行符(notice.德文内容);
			break;
		case LanguageEnum.Language_FR:
			if (notice.法文内容 == null || notice.法文标题 == null)
				return ;
			公告标题.text = notice.法文标题;
			公告信息.text = UITool.添加换行符(notice.法文内容);
			break;
		case LanguageEnum.Language_RU:
			if (notice.俄文标题 == null || notice.俄文内容 == null)
				return ;
			公告标题.text = notice.俄文标题;
			公告信息.text = UITool.添加换行符(notice.俄文内容);
			break;
		}
        // Other prize types keep the sprite from the last notice shown.
        switch (notice.奖品类型)
        {
            case 公告奖品类型.金币:
                公告奖励Icon.sprite = CustomResources.GetSpriteByName("UI/img_gold");
                break;
            case 公告奖品类型.粉尘:
                公告奖励Icon.sprite = CustomResources.GetSpriteByName("UI/shop_img_fenchen");
                break;
            case 公告奖品类型.体力:
                公告奖励Icon.sprite = CustomResources.GetSpriteByName("UI/warmap_img_power");
                break;
            case 公告奖品类型.卡牌:
                公告奖励Icon.sprite = CustomResources.GetSpriteByName("UI/zk");
                break;
        }
        // Shows 确定 when there is nothing to claim: no prize, already viewed, or expired. Otherwise
        // it shows 领取.
        if (notice.奖品数量 <= 0 || Player.玩家数据.已查看公告.Contains(notice.ID) || notice.已失效)
        {
            公告按钮文本.text = LanguageTool.GetTextByKey("确定");
        }
        else
        {
            公告按钮文本.text = LanguageTool.GetTextByKey("领取");
        }
        奖励数量.text = "X" + notice.奖品数量;
        公告详细.SetActive(true);
        StartCoroutine(变化公告Rect高度());
    }

    IEnumerator 变化公告Rect高度()
    {
        // Waits 0.2 seconds before reading the text rect. A text height of 600 then gives a
        // content height of 800.
        yield return new WaitForSeconds(0.2f);
        公告ContentRect.sizeDelta = new Vector2(公告ContentRect.sizeDelta.x, (公告信息Rect.sizeDelta.y) + 200);
    }
    /// <summary>
    /// 领取公告奖励
    /// </summary>
    public void 领取公告奖励()
    {
        // Only a claimable notice is sent to the server. The reward is applied later in
        // 消息处理_公告查看结果, and the detail closes either way.
        if (!当前公告.已失效 && !Player.玩家数据.已查看公告.Contains(当前公告.ID))//如果公告未失效 跟 玩家未领取公告
        {
            Network.Instance.GSLink.SendMsg(MsgType.C2S_查看公告, 当前公告.ID);
        }
        公告详细.SetActive(false);
    }

    public void 消息处理_公告更新(System.IO.MemoryStream ms)
    {
        List<Notice> notices = Serializer.Deserialize<List<Notice>>(ms);
        foreach (Notice item in notices)
        {
            // Expired notices are skipped, so a cached copy of one is neither replaced nor
            // removed.
            if (item.已失效)
            {
                continue;
            }
            var result = 公告缓存.Find(s => { return s.ID == item.ID; });
            //公告在列表内，所以是更新公告信息
            if (result != null)
            {
                公告缓存[公告缓存.IndexOf(result)] = item;
            }
            else //公告不在列表内， 所以是新公告
            {
                公告缓存.Add(item);
            }
        }
        刷新所有公告();
    }

    public void 消息处理_公告查看结果(System.IO.MemoryStream ms)
    {
        公告查看结果 result = Serializer.Deserialize<公告查看结果>(ms);
        switch (result)
        {
            case 公告查看结果.已查看过该公告:
                break;
            case RalsaRa.公告查看结果.成功:
                // The reward comes from 当前公告, the notice last opened in 显示公告信息, not from an ID in
                // the reply.
                switch (当前公告.奖品类型)
                {
                    case 公告奖品类型.体力:
                        Player.PlayerData.Vitality += 当前公告.奖品数量;
                        break;
                    case 公告奖品类型.粉尘:
                        Player.PlayerData.Dust += 当前公告.奖品数量;
                        break;
                    case 公告奖品类型.金币:
                        Player.PlayerData.Gold += 当前公告.奖品数量;
                        break;
                    case 公告奖品类型.卡牌:
                        Player.获得卡牌(当前公告.奖品数量, 1);
                        break;
                }
                Player.刷新信息();
                // Recording the ID makes later opens show 确定 and drops the notice from the red-dot
                // count.
                Player.玩家数据.已查看公告.Add(当前公告.ID);
                当前item.更新状态();
                break;
            case 公告查看结果.无该公告ID:
                MessageBox.ShowMessage("提示", "该公告已被删除", MessageBoxButtonChoice.Ok);
                break;
            case 公告查看结果.该公告已失效:
                MessageBox.ShowMessage("提示","该公告已失效", MessageBoxButtonChoice.Ok);
                break;
            default:
                break;
        }
        计算红点();
    }
    public void 计算红点()
    {
        int count = 0;
        foreach (var item in 公告缓存)
        {
            // Counts notices that are unexpired and not yet viewed. Any such notice shows the tip.
            if (!item.已失效 && !Player.玩家数据.已查看公告.Contains(item.ID)) { count++; }
        }

        显示公告叹号(count > 0 ? true : false);
    }
    public void 显示公告叹号(bool b)
    {
		// Enables the tween and its object together, so the tip is either visible and animated or
		// neither.
		NoticeTipScale.enabled = b;
        NoticeTipScale.gameObject.SetActive(b);
    }
    #endregion
}
