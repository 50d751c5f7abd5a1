/*
 * Static entry points that instantiate popup prefabs held by the scene's MessageBox instance and
 * hand each caller's text and callbacks to the matching window component. The window classes here
 * then localise the text, pick which buttons are visible and destroy themselves on close. Plain
 * and countdown popups are new objects on every call, while the reward and go-to popups keep a
 * static reference and reuse it while it still exists. The static isShow flag is set when a popup
 * opens and cleared by the windows' close methods, so it reflects the last popup opened or closed,
 * not a count.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    [SerializeField]
    private GameObject MessageBoxPrefab;
    [SerializeField]
    private GameObject MessageAwardPrefab;
    [SerializeField]
    private GameObject BonusMessageBoxPrefab;
    [SerializeField]
    private GameObject CardInfoPrefab;
    [SerializeField]
    GameObject UIMessagGoFacePrefab;
    [SerializeField]
    private GameObject MessageBoxTimePrefab;
    [SerializeField]
    private GameObject MessageBoxNonePrefab;





    public static bool isShow = false;

    public Button cancel;

    /// <summary>
    /// The latest instance of each popup type; each call replaces the earlier reference.
    /// </summary>
    public static MessageBoxWin winBox;
    public static MessageAwardBox AwardBox;
    public static BonusMessageBox BonusBox;
    public static CardInfoMessbox CardInfoBox;
    public static UIMessagGoFaceForm GoFaceBox;
    public static MessageBoxNoneWin NoneWin;
    public static CloseWin close;

    /// <summary>
    /// _instance is assigned in Awake, and every static Show method reads its prefabs through it,
    /// so a MessageBox must be awake in the scene before any of them is called.
    /// </summary>
    private static MessageBox _instance = null;
    public static MessageBox Instance
    {
        get
        {
            return _instance ?? (_instance = new MessageBox());
        }
    }
    void Start()
    {
        
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Mode None goes to the button-less MessageBoxNoneWin and ignores the callbacks and button
    /// labels. Any other mode goes to MessageBoxWin, whose cancel button is also stored on the
    /// instance.
    /// </summary>
    public static void ShowMessage(string titleInfo, string messageInfo, MessageBoxButtonChoice mode = MessageBoxButtonChoice.Ok, UnityAction onOkEvent = null, UnityAction onCancelEvent = null, string OKInfo = "", string cancelInfo = "")
    {
        if (mode == MessageBoxButtonChoice.None)
        {
            GameObject box = GameObject.Instantiate(_instance.MessageBoxNonePrefab);
            box.transform.localScale = Vector3.zero;
            NoneWin = box.GetComponent<MessageBoxNoneWin>();
            NoneWin.ShowMessage(titleInfo, messageInfo);
            box.SetActive(true);
        }
        else
        {
            GameObject box = GameObject.Instantiate(_instance.MessageBoxPrefab);
            box.transform.localScale = Vector3.zero;
            winBox = box.GetComponent<MessageBoxWin>();
            _instance.cancel = winBox.cancelBtn;
            winBox.ShowMessage(titleInfo, messageInfo, mode, onOkEvent, onCancelEvent, OKInfo, cancelInfo);
            box.SetActive(true);
        }
        isShow = true;
    }

    /// <summary>
    /// 显示倒计时弹窗
    /// </summary>
    /// <param name="titleInfo">标题</param>
    /// <param name="messageInfo">提示内容</param>
    /// <param name="countDown">倒计时</param>
    /// <param name="mode">显示模式</param>
    /// <param name="onOkEvent">确认事件</param>
    /// <param name="onCancelEvent">取消事件</param>
    /// <param name="onTimeOverEvent">倒计时完成事件</param>
    public static MessageBoxTime ShowMessage(string titleInfo, string messageInfo, float countDown, MessageBoxButtonChoice mode, UnityAction onOkEvent = null, UnityAction onCancelEvent = null, UnityAction onTimeOverEvent = null, string OKInfo = "", string cancelInfo = "")
    {
        // Returns the window so the caller can keep a handle on the running countdown, while
        // callbacks and labels pass straight to MessageBoxTime.ShowMessage.
        GameObject box = GameObject.Instantiate(_instance.MessageBoxTimePrefab);
        box.transform.localScale = Vector3.zero;
        MessageBoxTime winBox = box.GetComponent<MessageBoxTime>();
        winBox.ShowMessage(titleInfo, messageInfo, countDown, mode, onOkEvent, onCancelEvent, onTimeOverEvent, OKInfo, cancelInfo);
        box.SetActive(true);
        isShow = true;
        return winBox;
    }

    /// <summary>
    /// 货币类型弹窗
    /// </summary>
    public static void ShowMessage(string titleInfo, string messageInfo, 奖励类型 awardType, int awardNum, UnityAction onOkEvent = null)
    {
        // Wraps the single currency into a one-item reward list and uses the string overload of
        // ShowAward, so messageInfo becomes the message key, and the new box replaces any earlier
        // AwardBox.
        GameObject box = GameObject.Instantiate(_instance.MessageAwardPrefab);
        box.transform.localScale = Vector3.one;
        AwardBox = box.GetComponent<MessageAwardBox>();
        AwardBox.ShowAward(new List<Reward>() { new Reward() { RewardType = (int)awardType, RewardNumber = awardNum } }, messageInfo, onOkEvent);
        box.SetActive(true);
        isShow = true;
    }

    /// <summary>
    /// 显示卡牌弹窗
    /// </summary>
    public static void 显示卡牌的弹窗(int cardId, int cardType, int cardNum, string titleInfo = null, string content = null, UnityAction onOkEvent = null)
    {
        GameObject box = GameObject.Instantiate(_instance.CardInfoPrefab);
        box.transform.localScale = Vector3.zero;
        CardInfoBox = box.GetComponent<CardInfoMessbox>();
        CardInfoBox.ShowMessage(cardId, cardType, cardNum, titleInfo, content, onOkEvent);
        box.SetActive(true);
        isShow = true;
    }

    /// <summary>
    /// 服务器维护提示
    /// </summary>
    internal IEnumerator 显示服务器维护原因()
    {
        // A coroutine, so it must be started with StartCoroutine; the loading indicator stays up
        // until the download of error.txt finishes.
        MessageTipControl.Instance.BeginLoading();
        using (WWW W = new WWW(NetworkSystem.me.文件更新下载地址 + "error.txt"))
        {
            yield return W;
            MessageTipControl.Instance.EndLoading();
            // A failed request shows a fixed key. A successful one passes the downloaded text to
            // ShowMessage, where MessageBoxWin uses it as a localisation key, and Ok then calls
            // Network.Instance.ReLogin.
            if (W.error != null)
            {
                ShowMessage("提示", "无法连接服务器", MessageBoxButtonChoice.Ok);
            }
            else
            {
                ShowMessage("提示", W.text, MessageBoxButtonChoice.Ok, Network.Instance.ReLogin);
            }
        }
        // Runs after either branch, once a popup has been opened, and is skipped when
        // Title.Instance is not set.
        if (Title.Instance)
        {
            Title.Instance.ShowLogin();
        }
    }

    public static void 显示奖励类型弹窗(List<int> 奖励类型列表, List<int> 奖励数量列表, UnityAction OkEvent = null)
    {
        GameObject box = GameObject.Instantiate(_instance.BonusMessageBoxPrefab);
        box.transform.localScale = Vector3.zero;
        BonusBox = box.GetComponent<BonusMessageBox>();
        BonusBox.奖励类型列表 = 奖励类型列表;
        BonusBox.奖励数量列表 = 奖励数量列表;
        if (OkEvent != null)
        {
            // OkEvent is added to OkBtn before 显示奖励弹窗 is called.
            BonusBox.OkBtn.onClick.AddListener(OkEvent);
        }
        BonusBox.显示奖励弹窗();
    }

    /// <summary>
    /// 奖励弹窗
    /// </summary>
    /// <param name="results"></param>
    /// <param name="InfoStrs">为空则显示：恭喜你获得如下奖励</param>
    /// <param name="OkEvent"></param>
    /// <param name="isBuff">是否加成</param>
    public static void ShowReward(List<Reward> results, List<string> InfoStrs = null, UnityAction OkEvent = null, bool isBuff = false)
    {
        // A live AwardBox is reactivated and its queues extended, because MessageAwardBox.CloseWin
        // only hides it. Unity's null check treats a destroyed box as null, so a new one is
        // created then.
        if (AwardBox != null)
        {
            AwardBox.gameObject.SetActive(true);
            AwardBox.ShowAward(results, InfoStrs, OkEvent, isBuff);
        }
        else
        {
            GameObject box = GameObject.Instantiate(_instance.MessageAwardPrefab);
            box.transform.localScale = Vector3.one;
            AwardBox = box.GetComponent<MessageAwardBox>();
            AwardBox.ShowAward(results, InfoStrs, OkEvent, isBuff);
        }
    }
    /// <summary>
    /// 前往开启某功能弹窗
    /// </summary>
    /// <param name="infoStr"></param>
    /// <param name="OkEvent"></param>
    public static void 显示前往弹窗(string infoStr, UnityAction OkEvent)
    {
        // The go-to popup is created once with no parent and reactivated on each call, and close
        // is pointed at its CloseBox.
        if (GoFaceBox == null)
        {
            GoFaceBox = UITool.生成对象(_instance.UIMessagGoFacePrefab, null).GetComponent<UIMessagGoFaceForm>();
        }
        GoFaceBox.gameObject.SetActive(true);
        GoFaceBox.ShowAward(infoStr, OkEvent);
        close = new CloseWin(GoFaceBox.CloseBox);
    }
}

/// <summary>
/// 没有用的空弹窗
/// </summary>
public class MessageBoxNoneWin : MonoBehaviour
{
    [SerializeField]
    private Text title;
    [SerializeField]
    public Text message;

    /// <summary>
    /// This popup has no buttons and closes when UIEventDefine.UICloseMessageBox is raised after
    /// Start has registered the handler.
    /// </summary>
    void Start()
    {
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UICloseMessageBox, CloseWin);
    }

    public void ShowMessage(string titleInfo, string messageInfo)
    {

        title.text = LanguageTool.GetTextByKey(titleInfo);
        message.text = UITool.添加换行符(LanguageTool.GetTextByKey(messageInfo));
    }

    void CloseWin()
    {
        MessageBox.isShow = false;
        Destroy(gameObject);
    }
}

/// <summary>
/// 显示倒计时的MessageBox
/// </summary>
public class MessageBoxTime : MonoBehaviour
{
    [SerializeField]
    private Button okBtn;
    [SerializeField]
    private Button okBtn2;
    [SerializeField]
    public Button cancelBtn;
    [SerializeField]
    private Text title;
    [SerializeField]
    public Text message;
    [SerializeField]
    public Text m_timeText;
    /// <summary>
    /// Seconds left; Update stops counting once this is zero or below.
    /// </summary>
    private float m_countDown;
    private string m_messageInfo = string.Empty;
    private UnityAction m_onTimeOverEvent;

    /// <summary>
    /// Start runs after ShowMessage, which MessageBox calls right after Instantiate, so the
    /// caller's handlers are added to the buttons before CloseWin.
    /// </summary>
    void Start()
    {
        okBtn.onClick.AddListener(CloseWin);
        okBtn2.onClick.AddListener(CloseWin);
        cancelBtn.onClick.AddListener(CloseWin);
    }

    public void ShowMessage(string titleInfo, string messageInfo, float countDown, MessageBoxButtonChoice mode, UnityAction onOkEvent = null, UnityAction onCancelEvent = null, UnityAction onTimeOverEvent = null, string OKInfo = "", string cancelInfo = "")
    {
        //-------------设置变量-------------
        m_countDown = countDown;    //单位秒
        m_onTimeOverEvent = onTimeOverEvent;

        m_messageInfo = messageInfo;

        title.text = LanguageTool.GetTextByKey(titleInfo);
        message.text = UITool.添加换行符(LanguageTool.GetTextByKey(messageInfo));
        m_timeText.text = parseTime(m_countDown);

        // Ok shows only okBtn2 and OkAndCancel shows okBtn and cancelBtn, while any other mode
        // leaves the buttons as the prefab has them. Each button needs a child named Text_CN with
        // a Text component, or Find returns null and the label line throws.
        if (mode == MessageBoxButtonChoice.Ok)
        {
            okBtn2.gameObject.SetActive(true);
            okBtn.gameObject.SetActive(false);
            cancelBtn.gameObject.SetActive(false);
            if (onOkEvent != null)
            {
                okBtn2.onClick.AddListener(onOkEvent);
            }
            // An empty label argument falls back to a default key, and any other value is itself
            // localised as a key.
            if (OKInfo == string.Empty)
            {
                okBtn2.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey("确定");
            }
            else
            {
                okBtn2.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey(OKInfo);
            }
        }
        if (mode == MessageBoxButtonChoice.OkAndCancel)
        {
            okBtn.gameObject.SetActive(true);
            cancelBtn.gameObject.SetActive(true);
            okBtn2.gameObject.SetActive(false);
            if (onOkEvent != null)
            {
                okBtn.onClick.AddListener(onOkEvent);
            }
            if (onCancelEvent != null)
            {
                cancelBtn.onClick.AddListener(onCancelEvent);
            }
            if (OKInfo == string.Empty)
            {
                okBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey("确定");
            }
            else
            {
                okBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey(OKInfo);
            }
            if (cancelInfo == string.Empty)
            {
                cancelBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey("取消");
            }
            else
            {
                cancelBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey(cancelInfo);
            }
        }
    }
    void Update()
    {
        // The early return makes m_onTimeOverEvent fire once: the frame that takes the count to
        // zero or below calls it, and every later frame returns here.
        if (m_countDown <= 0)
        {
            return;
        }
        m_countDown -= Time.deltaTime;
        m_timeText.text = parseTime(m_countDown);
        if (m_countDown <= 0 && m_onTimeOverEvent != null)
        {
            m_onTimeOverEvent();
        }
    }
    /// <summary>
    /// Zeroing the count stops Update from firing the timeout callback before Destroy removes the
    /// object at the end of the frame.
    /// </summary>
    public void CloseWin()
    {
        m_countDown = 0;    //单位秒

        MessageBox.isShow = false;
        Destroy(gameObject);
    }

    /// <summary>
    /// Truncates to whole seconds: 9.4 gives 9s, 75.8 gives 1:15 and 65 gives 1:5, since seconds
    /// are not padded. Small negative values after the timeout give 0s.
    /// </summary>
    private string parseTime(float time)
    {
        int totalSeconds = (int)time;
        int min = totalSeconds / 60;
        int second = totalSeconds % 60;
        if (min <= 0)
        {
            return second.ToString() + "s";
        }
        else { return min + ":" + second; }
    }
}

public class MessageBoxWin : MonoBehaviour
{
    [SerializeField]
    private Button okBtn;
    [SerializeField]
    private Button okBtn2;
    [SerializeField]
    public Button cancelBtn;
    [SerializeField]
    private Text title;
    [SerializeField]
    public Text message;

    /// <summary>
    /// As in MessageBoxTime, ShowMessage runs before Start, so caller handlers are added to each
    /// button before CloseWin.
    /// </summary>
    void Start()
    {
        okBtn.onClick.AddListener(CloseWin);
        okBtn2.onClick.AddListener(CloseWin);
        cancelBtn.onClick.AddListener(CloseWin);
    }

    public void ShowMessage(string titleInfo, string messageInfo, MessageBoxButtonChoice mode, UnityAction onOkEvent = null, UnityAction onCancelEvent = null, string OKInfo = "", string cancelInfo = "")
    {

        title.text = LanguageTool.GetTextByKey(titleInfo);
        message.text = UITool.添加换行符(LanguageTool.GetTextByKey(messageInfo));

        // None hides all three buttons. MessageBox.ShowMessage sends None to MessageBoxNoneWin
        // instead, so this branch is reached only by calling this method directly.
        if (mode == MessageBoxButtonChoice.None)
        {
            okBtn2.gameObject.SetActive(false);
            okBtn.gameObject.SetActive(false);
            cancelBtn.gameObject.SetActive(false);
        }
        else if (mode == MessageBoxButtonChoice.Ok)
        {
            okBtn2.gameObject.SetActive(true);
            okBtn.gameObject.SetActive(false);
            cancelBtn.gameObject.SetActive(false);
            if (onOkEvent != null)
            {
                okBtn2.onClick.AddListener(onOkEvent);
            }
            // Labels follow the same rules as MessageBoxTime: a Text_CN child is required, and an
            // empty argument falls back to the 确定 or 取消 key.
            if (OKInfo == string.Empty)
            {
                okBtn2.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey("确定");
            }
            else
            {
                okBtn2.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey(OKInfo);
            }
        }
        else if (mode == MessageBoxButtonChoice.OkAndCancel)
        {
            okBtn.gameObject.SetActive(true);
            cancelBtn.gameObject.SetActive(true);
            okBtn2.gameObject.SetActive(false);
            if (onOkEvent != null)
            {
                okBtn.onClick.AddListener(onOkEvent);
            }
            if (onCancelEvent != null)
            {
                cancelBtn.onClick.AddListener(onCancelEvent);
            }
            if (OKInfo == string.Empty)
            {
                okBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey("确定");
            }
            else
            {
                okBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey(OKInfo);
            }
            if (cancelInfo == string.Empty)
            {
                cancelBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey("取消");
            }
            else
            {
                cancelBtn.transform.Find("Text_CN").GetComponent<Text>().text = LanguageTool.GetTextByKey(cancelInfo);
            }
        }
    }

    void CloseWin()
    {
        MessageBox.isShow = false;
        Destroy(gameObject);
    }
}
