/*
 * Drives the leaderboard window. Awake finds the canvas, pre-creates 100 hidden UIRankInfo rows
 * and subscribes RankFresh to the rank refresh event. Show opens the canvas and asks for tab 0.
 * GetRankList highlights the chosen tab, redraws from a cached list when the tab changes, and
 * sends a request for ranks 0 to 99. The reply reaches RankFresh, which looks up
 * GameCenter.rankListSystem.MapRankInfo by the reply's rank type. 刷新榜单 fills rows in order and
 * hides the unused ones. For the weekly board, it shows a notice instead when display is not
 * allowed.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜
/// </summary>
public class RankListControl : MonoBehaviour
{
    [HideInInspector]
    public Canvas RankCanvas;
    Button BackBtn;
    private RectTransform RankDetailContentTrans;
    private GameObject RankInfoPrefab;
    private GameObject GoldInfoPrefab;
    public RectTransform titleRect;
    public GameObject 段位Title;
    public GameObject 金库Title;
    public Text GradeText;
    private 排行榜类型 当前排行榜;
    public Text 周赛排行提示;
    private NewRankType curRankType;

    public Image[] mButton_Up;
    public Image[] mButton_Down;

    /// <summary>
    /// 100 pooled rows match the requested range 0 to 99. Entries past the hundredth are never
    /// shown.
    /// </summary>
    private UIRankInfo[] RankInfos = new UIRankInfo[100];
    List<Button> titleButtons = new List<Button>(); //标题按钮
    List<Button> secondButtons = new List<Button>();//二级标题按钮

    /// <summary>
    /// 排行榜版本号
    /// </summary>
    public static int 排行榜版本号 = -1;

    public List<RankInfo> NPRankList = new List<RankInfo>();//新手赛积分榜
    public List<RankInfo> OPRankList = new List<RankInfo>();//公开赛积分榜
    public List<RankInfo> NPWeekRankList = new List<RankInfo>();//新手赛周赛
    public List<RankInfo> OPWeekRankList = new List<RankInfo>();//公开赛周赛

    private static RankListControl _Instance;
    /// <summary>
    /// Returns the object assigned in Awake once that has run.
    /// </summary>
    public static RankListControl Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new RankListControl();
            }
            return _Instance;
        }
    }


    /// <summary>
    /// 断线度后回调-强制排行榜的版本刷新
    /// </summary>
    /// <param name="data"></param>
    public void 还原排行榜版本号(object data)
    {
        排行榜版本号 = -1;
    }

    void Awake()
    {

        // Overwrites the static instance, so the most recently awakened window wins.
        _Instance = this;
        RankCanvas = transform.Find("Canvas").GetComponent<Canvas>();//获取排行榜画板
        Transform tran = RankCanvas.transform;

        Transform rankDetailsTrans = tran.Find("Bg/RankDetail"); //排行详情

        RankDetailContentTrans = rankDetailsTrans.transform.Find("Mask/Viewport/Content").GetComponent<RectTransform>();

        RankInfoPrefab = CustomResources.GetPrefabByName("RankInfo");

        BackBtn = tran.Find("Bg/BackBtn").GetComponent<Button>(); //取消按钮
        for (int i = 0; i < 100; i++)
        {
            GameObject tempObj = Instantiate(RankInfoPrefab);//生成预设体
            // SetParent keeps world scale by default, which is why localScale is reset to one
            // afterwards.
            tempObj.transform.SetParent(RankDetailContentTrans);
            RankInfos[i] = tempObj.GetComponent<UIRankInfo>();
            RankInfos[i].gameObject.SetActive(false);
            tempObj.transform.localScale = Vector3.one;
        }

        //排行榜刷数据消息
        Singleton<EventManager>.Instance.RegisterEventHandle<ResRanksMessage>(UIEventDefine.UIRankListRefresh, RankFresh);
    }

    void OnDestroy()
    {
        // Matches the registration in Awake, so a destroyed window is not refreshed by later
        // replies.
        Singleton<EventManager>.Instance.UnRegisterEventHandle<ResRanksMessage>(UIEventDefine.UIRankListRefresh, RankFresh);
    }

    /// <summary>
    /// 刷新排行信息
    /// </summary>
    /// <param name="msg"></param>
    private void RankFresh(ResRanksMessage msg)
    {
        刷新榜单(GameCenter.rankListSystem.MapRankInfo[msg.RankType], ((NewRankType)msg.RankType));
    }

    /// <summary>
    /// 监听更新数据的协议，刷新数据，显示在界面
    /// </summary>
    void Start()
    {
        BackBtn.onClick.AddListener(() =>
        {
            RankCanvas.gameObject.SetActive(false);
        });
        RankCanvas.gameObject.SetActive(false);
    }

    public void Show()
    {
        // Registers a close callback with UITool so a generic "close current form" hides this
        // canvas.
        UITool.RegisterCurrentForm(() => { RankCanvas.gameObject.SetActive(false); });
        if (!RankCanvas.isActiveAndEnabled)
        {
            RankCanvas.gameObject.SetActive(true);
        }
        GetRankList(0); //默认获取积分排行榜 
    }

    /// <summary>
    /// 获取排行榜数据
    /// </summary>
    /// <param name="index"></param>
    public void GetRankList(int index)
    {
        ReqRanksMessage req = new ReqRanksMessage();
        金库Title.SetActive(false);
        GradeText.text = LanguageTool.GetTextByKey("段位积分");
        // mButton_Up and mButton_Down are parallel arrays indexed by tab. mButton_Down needs at
        // least as many entries as mButton_Up.
        for (int i = 0; i < mButton_Up.Length; i++)
        {
            if (i == index)
            {
                mButton_Down[i].gameObject.SetActive(true);
                mButton_Up[i].gameObject.SetActive(false);
            }
            else
            {
                mButton_Down[i].gameObject.SetActive(false);
                mButton_Up[i].gameObject.SetActive(true);
            }
        }
        switch (index)
        {
            case 0:
                // The cached list is redrawn only when switching tabs. Re-selecting the current
                // tab waits for the server reply instead.
                if (curRankType != NewRankType.RANK_JIFEN)
                {
                    if (OPRankList != null)
                    {
                        RankDetailContentTrans.gameObject.SetActive(true);
                        刷新榜单(OPRankList, NewRankType.RANK_JIFEN);
                    }
                    else
                    {
                        RankDetailContentTrans.gameObject.SetActive(false);
                    }
                }
                curRankType = NewRankType.RANK_JIFEN;
                // Only tab 0 hides the weekly notice here. For tab 1, 刷新榜单 decides whether to show
                // it.
                周赛排行提示.enabled = false;
                req.RankStart = 0;
                req.RankEnd = 99;
                // RankType is 1 for the points board and 2 for the weekly board. RankFresh casts
                // the reply's value back to NewRankType.
                req.RankType = 1;
                break;
            case 1:
                if (curRankType != NewRankType.RANK_ZHOUSAI)
                {
                    if (OPWeekRankList != null)
                    {
                        RankDetailContentTrans.gameObject.SetActive(true);
                        刷新榜单(OPWeekRankList, NewRankType.RANK_ZHOUSAI);
                    }
                    else
                    {
                        RankDetailContentTrans.gameObject.SetActive(false);
                    }
                }
                curRankType = NewRankType.RANK_ZHOUSAI;
                req.RankStart = 0;
                req.RankEnd = 99;
                req.RankType = 2;
                break;
            // Any other index still sends the request, with default range and type fields.
            default:
                break;
        }
        Selrifen.NetWorker.Networker.Instance.SendMessage(req, req.GetId());
    }

    public void 刷新榜单(List<RankInfo> list, NewRankType type)
    {
        bool weekFalse = (type == NewRankType.RANK_ZHOUSAI) ? true : false;

        // When UITool.计算是否可显示周赛排行榜 returns false, every row is hidden and only the notice is
        // shown.
        if (weekFalse && !UITool.计算是否可显示周赛排行榜())
        {
            for (int i = 0; i < RankInfos.Length; i++)
            {
                RankInfos[i].gameObject.SetActive(false);
            }
            周赛排行提示.enabled = true;
            周赛排行提示.text = LanguageTool.GetTextByKey("周赛榜单提示");
            RankDetailContentTrans.anchoredPosition = new Vector2(0, -20);
            return;
        }
        周赛排行提示.enabled = false;

        for (int i = 0; i < RankInfos.Length; i++)
        {
            // A null list returns before any row changes and before the scroll position is reset.
            if (list == null)
            {
                return;
            }
            // Example: a 30-entry list activates rows 0 to 29 with ranks 1 to 30. Rows 30 to 99
            // are hidden.
            if (i < list.Count)
            {
                RankInfos[i].gameObject.SetActive(true);
                RankInfos[i].Refresh(list[i], (i + 1), type);
            }
            else
            {
                if (RankInfos[i].gameObject.activeInHierarchy)
                {
                    RankInfos[i].gameObject.SetActive(false);
                }
                continue;
            }
        }
        // Resets the content to the top scroll offset after each redraw.
        RankDetailContentTrans.anchoredPosition = new Vector2(0, -20);
    }

}
