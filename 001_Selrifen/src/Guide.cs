using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 目前仅做了新手引导的
public class Guide : MonoBehaviour
{

    #region 变量和组件


    private static Guide _Instance;
    public static Guide Instance

    {
        get { return _Instance; }
    }


    public GameObject Main;
    public GameObject Mask;
    public RectTransform Target;
    public Image TargetPic;
    public TweenPosition handTweenPos;
    public RectTransform hand;
    public GameObject tweenIcon;
    public TweenPosition textTweenPos;
    public Text tipText;

    private float waitTime;

    public Image CardFace;
    public Image DeckFace;

    public TweenScale TargetTweenScale;
    private bool isHideHand = false;

    #endregion





    #region 初始化
    private void Awake()
    {
        _Instance = this;
        Main.SetActive(false);
        tweenIcon.SetActive(false);
    }

    
    private void Start()
    {
        
    }
    #endregion





    #region 行为

    /// <summary>
    /// 使用此函数临时创建引导包含属性
    /// </summary>
    /// <param name="pos">位置坐标</param>
    /// <param name="size">框尺寸</param>
    /// <param name="time">延迟时间</param>
    /// <param name="isHideText">隐藏文字</param>
    /// <param name="isHideHand">隐藏手指</param>
    public void 更新进程(int index, Vector2 pos, Vector2 size,float time = 0.01f, bool isHideText = true, bool isHideHand = false)
    {
        Main.SetActive(true);
        this.isHideHand = isHideHand;
        waitTime = time;

        Mask.SetActive(false);

        if (time > 0.1f)
        {
            Mask.SetActive(true);
            Target.gameObject.SetActive(false);
            hand.gameObject.SetActive(false);
            StartCoroutine(showMain());
        }
        else
        {
            if (isHideHand) { hand.gameObject.SetActive(false); }
            else { hand.gameObject.SetActive(true); }     
        }
        
        this.Target.sizeDelta = size;
        this.Target.anchoredPosition = pos;
        GameMain.iNewPlayerStep = index;
        PlayerPrefs.SetInt(ClientSetting.Account + "NewPlayerStep", GameMain.iNewPlayerStep);

        if (isHideText)
        {
            tipText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 通过控制器控制不同引导类型
    /// </summary>
    /// <param name="index">当前引导类型</param>
    public void 新手引导(int index)
    {
        switch (index)
        {
            case 1:
                更新进程(3, new Vector2(560, 83), new Vector2(500, 500), UITool.deltaTime, true, false);
                刷新文字(new Vector2(560, -195), LanguageTool.GetTextByKey("关卡挑战"));
                刷新手指(new Vector2(100,  -137));
                break;

            case 2:
                更新进程(4, new Vector2(-776f, 281f), new Vector2(300f, 300f));
                刷新手指(new Vector2(96, -88));
                break;

            case 3:
                更新进程(5, new Vector2(0, -410), new Vector2(400, 350), UITool.deltaTime);
                刷新手指(new Vector2(115, 20-70));
                break;

            case 4:
                更新进程(6, new Vector2(-5, WarMap.yValue), new Vector2(300, 300), UITool.deltaTime);
                刷新手指(new Vector2(80, -50));
                刷新文字(new Vector2(45, -200), LanguageTool.GetTextByKey("任务完成,领取奖励"));
                break;

            case 5:
                更新进程(7, new Vector2(110, 230), new Vector2(1300, 300));
                刷新手指(new Vector2(484, -59));
                break;
            case 6:
                更新进程(8, new Vector2(-240, -30), new Vector2(470, 1000));
                刷新手指(new Vector2(36, -393));
                刷新文字(new Vector2(260, -350), LanguageTool.GetTextByKey("购买卡包，获得新卡牌"));
                break;
            case 7:
                更新进程(9, new Vector2(800, WarMap.Instance.deckBtnTran.localPosition.y), new Vector2(350, 350), UITool.deltaTime);
                刷新手指(new Vector2(113f, -79f));
                刷新文字(new Vector2(570f, -165f), LanguageTool.GetTextByKey("获得了强力新卡牌\n快把它，加入你的卡组吧"));
                break;

            case 8:
                更新进程(10, new Vector2(-220f, 34f), new Vector2(1200, 1000), UITool.deltaTime, false, true);
                刷新文字(new Vector2(-290f, -450f), LanguageTool.GetTextByKey("这里是你,拥有的全部卡牌"),true, new Vector2(547f, 0f));
                break;

            case 9:
                更新进程(11, new Vector2(629, 350), new Vector2(600, 300), UITool.deltaTime, false, true);
                TargetPic.raycastTarget = true;
                刷新文字(new Vector2(500f, 180f), LanguageTool.GetTextByKey("这是你,出战的卡组"),true, new Vector2(380f,0f));
                break;

            case 10:
                更新进程(12, new Vector2(629, 350), new Vector2(600, 300), 0.1f, false);
                刷新手指(new Vector2(80f, -60f));
                TargetPic.raycastTarget = false;
                刷新文字(new Vector2(500f, 180f), LanguageTool.GetTextByKey("查看、编辑你的卡组"), true, new Vector2(380f, 0f));
                break;
            case 11:
                更新进程(13, new Vector2(490, -460), new Vector2(300, 100));
                刷新文字(new Vector2(00, -370), LanguageTool.GetTextByKey("出战的卡组,\n需使用30张卡牌"), true, new Vector2(310f, -90f));
                break;

            case 12:
                TargetPic.raycastTarget = false;
                更新进程(14, new Vector2(630, -290), new Vector2(600, 100));
                刷新手指(new Vector2(74f, -74f),true,new Vector2(-322, 120));
                刷新文字(new Vector2(250f, -420f), LanguageTool.GetTextByKey("移除1张胖卫兵（他太弱了）"));
                CardFace.color = new Color32(0,0,0,0);
                break;

            case 13:
                更新进程(15, new Vector2(105f, -180f), new Vector2(450f, 500), 0f);
                刷新手指(new Vector2(31f, -65f), true, new Vector2(554f, 53f));
                刷新文字(new Vector2(57f, 100f), LanguageTool.GetTextByKey("将战场传教士,加入卡组"));
                CardFace.color = new Color32(0, 0, 0, 160);
                DeckFace.color = new Color(0, 0, 0, 0);
                break;

            case 14:
                更新进程(16, new Vector2(775, -430), new Vector2(300, 200), UITool.deltaTime);
                刷新手指(new Vector2(93f, -83f));
                刷新文字(new Vector2(158f,-449), LanguageTool.GetTextByKey("看，卡组战斗力提升了，\n再去挑战敌人吧"),true, new Vector2(310f,-20f));
                DeckFace.color = new Color32(0, 0, 0, 160);
                break;

            case 15:
                更新进程(17, new Vector2(800, -450), new Vector2(300, 200), UITool.deltaTime);
                刷新手指(new Vector2(93f, -83f));
                break;
            case 16:
                更新进程(18, new Vector2(-776f, 281f), new Vector2(300f, 300f), UITool.deltaTime);
                刷新手指(new Vector2(96, -88));
                break;

            case 17:
                更新进程(19, new Vector2(0, -410), new Vector2(400, 350), UITool.deltaTime);
                刷新手指(new Vector2(115, 20-70));
                StatisticsSystem.自定义事件(自定义统计事件.GreenHandTask);
                break;

            default:
                break;
        }
    }

    public void 重返新手教程()
    {
        UITool.重返教程 = false;
        switch (GameMain.iNewPlayerStep)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                if (ScenePVE.Instance!=null)
                {
                    ScenePVE.Instance.Show();
                    新手引导(2);
                }
                break;
            case 6:
            case 7:
                if (ScenePVE.Instance != null)
                {
                    ScenePVE.Instance.Show();
                    新手引导(4);
                }
                break;
            case 8:
                if (ShopControl.Instance != null)
                {
                    ShopControl.Instance.Show();
                    新手引导(6);
                }
                break;
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
                if (ScenePVE.Instance != null)
                {
                    ScenePVE.Instance.Show();
                    新手引导(7);
                }
                break;
        }
    }

    IEnumerator showMain()
    {
        TargetTweenScale.ResetToBeginning();
        yield return new WaitForSeconds(waitTime);
        Target.gameObject.SetActive(true);
        TargetTweenScale.enabled = true;
        TargetTweenScale.PlayForward();
        yield return new WaitForSeconds(TargetTweenScale.duration + 0.15f);
        if (!isHideHand) 
        {
            hand.gameObject.SetActive(true);
        }
            
        Mask.SetActive(false);
    }
    IEnumerator showText()
    {
        yield return new WaitForSeconds(waitTime + TargetTweenScale.duration + 0.1f);
        tipText.gameObject.SetActive(true);
    }
    #endregion

    #region 刷新操作文字

    /// <summary>
    /// 操作引导文字刷新
    /// </summary>
    /// <param name="pos">位置信息</param>
    /// <param name="str">内容文字</param>
    /// <param name="isShowTip">是否显示滑动提示</param>
    /// <param name="tipPos">滑动提示位置</param>
    public void 刷新文字(Vector2 pos,string str, bool isShowTip = false, Vector2 tipPos = default(Vector2))
    {
        StartCoroutine(showText());
        tipText.rectTransform.anchoredPosition = pos;  // RectTransform 类型
        tipText.text = str;

        if (isShowTip)
        {
            textTweenPos.from = tipPos;
            textTweenPos.to = new Vector2(tipPos.x,tipPos.y - 30);
        }
        tweenIcon.SetActive(isShowTip);
    }

    #endregion




    #region 刷新手指操作

    /// <summary>
    /// 引导手指刷新
    /// </summary>
    /// <param name="pos">手指的位置信息</param>
    /// <param name="isPlayTween">是否播放滑动提示</param>
    /// <param name="toPos">滑动的终点信息</param>
    public void 刷新手指(Vector2 pos, bool isPlayTween = false,Vector2 toPos = default(Vector2))
    {
        hand.anchoredPosition = pos;
        if (toPos != Vector2.zero)
        {
            handTweenPos.from = pos;
            handTweenPos.to = toPos;
            handTweenPos.ResetToBeginning();
            handTweenPos.enabled = isPlayTween;
        }
        else
        {
            handTweenPos.enabled = false;
        }


    }

    #endregion
}
