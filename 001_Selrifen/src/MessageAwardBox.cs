/*
 * Shows queued rewards one at a time in a popup with two faces, one for currencies and one for
 * cards. ShowAward appends rewards and their message keys to two queues and calls ReOpenFace,
 * which dequeues the next reward and hands it to ShowCurrency or ShowCardOrPiece. Both OK buttons
 * call ReOpenFace again, so each press advances the queue. When the reward queue is empty,
 * CloseWin hides the box rather than destroying it, so MessageBox can reuse it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class MessageAwardBox : MonoBehaviour {
    private UnityAction _OkEvent = null;
    private Queue<Reward> _Results = new Queue<Reward>();
    private Queue<string> _Strs = new Queue<string>();
    private Reward _NowAward;

    private string str1 = "恭喜你获得如下奖励";
    private string str2 = "恭喜你获得{0}";
    /// <summary>
    /// Holds the last dequeued message key. When _Strs is empty it keeps that value, so a later
    /// reward repeats the previous message.
    /// </summary>
    private string _mStr = string.Empty;

    [SerializeField]
    private GameObject CurrencyFace;
    [SerializeField]
    private Button OkBtn1;
    [SerializeField]
    public Text message1;
    [SerializeField]
    private Image Icon1;
    [SerializeField]
    private Text AwardNumText1;
    private bool m_isBuff = false;

    [SerializeField]
    private GameObject CardOrPieceFace;
    [SerializeField]
    private Button OkBtn2;
    [SerializeField]
    public Transform CardTran;
    [SerializeField]
    public Text message2;
    private UICardCommonForm UICardCommonForm;
    [SerializeField]
    private Text AwardNumText2;

    /// <summary>
    /// The guard keeps a second card view from being created under CardTran, and the view is placed
    /// at a fixed local offset.
    /// </summary>
    void Awake() {
        if (UICardCommonForm != null) return;
        GameObject UICardCommonForm_Obj = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), CardTran.transform);
        UICardCommonForm_Obj.transform.localPosition = new Vector3(-484.5f, 17.5f, 0.0f);
        UICardCommonForm_Obj.transform.localScale = Vector3.one;
        this.UICardCommonForm = UICardCommonForm_Obj.GetComponent<UICardCommonForm>();
    }

    void Start() {
        str1 = "恭喜你获得如下奖励";
        str2 = "恭喜你获得{0}";

        OkBtn1.onClick.AddListener(ReOpenFace);
        OkBtn2.onClick.AddListener(ReOpenFace);
    }

    public void ShowAward(List<Reward> results, string InfoStrs = null, UnityAction OkEvent = null, bool isBuff = false) {
        for (int i = 0; i < results.Count; i++) {
            _Results.Enqueue(results[i]);
        }

        // Exactly one entry is queued per call, an empty string when no text is given, which makes
        // the face use its default message.
        if (InfoStrs == null || string.IsNullOrEmpty(InfoStrs)) {
            _Strs.Enqueue(string.Empty);
        } else {
            _Strs.Enqueue(InfoStrs);
        }

        _OkEvent = OkEvent;
        this.m_isBuff = isBuff;         //是否有战斗额外加成
        ReOpenFace();
    }

    public void ShowAward(List<Reward> results, List<string> InfoStrs = null, UnityAction OkEvent = null, bool isBuff = false) {
        for (int i = 0; i < results.Count; i++) {
            _Results.Enqueue(results[i]);
        }

        // This overload queues one entry per string, or one empty entry for a null or empty list,
        // and blank items become empty strings.
        if (InfoStrs == null || InfoStrs.Count==0) {
            _Strs.Enqueue(string.Empty);
        } else {
            for (int i = 0; i < InfoStrs.Count;i++ )
            {
                if (string.IsNullOrEmpty(InfoStrs[i]))
                {
                    _Strs.Enqueue(string.Empty);
                }
                else
                {
                    _Strs.Enqueue(InfoStrs[i]);
                }
            }
        }

        _OkEvent = OkEvent;
        this.m_isBuff = isBuff;         //是否有战斗额外加成
        ReOpenFace();
    }

    public void ShowCurrency(int awardType, int awardNum, string messageInfo = null) {
        CurrencyFace.SetActive(true); CardOrPieceFace.SetActive(false);

        // An empty key selects str1 as the message; otherwise the key is localised and passed
        // through UITool.添加换行符.
        if (_Strs.Count > 0) _mStr = _Strs.Dequeue();
        if (_mStr != null && !string.IsNullOrEmpty(_mStr)) message1.text = UITool.添加换行符(LanguageTool.GetTextByKey(_mStr));
        else message1.text = LanguageTool.GetTextByKey(str1);

        Icon1.sprite = UITool.获得奖励图标((奖励类型)awardType);
        Icon1.SetNativeSize();

        // The bonus applies only to 金币 and 粉尘 with m_isBuff set and uses integer division. A ratio
        // of 20 with 150 gives 3000/100 = 30, shown as X150 followed by the coloured (+30). With 4
        // the result is 80/100 = 0, and no bonus text appears.
        int rpg = 0;
        if (awardType == (int)奖励类型.金币 && m_isBuff)
        {
            rpg = Player.金币收益比例 * awardNum / 100;
        }
        else if ((awardType == (int)奖励类型.粉尘) && m_isBuff)
        {
            rpg = Player.粉尘收益比例 * awardNum / 100;
        }
        string str = "(+" + rpg + ")";
        if(rpg>0) AwardNumText1.text = "X" + awardNum + UITool.添加颜色("", str);
        else AwardNumText1.text = "X" + awardNum;

        // _Results.Count is zero here only when the reward just shown was the last one, so
        // _OkEvent is attached to the button only on the final face.
        if (_OkEvent != null && _Results.Count == 0) {
            OkBtn1.onClick.AddListener(_OkEvent);
        }
    }

    public void ShowCardOrPiece(int awardType, int ID, int awardNum, string messageInfo = null) {
        CurrencyFace.SetActive(false);
        CardOrPieceFace.SetActive(true);

        this.UICardCommonForm.Refresh(ID, 0);

        if (_Strs.Count > 0) _mStr = _Strs.Dequeue();
        if (_mStr != null && !string.IsNullOrEmpty(_mStr)) message2.text = UITool.添加换行符(LanguageTool.GetTextByKey(_mStr));
        else message2.text = LanguageTool.GetTextByKey(str2, LanguageTool.GetTextByKey("卡牌"));
        AwardNumText2.text = "X" + awardNum;

        if (_OkEvent != null && _Results.Count == 0) {
            OkBtn2.onClick.AddListener(_OkEvent);
        }
    }
    /// <summary>
    /// Resets the shared MessageBox.isShow flag, hides the box and detaches _OkEvent from both
    /// buttons, so a reused box does not carry the old callback.
    /// </summary>
    public void CloseWin() {
        MessageBox.isShow = false;
        gameObject.SetActive(false);
        if (_OkEvent != null) {
            OkBtn2.onClick.RemoveListener(_OkEvent);
            OkBtn1.onClick.RemoveListener(_OkEvent);
        }
        _OkEvent = null;
    }

    private void ReOpenFace() {
        // An empty queue, or a reward of type 无, ends the sequence through CloseWin.
        if (_Results.Count == 0) {
            CloseWin();
            return;
        }
        _NowAward = _Results.Dequeue();
        奖励类型 _type = (奖励类型)_NowAward.RewardType;
        switch (_type) {
            case 奖励类型.卡牌:
                ShowCardOrPiece((int)_type, _NowAward.RewardId, _NowAward.RewardNumber);
                break;
            case 奖励类型.金币:
            case 奖励类型.粉尘:
            case 奖励类型.礼券:
            case 奖励类型.奥秘卡包:
            case 奖励类型.酒馆精华:
                ShowCurrency((int)_type, _NowAward.RewardNumber, null);
                break;
            case 奖励类型.无:
                CloseWin();
                break;
        }
    }
}
