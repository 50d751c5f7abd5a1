/*
 * Drives the task panel and its activity rewards. Awake publishes the single Instance that
 * TaskBoxItem reads, and builds mitemNum so each box's threshold is found at its own one-based
 * index. Start subscribes to the task and liveness events (removed again in OnDestroy) and builds
 * the task rows. TaskButton switches between the daily and weekly tabs, rebuilding rows from
 * GameCenter.taskSystem, while event callbacks refresh those rows in place. Update shows a
 * hold-to-view tooltip and counts down to the next daily or weekly reset. Cached liveness data
 * drives the slider and the box states.
 */
using Selrifen.NetWorker;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;


public class TaskControl : MonoBehaviour {
    private static TaskControl _Instance = null;
    public static TaskControl Instance {
        get {
            return _Instance;
        }
    }

    GameObject TaskPrefab;
    [HideInInspector]
    public List<TaskDetail> TaskDetailList = new List<TaskDetail>();
    public Canvas TaskCanvas;
    public List<Text> listText = new List<Text>();
    public RectTransform scrollTrans;
    public Button CloseBtn;
    public Image[] ButtonUp;
    public Image[] ButtonDown;
    public GameObject[] Tips;
    public Text WeekTime;
    public ScrollRect scrollRect;

    public Slider DailySlider;
    public List<TaskBoxItem> mItems = new List<TaskBoxItem>();

    //活跃度相关
    public Text mWeekValue;
    public Text mDailyValue;
    int 活跃度天数;
    float todayValue = 150;
    [HideInInspector]
    public List<int> mitemNum = new List<int>();

    public GameObject ActiveObj;
    public Text ActiveText;
    bool flag = true;
	public Image activePng;
	
    //活跃度详情
    public GameObject TipsBox;
    public TaskBoxDes BoxDes;
    //刷新任务界面
    T_taskBean curtask;
    int taskindex = 0;
    /// <summary>
    /// Owns the instantiated rows so that the next rebuild can destroy them.
    /// </summary>
    private List<GameObject> tempObjs = new List<GameObject>();

    void Awake() {
        _Instance = this;
        TaskPrefab = CustomResources.GetPrefabByName("TaskPrefab");
        mitemNum.Clear();
        mitemNum.Add(0);
        for (int i = 0; i < SrcFactory.t_activeContainer.GetList.Count; i++) {

            mitemNum.Add(SrcFactory.t_activeContainer.GetList[i].Num);
        }

    }
    void OnEnable() {
    
        // Uses the cached LivenessInfo, so re-enabling the panel shows the last values without
        // waiting for the server.
        刷新活跃度();
    }

    public GameObject[] TaskTips;

    private 任务按键类型 _mTaskBtnType;

    public Text mWeekTaskTime;

    private int weeklocalTime;
    private int dayLocalTime;
    private int _nTime;
    private long nextFreshTime;
    private long dayNextFreshTime;

    void Start() {
        // The countdown targets are computed once here and recomputed by Update when they pass.
        weeklocalTime = WeekDateTime();
        dayLocalTime = DayTime();

        CloseBtn.onClick.AddListener(HideTask);

        DailySlider.value = 0.05f;

        Singleton<EventManager>.Instance.RegisterEventHandle<T_taskBean>(UIEventDefine.UIReceiveTaskResult, TaskRewardCallback);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIRefreshTaskLiveness, 更新活跃度);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIRefreshDailyTask, 刷新每日任务回调);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIRefreshScheduleTask, 更新任务进度);
        Network.注册消息(RalsaRa.MsgType.S2C_删除任务, 消息处理_删除任务结果);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIPVE_Refresh, RefreshTask);
        for (int i = 0; i < listText.Count; i++) {
            // Each label's text holds a language key and is replaced by its translation, so this
            // runs only once.
            listText[i].text = LanguageTool.GetTextByKey(listText[i].text);
        }
        RefreshTask();
        RefreshWeekTask();
        RefreshTips();
    }

    void OnDestroy() {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<T_taskBean>(UIEventDefine.UIReceiveTaskResult, TaskRewardCallback);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIRefreshTaskLiveness, 更新活跃度);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIRefreshDailyTask, 刷新每日任务回调);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIRefreshScheduleTask, 更新任务进度);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIPVE_Refresh, RefreshTask);
    }

    public void TaskButton(int index) {
        // 0 selects the daily tab and 1 the weekly tab. Any other value changes nothing. The
        // highlight images are swapped and the rows are rebuilt for the chosen list.
        switch (index) {
            case 0:
                ButtonUp[0].gameObject.SetActive(false);
                ButtonUp[1].gameObject.SetActive(true);
                ButtonDown[0].gameObject.SetActive(true);
                ButtonDown[1].gameObject.SetActive(false);
                _mTaskBtnType = 任务按键类型.每日任务;
                RefreshTask();
                WeekTime.gameObject.SetActive(true);
         
                break;
            case 1:
                ButtonUp[0].gameObject.SetActive(true);
                ButtonUp[1].gameObject.SetActive(false);
                ButtonDown[0].gameObject.SetActive(false);
                ButtonDown[1].gameObject.SetActive(true);
                _mTaskBtnType = 任务按键类型.周任务;
                 RefreshWeekTask();
                WeekTime.gameObject.SetActive(true);

                break;

            default:
                break;
        }
    }

    public int DayTime() {
        // Integer division truncates ServerTime to midnight of the current day, counted in seconds
        // from the Unix epoch, and adds one day. ServerTime 100000 gives 86400 + 86400 = 172800.
        int time = GameCenter.heartSystem.ServerTime / (86400) * 86400 + 86400;
        return time;
    }
    public int WeekDateTime() {
        DateTime a = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(GameCenter.heartSystem.ServerTime);
        int week = (int)a.DayOfWeek;
        // DayOfWeek counts Sunday as 0, so it is moved to 7 to make Monday 1 through Sunday 7.
        if (week == 0)
            week = 7;
        // 8 - week is the number of days until the next Monday midnight. Wednesday (3) gives 5,
        // and Sunday (7) gives 1.
        int dayCount = 7 - week + 1;
        int time = GameCenter.heartSystem.ServerTime / (86400) * 86400 + 86400 * dayCount;
        return time;
    }
    public void WeekButton() {

    }
    public void Show() {
        UITool.RegisterCurrentForm(HideTask);
        TaskCanvas.gameObject.SetActive(true);
        TaskButton(0);
      
        // Asks the server for fresh liveness data. The panel meanwhile shows the cached values
        // from OnEnable.
        ReqLivenessMessage tempMsg = new ReqLivenessMessage();
        Selrifen.NetWorker.Networker.Instance.SendMessage(tempMsg, tempMsg.GetId());
    }

	public void OnPressMp(int index)
	{
	       
        // Only index 0, the activity icon, sets the text and target. Another index would reuse the
        // previous mTarget.
        if (index == 0)
        {
                ActiveText.text = LanguageTool.GetTextByKey("活跃图标tips提示");
                mTarget = activePng.gameObject.transform;
        }
        isPressMp = true;

				
	}
    public void OnUnPressMp(int index)
    {
        isPressMp = false;
		mpPressTime = 0.0f;
        ActiveObj.SetActive(false);
        if (tran != null)
            Destroy(tran);
    }
	float mpPressTime = 0.0f;
    bool isPressMp = false;
	Transform mTarget;
	GameObject tran;
    void Update() {
        if (isPressMp)
        {	
			mpPressTime += Time.deltaTime;
			// The hold threshold here is 0.35s and the anchor sits 100 units above the icon's
			// local y, unlike the 0.1s and downward offset used by the boxes.
			if(mpPressTime > 0.35f && !ActiveObj.activeInHierarchy)
			{
				ActiveObj.SetActive(true);
	            GameObject go = new GameObject();
				tran = go;
	            go.transform.parent = mTarget;
	            go.transform.localPosition = new Vector3(0, mTarget.localPosition.y + 100 , 0);
					
	            ActiveObj.transform.position = go.transform.position;
			}
        }

        // The tooltip logic above runs even when the canvas is hidden, but the countdown does not.
        if (!TaskCanvas.gameObject.activeInHierarchy)
            return;

        if (_mTaskBtnType == 任务按键类型.每日任务) {
            _nTime = dayLocalTime - GameCenter.heartSystem.ServerTime;
			// Once the reset time passes, the target is recomputed instead of showing zero, and
			// the next frame displays the new countdown.
			if(_nTime > 0 )
				WeekTime.text = LanguageTool.GetTextByKey("每日任务倒计时") + UITool.添加颜色("00FF00FF", UITool.dateTime(_nTime));
			else
				dayLocalTime = DayTime();
        } else if (_mTaskBtnType == 任务按键类型.周任务) {
            _nTime = weeklocalTime - GameCenter.heartSystem.ServerTime;
			if(_nTime > 0)
				WeekTime.text = LanguageTool.GetTextByKey("周任务倒计时") + UITool.dateWeekTime(_nTime);
			else
				weeklocalTime = WeekDateTime();
        }
    }
	


    public void RefreshTips()
    {
        // The main-screen marker shows if either list has claimable tasks. TaskTips[0] marks the
        // daily tab and TaskTips[1] the weekly tab.
        GameMain.Instance.ShowAndHideTaskTip(GameCenter.taskSystem.AvailableTask.Count > 0 || GameCenter.taskSystem.WeekAvailableTask.Count > 0);
        TaskTips[0].SetActive(GameCenter.taskSystem.AvailableTask.Count > 0);
        TaskTips[1].SetActive(GameCenter.taskSystem.WeekAvailableTask.Count > 0);
    }
    public void HideTask() {
        TaskCanvas.gameObject.SetActive(false);
    }

    public void TaskRewardCallback(T_taskBean info) {
        for (int i = 0; i < TaskDetailList.Count; i++) {
            // Only the row with the matching task Id is redrawn. The list is not rebuilt, so row
            // order stays the same.
            if (TaskDetailList[i].mTaskInfo.Id == info.Id) {
                TaskDetailList[i].Refresh(info);
            }
        }
        RefreshTips();
    }

    public static string RefreshInfo;
    void 刷新活跃度() {
        ResLivenessMessage info = GameCenter.taskSystem.LivenessInfo;
        mDailyValue.text = info.DayLiveness.ToString();
        mWeekValue.text = info.WeekLiveness.ToString();
        // The fill is today's liveness over the last box's threshold, kept within 0.05 to 1. With
        // a last threshold of 150, a value of 75 gives 0.5 and 0 gives 0.05, so the bar never
        // looks empty.
        DailySlider.value = Mathf.Max(0.05f, Mathf.Min(1f, info.DayLiveness / (float)mitemNum[mitemNum.Count - 1]));
        刷新宝箱状态();
    }

    public void 刷新宝箱状态() {
        for (int i = 0; i < mItems.Count; i++) {
            // A server reward entry, when present, decides the state by casting its State number
            // to the enum. Without one, the state is 可以领取 once DayLiveness reaches the box's
            // threshold, and 未领取 otherwise.
            LivenessRewardInfo reward = GameCenter.taskSystem.LivenessInfo.Rewards.Find(s => s.RewardId == mItems[i].mItemindex);
            if (reward != null)
                mItems[i].UpdateState((宝箱领取状态)reward.State);
            else
                mItems[i].UpdateState(GameCenter.taskSystem.LivenessInfo.DayLiveness >= mitemNum[mItems[i].mItemindex] ? 宝箱领取状态.可以领取 : 宝箱领取状态.未领取);
        }
    }
    
    private void 消息处理_删除任务结果(MemoryStream ms) {
        int taskId = Serializer.Deserialize<int>(ms);
        Debug.LogError("消息处理_删除任务结果 " + taskId);
    }

    void 更新活跃度() {
        刷新活跃度();
    }
    /// <summary>
    /// 刷新任务进度
    /// </summary>
	public void 更新任务进度(){
        // Updates the existing rows in place by position. Rows past the end of the current list
        // are left untouched.
        if (_mTaskBtnType == 任务按键类型.每日任务)
        {
            for (int i = 0; i < TaskDetailList.Count; i++)
            {
                if (i < GameCenter.taskSystem.DailyTasksList.Count)
                {
                    T_taskBean bean = GameCenter.taskSystem.GetDailyTaskBean(i);
					TaskDetailList[i].Refresh(bean);
                }
            }
        }
        else if (_mTaskBtnType == 任务按键类型.周任务)
        {
            for (int i = 0; i < TaskDetailList.Count; i++)
            {
                if (i < GameCenter.taskSystem.WeekTasksList.Count)
                {
                    T_taskBean bean = GameCenter.taskSystem.GetWeekTasksBean(i);
					TaskDetailList[i].Refresh(bean);
                }
            }
        }
        RefreshTips();
    }
    /// <summary>
    /// 每日任务刷新
    /// </summary>
    public void 刷新每日任务回调() {
        // Rebuilds whichever tab is showing, so a daily reset does not switch the user away from
        // the weekly tab.
        if (_mTaskBtnType == 任务按键类型.周任务)
        {
            RefreshWeekTask();
        }
        else
        {
            RefreshTask();
        }


        RefreshTips();
    }
   
	public void RefreshTask() {
		// Old rows are destroyed and the list is emptied, so the loop below creates one row for
		// each daily task.
		for (int i = 0; i < tempObjs.Count; i++){
            Destroy(tempObjs[i]);
        }
		tempObjs.Clear();
        TaskDetailList.Clear();
        int detailCount = TaskDetailList.Count;
        for (int i = 0; i < GameCenter.taskSystem.DailyTasksList.Count - detailCount; i++)
        {

            GameObject go =Instantiate(TaskPrefab);
            go.transform.SetParent(scrollTrans);
            go.transform.localScale = Vector3.one;
            tempObjs.Add(go);
            TaskDetail detail = go.GetComponent<TaskDetail>();
            TaskDetailList.Add(detail);
        }

		for (int i = 0; i < TaskDetailList.Count; i++) 
		{
			if (i < GameCenter.taskSystem.DailyTasksList.Count) {
                T_taskBean bean = GameCenter.taskSystem.GetDailyTaskBean(i);
                TaskDetailList[i].Refresh(bean);
                if (TaskDetailList[i].isGetReward) {
                    // Rows are visited in list order, so each row with isGetReward is moved above
                    // those already moved. The claimable rows end up at the top in reverse order.
                    TaskDetailList[i].transform.SetAsFirstSibling();
                }
			} else {
                TaskDetailList[i].gameObject.SetActive(false);
			}
        }

        // Scrolls back to the top so the rebuilt list starts at its first row.
        scrollTrans.anchoredPosition = new Vector2(scrollTrans.anchoredPosition.x, 0);
        RefreshTips();
    }

	public void RefreshWeekTask() {
		for (int i = 0; i < tempObjs.Count; i++){
            Destroy(tempObjs[i]);
        }
		tempObjs.Clear();
        TaskDetailList.Clear();
        int detailCount = TaskDetailList.Count;
        // Same rebuild as RefreshTask, but driven by WeekTasksList and GetWeekTasksBean.
        for (int i = 0; i < GameCenter.taskSystem.WeekTasksList.Count - detailCount; i++)
        {
            GameObject go = Instantiate(TaskPrefab);
            go.transform.SetParent(scrollTrans);
            go.transform.localScale = Vector3.one;
			tempObjs.Add(go);
            TaskDetail detail = go.GetComponent<TaskDetail>();
            TaskDetailList.Add(detail);
        }

		for (int i = 0; i < TaskDetailList.Count; i++) {
			if (i < GameCenter.taskSystem.WeekTasksList.Count) {
				T_taskBean bean = GameCenter.taskSystem.GetWeekTasksBean(i);
				TaskDetailList[i].Refresh(bean);
				if (TaskDetailList[i].isGetReward) {
					TaskDetailList[i].transform.SetAsFirstSibling();
				}
			} else {
				TaskDetailList[i].gameObject.SetActive(false);
			}
		}
        
        scrollTrans.anchoredPosition = new Vector2(scrollTrans.anchoredPosition.x, 0);
        RefreshTips();
    }

	private IEnumerator scroll()
	{
		// Waits one second before turning off vertical scrolling on the scroll view.
		yield return new WaitForSeconds(1f);
		scrollRect.vertical = false;
	}
}
