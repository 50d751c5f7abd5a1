/*
 * Runs the tutorial as a queue of configured steps. Awake wraps every t_guide row in a GuideInfo
 * and picks a resume point from the saved progress id, then BuildNowQueue queues every step from
 * that id onward and opens either the next scripted battle or the UI phase. InitNextGuide keeps a
 * current step plus one step of lookahead. DoGuide takes battle events and DoGuideUI takes screen
 * events, and each fires the current step only when its condition matches and mType is of its own
 * kind. PlayGuide and PlayUIGuide run each handle of the step with its parameter row and send the
 * step id to the server when it is new. AddPosPoint must register screen points before any finger,
 * image or prefab step reads them.
 */
using DG.Tweening;
using Selrifen.NetWorker;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static UIGuideManagerForm;

public partial class UIGuideManagerForm : MonoBehaviour
{
    public static UIGuideManagerForm Instance
    {
        get
        {
            return _instance ?? (_instance = new UIGuideManagerForm());
        }
    }

    /// <summary>
    /// Holds the finger sequence last started by ShowFinger, so DoHandle and FinishPreGuide can
    /// kill it.
    /// </summary>
    private Sequence _NowSeq;

    /// <summary>
    /// Checked once in Start: when set, it is cleared and GoGuideFace reopens the screen of the
    /// current UI step.
    /// </summary>
    public static bool IsLoadFinsh = false;
    #region Inspector
    [SerializeField] public Canvas GuideCanvas;
    #endregion

    #region Properties
    [HideInInspector] public int GuideId;
    /// <summary>
    /// Part number within the group: InitNextGuide sets it from the step and PlayGuide raises it
    /// after playing, which is what lets DoGuide's advance check pass.
    /// </summary>
    [HideInInspector] public int GuidePartId;
    private Color MaskColor = new Vector4(0, 0, 0, 0.5f);
    /// <summary>
    /// Battle or UI, taken from the current step; it decides which of DoGuide and DoGuideUI may
    /// act.
    /// </summary>
    private GuideUIType mType;

    /// <summary>
    /// UI
    /// </summary>
    private string NpcIconStr = string.Empty;
    public Button MaskBtn;
    public Transform NpcTran;
    public GameObject NPCDialogObj;
    public Text NpcText;
    public Image MaskObj;
    public GameObject NextDialog;
    public GameObject AnimObj;
    public Image[] AnimPicList;
    public GameObject[] PrefabList;
    public GameObject PrefabObj;
    public RectTransform ZoneTran;
    public RectTransform[] ats;
    public GameObject BurnObj;
    /// <summary>
    /// 逻辑
    /// </summary>
    private Queue<GuideInfo> queue = new Queue<GuideInfo>();
    private List<GuideInfo> _GuideInfos = new List<GuideInfo>();
    public GuideInfo _NowGuideInfo;
    public GuideInfo _NextGuideInfo;
    /// <summary>
    /// Screen points by PointType, first registration wins; entry [0] is the main point and [1] the
    /// drag target or second anchor.
    /// </summary>
    private Map<PointType, Vector3[]> PointDict = new Map<PointType, Vector3[]>();
    /// <summary>
    /// Step id that BuildNowQueue starts from; set in Awake on resume and in LoadNext.
    /// </summary>
    private int ID;
    private static UIGuideManagerForm _instance;
    [HideInInspector] public bool isCanDragOther;
    private string[] battleIDs;
    private bool isShowImage;
    /// <summary>
    /// When true, DoGuide returns right after lifting a pause, so no battle step fires.
    /// </summary>
    public bool 是否跳过引导;
    /// <summary>
    /// Dialog id stored by a FistBong handle and shown by PauseEvent.
    /// </summary>
    private int FistBongDialogId;
    public bool isFreedom;
    private bool isParsePos;
    private Vector3[] vecList;
    private Vector2 pos3;
    private Vector2 pos2;
    /// <summary>
    /// Set when the tutorial starts from zero; while true, FinishPreGuide clears nothing and the
    /// first 战斗开始前 trigger is used up without playing a step.
    /// </summary>
    private bool isFirst;
    private bool isPause;
    private bool isCanCloseFirst;
    /// <summary>
    /// 1 and 2 select the two scripted battles; BuildNowQueue raises it after each build, and 3 or
    /// more means the UI phase.
    /// </summary>
    private int _nowBattleIndex = 1;
    #endregion

    #region Model
    public SkeletonGraphic FingerAnim;
    public Transform FingerTran;
    public Transform NpcTip;
    Sequence DialogTween;
    Sequence FingerSeq;
    private Tween animTween;
    private Sequence attackGuideSeq;
    /// <summary>
    /// One slot per ats bar for PlayAttackGuide, so ats can hold at most six bars.
    /// </summary>
    private Tween[] attack1 = new Tween[6];
    #endregion

    #region Constructors
    public UIGuideManagerForm()
    {
    }
    #endregion

    #region Load
    List<T_guideBean> configList;
    private int ShowDialogTime;
    #endregion

    #region Public
    public bool isCanUseFist = true;
    #endregion

    #region private
    /// <summary>
    /// Turned off by InitNextGuide once the queue is empty and turned on again by BuildNowQueue;
    /// DoGuide does nothing past FinishPreGuide while it is off.
    /// </summary>
    [HideInInspector] public bool isGuide = true;
    #endregion

    /// <summary>
    /// Only the first battle allows dragging other cards and closing the opening dialog. The battle
    /// system is uninitialised before entering, and PauseEvent is handed over as the stage's pause
    /// callback.
    /// </summary>
    public void EnterBaltte(string battleID)
    {
        isCanDragOther = _nowBattleIndex == 1;
        isCanCloseFirst = _nowBattleIndex == 1;
        GameCenter.battleSystem.UnInitialization();
        GameMain.Instance.EnterBattle();
        Singleton<BattleGuideController>.Instance.SetGuideStageBean(battleID, PauseEvent);
        Singleton<BattleGuideController>.Instance.初始战场部署();
    }
    private void Awake()
    {
        GameMain.Instance.goLoading.SetActive(true);
        _instance = this;
        //逻辑预载入
        isCanUseFist = true;
        configList = SrcFactory.t_guideContainer.GetList;
        for (int i = 0; i < configList.Count; i++)
        {
            _GuideInfos.Add(new GuideInfo(configList[i]));
        }
        battleIDs = new string[] { "10000_1", "10000_2" };
        //model预初始化
        UITool.生成对象(CustomResources.GetPrefabByName("Model/UI/ui_xsyd/ui_xsyd"), NpcTran);
        // Resume rule: take the first step at or after the saved id whose group is 99 or below
        // (the last candidate is taken even if it is above), then restart from part 1 of that
        // group. Example: a saved id at group 2, part 3 gives ID = the id of group 2 part 1 and
        // _nowBattleIndex = 2, so the second battle is replayed from its start.
        if (Player.PlayerData.GuideId > 0)
        {
            List<GuideInfo> ins = _GuideInfos.FindAll((s) => { return s.ID >= Player.PlayerData.GuideId; });
            if (ins.Count > 0)
            {
                int index = 0;
                while (ins[index].groupId > 99 && ins.Count - 1 > index)
                { index++; }
                _nowBattleIndex = ins[index].groupId;
                GuideInfo info = _GuideInfos.Find((S) => { return S.groupId == _nowBattleIndex && S.groupPartId == 1; });
                if (info == null)
                {
                    Debug.Log(Player.PlayerData.GuideId);
                }
                ID = info != null ? info.ID : ins[index].ID;
                Player.PlayerData.GuideId = ID;
            }
        }
        // A fresh player gets the opening dialog with the continue panel, and isFirst keeps
        // FinishPreGuide from clearing it.
        if (Player.PlayerData.GuideId == 0)
        {
            ShowNextDialog(0);
            isFirst = true;
        }
        BuildNowQueue();//构建引导队列
    }
    void Start()
    {
        MaskBtn.onClick.AddListener(OnClickMask);
        // Looping idle bob of the NPC tip: up 10 units over 1 second, back over 1 second, forever.
        DialogTween = DOTween.Sequence();
        DialogTween.Append(NpcTip.DOLocalMoveY(NpcTip.localPosition.y + 10, 1));
        DialogTween.Append(NpcTip.DOLocalMoveY(NpcTip.localPosition.y, 1));
        DialogTween.SetLoops(-1);
        DialogTween.PlayForward();

        if (IsLoadFinsh)
        {
            Debug.Log("worldstate未调用");
            IsLoadFinsh = false;
            GoGuideFace();
        }
    }

    public void BuildNowQueue()//构建出下一次引导队列
    {
        queue.Clear();
        _NowGuideInfo = null;
        _NextGuideInfo = null;
        List<GuideInfo> ins = null;
        // Every step with id at or above ID, in config list order; a fresh player has ID 0 and so
        // gets all steps.
        ins = _GuideInfos.FindAll((s) => { return s.ID >= ID; });
        for (int i = 0; i < ins.Count; i++)
        {
            queue.Enqueue(ins[i]);
        }
        // Fills the current and lookahead steps before the battle or UI phase starts, since both
        // trigger paths read them.
        InitNextGuide();
        isGuide = true;
        // Example: index 1 enters "10000_1" and index 2 enters "10000_2"; from 3 on, the UI phase
        // starts by firing its direct trigger.
        if (_nowBattleIndex < 3)
        {
            EnterBaltte(battleIDs[_nowBattleIndex - 1]);
        }
        else
        {
            DoGuideUI(UIGuide.直接触发);
        }
        _nowBattleIndex++;
    }

    public void PlayGuide()//执行指引
    {
        if (_NowGuideInfo == null)
        {
            return;
        }
        // Clears the previous step's finger, images, prefabs, dialog and attack tween before this
        // step draws.
        FinishPreGuide();
        // An animation started by a PlayAnim handle is closed here unless this step's first handle
        // is type 4.
        if (int.Parse(_NowGuideInfo.handleType[0]) != 4 && isShowImage)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIFinishBattleGuide);
            isShowImage = false;
        }
        // Handle i takes its parameters from paramArray[i].
        for (int index = 0; index < _NowGuideInfo.handleType.Length; index++)
        {
            switch ((GuideHandleType)int.Parse(_NowGuideInfo.handleType[index]))
            {
                case GuideHandleType.NPCDialog://和话框
                    ShowNpcDialog(int.Parse(_NowGuideInfo.paramArray[index][0]));
                    break;
                case GuideHandleType.Finger://播放手指动画
                    MaskObj.enabled = false;
                    ShowFinger(_NowGuideInfo.paramArray[index]);
                    break;
                case GuideHandleType.PlayPrefab://显示主要引导
                    ShowPrefabs(int.Parse(_NowGuideInfo.paramArray[index][0]), int.Parse(_NowGuideInfo.paramArray[index][1]));
                    // This coroutine and IeShowPrefab both disable MaskBtn and re-enable it when
                    // they finish, so clicks return after the shorter of 2 seconds and the prefab
                    // delay.
                    StartCoroutine(OpenMask(2));
                    break;
                case GuideHandleType.ShowImage:

                    ShowImage(_NowGuideInfo.paramArray[index]);
                    break;
                case GuideHandleType.PlayAnim://战斗引导播放战斗动画
                    PlayAnim(int.Parse(_NowGuideInfo.paramArray[index][1]));
                    isShowImage = true;
                    break;
                case GuideHandleType.FistBong://出拳引导
                    // Only stored here; PauseEvent shows this dialog when the battle pauses. The
                    // value is read from the first parameter row whatever the handle's position.
                    FistBongDialogId = int.Parse(_NowGuideInfo.paramArray[0][0]);

                    break;
                case GuideHandleType.ExitBattle://退出战斗
                    ShowNextDialog(int.Parse(_NowGuideInfo.paramArray[index][0]));
                    break;
                default:
                    break;
            }
        }
        // Progress is sent only when the step id changes, as a ReqNewRateMessage carrying that id.
        if (Player.PlayerData.GuideId != _NowGuideInfo.ID)
        {
            Player.PlayerData.GuideId = _NowGuideInfo.ID;
            ReqNewRateMessage message = new ReqNewRateMessage();
            message.Rates = Player.PlayerData.GuideId;
            Networker.Instance.SendMessage(message, message.GetId());
            Debug.Log("上传新手引导 " + Player.PlayerData.GuideId);
        }
        // Example: after part 2 plays, GuidePartId is 3, so a lookahead step with groupPartId 3
        // can take over at its trigger.
        GuidePartId++;
        if (queue.Count == 0 && _NextGuideInfo == null)
        {
            Debug.Log("新手引导结束");
        }
    }

    /// <summary>
    /// Callback given to BattleGuideController; the pause lasts until the next DoGuide call lifts
    /// the suspension and hides the mask.
    /// </summary>
    public void PauseEvent()//暂停
    {
        isPause = true;
        ShowNpcDialog(FistBongDialogId);
        MaskObj.enabled = true;
    }

    public void DoGuide(ConditionType type, int index = 0)//执行战场方面的引导
    {
        // A pending pause is lifted first, even when the call then returns early.
        if (isPause)
        {
            Singleton<BattleGuideController>.Instance.SetSuspend(false);
            isPause = false;
            MaskObj.enabled = false;
        }
        if (是否跳过引导)
        {
            return;
        }
        if (mType == GuideUIType.UI)
        {
            return;
        }
        // Runs before the isGuide check, so the previous step's visuals are cleared even when no
        // steps remain.
        FinishPreGuide();
        if (!isGuide)
        {
            return;
        }
        // Advance rule: the lookahead step becomes current only when this trigger is its own
        // trigger and enough parts have played; otherwise the current step keeps waiting.
        if (_NowGuideInfo == null)
            InitNextGuide();
        else if (_NextGuideInfo != null && (int)type == _NextGuideInfo.conditions[0] && GuidePartId >= _NextGuideInfo.groupPartId)
        {
            InitNextGuide();
        }
        if (_NowGuideInfo == null)
        {
            return;
        }
        // The current step fires only on its own trigger type.
        if (!(_NowGuideInfo.conditions[0] == (int)type && _NowGuideInfo.conditions[0] != -1))
        {
            return;
        }

        switch (type)
        {
            case ConditionType.点击屏幕:
                //点击屏幕直接执行
                PlayGuide();
                break;
            case ConditionType.第N回合开始:
                // Fires only on the round in conditions[1]; example: conditions {第N回合开始, 3} fires
                // when index is 3.
                if (index != _NowGuideInfo.conditions[1])
                {
                    return;
                }
                PlayGuide();
                break;
            case ConditionType.部署完成:
                //部署后
                PlayGuide();
                isCanUseFist = true;
                break;
            case ConditionType.出拳点击:
                PlayGuide();

                break;
            case ConditionType.退出战斗:
                PlayGuide();
                break;
            // On a fresh start, the first pre-battle trigger only unlocks closing of the opening
            // dialog; later ones play the step.
            case ConditionType.战斗开始前:
                //播放第一段引导
                if (isFirst)
                {
                    isCanCloseFirst = true;
                    isFirst = false;
                }
                else
                    PlayGuide();
                break;
            default:
                break;
        }
    }

    public void PlayUIGuide()
    {
        NPCDialogObj.gameObject.SetActive(false);
        // Only dialog, finger, continue-dialog and exit handles apply in the UI phase; other
        // handle types are ignored.
        for (int index = 0; index < _NowGuideInfo.handleType.Length; index++)
        {
            switch ((GuideHandleType)int.Parse(_NowGuideInfo.handleType[index]))
            {
                case GuideHandleType.NPCDialog:
                    ShowNpcDialog(int.Parse(_NowGuideInfo.paramArray[index][0]));
                    break;
                case GuideHandleType.Finger:
                    MaskObj.enabled = false;
                    ShowFinger(_NowGuideInfo.paramArray[index]);

                    // ZoneTran is the highlight area that ShowFinger has just sized for this UI
                    // step.
                    ZoneTran.gameObject.SetActive(true);
                    break;
                case GuideHandleType.ExitBattle:
                    ShowNextDialog(int.Parse(_NowGuideInfo.paramArray[index][0]));
                    break;
                case GuideHandleType.ExitGuide:
                    FinishGuide();
                    GameMain.Instance.goLoading.SetActive(false);
                    break;
            }
        }
        // Same progress upload as in PlayGuide.
        if (Player.PlayerData.GuideId != _NowGuideInfo.ID)
        {
            Player.PlayerData.GuideId = _NowGuideInfo.ID;
            ReqNewRateMessage message = new ReqNewRateMessage();
            message.Rates = Player.PlayerData.GuideId;
            Networker.Instance.SendMessage(message, message.GetId());
            if (Player.PlayerData.GuideId == 63)
            {
                Debug.Log(string.Empty);
            }
        }
    }

    public void DoGuideUI(UIGuide type, int index = 0)
    {
        // Pulls a step when none is current, but only once the saved progress is past 3.
        if (_NowGuideInfo == null && Player.PlayerData.GuideId > 3)
        {
            InitNextGuide();
        }
        if (mType == GuideUIType.Battle)
        {
            return;
        }
        Singleton<BattleGuideController>.Instance.IsBattleGuide = false;
        if (_NowGuideInfo == null)
        {
            return;
        }

        // Match rule: a single-condition step fires on its trigger, a -1 step fires on any call,
        // and a step with a second condition fires when that value equals index, whatever the
        // trigger type. Example: conditions {X, 0} fire on any call made with the default index 0.
        if ((_NowGuideInfo.conditions[0] == (int)type && _NowGuideInfo.conditions.Length == 1) || _NowGuideInfo.conditions[0] == -1
            || (_NowGuideInfo.conditions.Length > 1 && _NowGuideInfo.conditions[1] == index))
        {
            FingerTran.gameObject.SetActive(false);
            ZoneTran.gameObject.SetActive(false);
            MaskObj.enabled = false;
            PlayUIGuide();
            // UI steps advance right after playing, while battle steps advance at their next
            // trigger.
            InitNextGuide();
        }
        else if (type == UIGuide.点击商店)
        {
            // A shop click that does not match still removes the finger and highlight.
            FingerTran.gameObject.SetActive(false);
            ZoneTran.gameObject.SetActive(false);
        }
    }

    public void ShowNextDialog(int DialogID)
    {
        // Shows the continue panel along with the dialog; LoadNext hides it again.
        NextDialog.SetActive(true);
        ShowNpcDialog(DialogID);
    }

    public void LoadNext()
    {
        // Section end: when the current step's first handle type is 5, it moves on one step and
        // rebuilds the queue from that new step's id, which enters the next battle or the UI
        // phase.
        if (int.Parse(_NowGuideInfo.handleType[0]) == 5)
        {
            InitNextGuide();
            NextDialog.SetActive(false);
            FinishGuide();
            ID = _NowGuideInfo.ID;
            BuildNowQueue();
            // Progress id 29 also opens the PVE war map.
            if (Player.PlayerData.GuideId == 29)
            {
                GameMain.Instance.EnterPVE();
                ScenePVE.Instance.ShowWarMap(1, 0);
            }
        }
        else if (isCanCloseFirst)//第一回合结束
        {
            // Otherwise, once closing is allowed, it only hides the opening dialog and ends the
            // first-start state.
            NextDialog.SetActive(false);
            isFirst = false;
        }
    }

    public void DoHandle(FingerType type, params int[] para)//手指事件
    {
        // Any finger event stops the finger sequence and counts as a screen click for the battle
        // path.
        _NowSeq.Kill(false);
        FingerTran.gameObject.SetActive(false);
        DoGuide(ConditionType.点击屏幕);
    }

    private void ShowNpcDialog(int DialogID)
    {
        // Mask clicks are blocked for 1 second after new dialog text appears.
        StartCoroutine(OpenMask(1));
        T_npcdialogBean dialogBean = SrcFactory.t_npcdialogContainer.GetBean(DialogID);
        NpcTran.gameObject.SetActive(true);
        NPCDialogObj.SetActive(true);
        NpcText.text = LanguageTool.GetTextByKey(dialogBean.Dialog_key, new object[0]);
    }

    private void ShowFinger(string[] arr)
    {
        // arr layout: [0] finger type, [1] PointType, [2],[3] offset from the first point; type 1
        // adds [4],[5] as the offset from the second point.
        if (arr == null || arr.Length <= 0)
        {
            return;
        }
        FingerSeq.Kill(false);
        FingerSeq = DOTween.Sequence();
        FingerTran.gameObject.SetActive(true);
        PointType pointType = (PointType)int.Parse(arr[1]);
        Debug.Log(pointType);
        // A missing point logs and returns, with the finger already active and no sequence
        // started.
        isParsePos = PointDict.TryGetValue(pointType, out vecList);
        if (!isParsePos)
        {
            Debug.Log("坐标配置有误");
            return;
        }
        // Converts the screen point into GuideCanvas local space, so the offsets are in canvas
        // units.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GuideCanvas.transform as RectTransform, new Vector2(vecList[0].x, vecList[0].y), GuideCanvas.worldCamera, out pos2);
        Debug.Log("计算位置为" + pos2);
        int fingerType = int.Parse(arr[0]);
        // Type 0 plays a looping tap and type 2 a looping horizontal tap, both at the point.
        if (fingerType == 0)
        {
            FingerTran.localPosition = new Vector2(int.Parse(arr[2]) + pos2.x, int.Parse(arr[3]) + pos2.y);
            PlayFingerClick();
        }
        else if (fingerType == 2)
        {
            FingerTran.localPosition = new Vector2(int.Parse(arr[2]) + pos2.x, int.Parse(arr[3]) + pos2.y);
            PlayFingerHorClick();
        }
        else
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GuideCanvas.transform as RectTransform, new Vector2(vecList[1].x, vecList[1].y), GuideCanvas.worldCamera, out pos3);
            if (fingerType == 1)
            {
                FingerTran.localPosition = new Vector2(float.Parse(arr[2]) + pos2.x, float.Parse(arr[3]) + pos2.y);
                // Drag loop: press, 0.2 s, drag pose, move to the target over 1 s, 0.3 s, release,
                // 0.7 s, so each cycle lasts 2.2 s.
                FingerSeq.AppendCallback(PlayFingerDropBegin)
                    .AppendInterval(0.2f)
                    .AppendCallback(PlayFingerDroping)
                    .Append(FingerTran.DOLocalMove(new Vector3(float.Parse(arr[4]) + pos3.x, float.Parse(arr[5]) + pos3.y), 1))
                    .AppendInterval(0.3f)
                    .AppendCallback(PlayFingerDropEnd)
                    .AppendInterval(0.7f);
                FingerSeq.SetLoops(-1);
                // In battle, arr[5] is also sent as the animation number, while it is the target's
                // y offset as well.
                if (arr.Length >= 6 && mType == GuideUIType.Battle)
                {
                    PlayAnim(int.Parse(arr[5]));
                }
            }
        }
        _NowSeq = FingerSeq;
        FingerTran.gameObject.SetActive(true);
        FingerSeq.PlayForward();
        // UI steps also size and place the highlight ZoneTran from the first parameter row. A drag
        // uses [6],[7] as size and arr[8] as the y offset; other types use [4],[5] and arr[6].
        if (_NowGuideInfo.guideType == GuideUIType.UI)
        {
            if (fingerType == 1)
            {
                ZoneTran.sizeDelta = new Vector2(int.Parse(_NowGuideInfo.paramArray[0][6]), int.Parse(_NowGuideInfo.paramArray[0][7]));
                ZoneTran.position = FingerTran.position + new Vector3(0, int.Parse(arr[8]), 0);
            }
            else
            {
                ZoneTran.sizeDelta = new Vector2(int.Parse(_NowGuideInfo.paramArray[0][4]), int.Parse(_NowGuideInfo.paramArray[0][5]));
                ZoneTran.position = FingerTran.position + new Vector3(0, int.Parse(arr[6]), 0);
            }
        }
    }

    private void ShowImage(string[] arr)
    {
        if (arr == null || arr.Length <= 0)
        {
            return;
        }
        AnimObj.SetActive(true);
        // Uses the second picture when the first is shown, so two images can stand at once;
        // FinishPreGuide hides both.
        int picIndex = AnimPicList[0].enabled ? 1 : 0;
        Image pic = AnimPicList[picIndex];
        pic.enabled = true;
        pic.sprite = CustomResources.GetSpriteByName("UI/Guide/" + arr[0]);
        pic.SetNativeSize();
        // arr: [0] sprite name under UI/Guide, [1] PointType, [2],[3] offset, [4],[5] size; the
        // point must already be registered.
        isParsePos = PointDict.TryGetValue((PointType)int.Parse(arr[1]), out vecList);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GuideCanvas.transform as RectTransform, new Vector2(vecList[0].x, vecList[0].y), GuideCanvas.worldCamera, out pos2);
        pic.transform.localPosition = new Vector2(int.Parse(arr[2]) + pos2.x, int.Parse(arr[3]) + pos2.y);
        pic.GetComponent<RectTransform>().sizeDelta = new Vector2(int.Parse(arr[4]), int.Parse(arr[5]));
        // Pulses from 1.5 down to normal scale over each second, looping.
        pic.transform.localScale = Vector2.one * 1.5f;
        animTween = pic.transform.DOScale(Vector2.one, 1);
        animTween.SetLoops(-1);
        animTween.PlayForward();
    }

    private void PlayAnim(int animNum)
    {
        // Battle UI listening for UIBattleGuide plays animation animNum; PlayGuide and
        // FinishPreGuide later close it with UIFinishBattleGuide.
        Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIBattleGuide, animNum);
    }

    private void ShowPrefabs(int index, int delay)
    {
        PrefabObj.SetActive(true);
        // Prefab 2 also runs the attack bar animation.
        if (index == 2)
        {
            PlayAttackGuide();
        }
        StartCoroutine(IeShowPrefab(index, delay));
    }

    private IEnumerator IeShowPrefab(int index, int delay)
    {
        MaskBtn.enabled = false;
        PrefabList[index].SetActive(true);
        // Prefabs 1 and 2 are placed at fixed offsets from the first and second DropCardToFist
        // points, which must already be registered.
        if (index == 1)
        {
            isParsePos = PointDict.TryGetValue(PointType.DropCardToFist, out vecList);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GuideCanvas.transform as RectTransform, new Vector2(vecList[0].x, vecList[0].y), GuideCanvas.worldCamera, out pos2);
            PrefabList[index].transform.localPosition = new Vector3(pos2.x + 34, pos2.y + 352, 0);
        }
        else if (index == 2)
        {
            isParsePos = PointDict.TryGetValue(PointType.DropCardToFist, out vecList);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GuideCanvas.transform as RectTransform, new Vector2(vecList[1].x, vecList[1].y), GuideCanvas.worldCamera, out pos2);
            PrefabList[index].transform.localPosition = new Vector3(pos2.x - 150, pos2.y - 225, 0);
        }
        // MaskBtn stays off for delay seconds.
        yield return new WaitForSeconds(delay);
        MaskBtn.enabled = true;
    }

    public void InitNextGuide()//获取下一个
    {
        // isGuide turns false once the queue itself is empty, which can happen while a lookahead
        // step is still about to become current.
        if (queue.Count == 0)
        {
            isGuide = false;
        }
        // With nothing left, the current step is kept as it is.
        if (queue.Count == 0 && _NextGuideInfo == null)
        {
            return;
        }
        // The lookahead step comes first, so steps are taken in queue order.
        _NowGuideInfo = _NextGuideInfo != null ? _NextGuideInfo : queue.Dequeue();
        mType = _NowGuideInfo.guideType;
        GuideId = _NowGuideInfo.groupId;
        isFreedom = _NowGuideInfo.conditions[0] == 20;
        GuidePartId = _NowGuideInfo.groupPartId;
        _NextGuideInfo = queue.Count > 0 ? queue.Dequeue() : null;
        if (_NextGuideInfo != null)
        {
            // Mask rules: input is blocked in battle when the next step waits for the pre-battle
            // trigger, and in the UI phase when the current step fires directly. A next step with
            // trigger 3 or 4 re-enables the fist instead.
            if (mType == GuideUIType.Battle && _NextGuideInfo.conditions[0] == (int)ConditionType.战斗开始前)//战斗花费无法点击
            {
                MaskObj.enabled = true;
            }
            else if (mType == GuideUIType.UI && (UIGuide)_NowGuideInfo.conditions[0] == UIGuide.直接触发)
            {
                MaskObj.enabled = true;
            }
            else if (_NextGuideInfo.conditions[0] > 2 && _NextGuideInfo.conditions[0] < 5)
            {
                isCanUseFist = true;
            }
        }
        else
        {
            if (mType == GuideUIType.UI)
            {
                if ((UIGuide)_NowGuideInfo.conditions[0] == UIGuide.直接触发)
                {
                    MaskObj.enabled = true;
                }
            }
        }
        // A pre-battle direct trigger always leaves the mask off, overriding the rules above.
        if (_NowGuideInfo != null && _NowGuideInfo.conditions[0] == (int)UIGuide.战斗前直接触发)
        {
            MaskObj.enabled = false;
        }
    }

    public void AddPosPoint(PointType type, params Vector3[] values)
    {
        // Later registrations for the same type are ignored, so the first set of points stays.
        if (PointDict.ContainsKey(type))
        {
            return;
        }
        PointDict.Add(type, values);
    }

    private IEnumerator PauseOpenMask()
    {
        MaskObj.enabled = false;
        yield return new WaitForSeconds(4);
        MaskObj.enabled = true;
    }

    private IEnumerator OpenMask(int delay = 1)
    {
        // Mask button clicks are ignored for delay seconds after new content appears.
        MaskBtn.enabled = false;
        yield return new WaitForSeconds(delay);
        MaskBtn.enabled = true;
    }

    private void FinishGuide()
    {
        // Hides the mask, dialog, finger and images, but leaves prefabs and the finger sequence
        // running.
        MaskObj.enabled = false;
        NPCDialogObj.SetActive(false);
        FingerTran.gameObject.SetActive(false);
        AnimObj.gameObject.SetActive(false);
    }

    private void OnClickMask()
    {
        // Sends both triggers; DoGuide returns in UI mode and DoGuideUI in battle mode, so only
        // the matching one acts.
        DoGuide(ConditionType.点击屏幕);
        DoGuideUI(UIGuide.点击屏幕);
    }

    void FinishPreGuide()//结束上一个引导
    {
        // During a first start nothing is cleared, so the opening dialog stays up.
        if (isFirst)
        {
            return;
        }
        if (_NowSeq != null)
        {
            _NowSeq.Kill(false);

        }
        FingerTran.gameObject.SetActive(false);
        AnimObj.gameObject.SetActive(false);
        AnimPicList[0].enabled = false;
        AnimPicList[1].enabled = false;
        PrefabObj.SetActive(false);
        NPCDialogObj.SetActive(false);
        for (int index = 0; index < PrefabList.Length; index++)
        {
            PrefabList[index].SetActive(false);
        }
        if (attackGuideSeq != null)
        {
            attackGuideSeq.Kill(false);

        }
        // Tells battle UI to close any guide animation started by PlayAnim.
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIFinishBattleGuide);
    }
}
