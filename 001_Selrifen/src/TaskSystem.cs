using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 任务系统(成就 TaskType 1、每日任务 TaskType 2、周任务 TaskType 3)
/// </summary>
public class TaskSystem
{
    public Map<TaskSubdivideType, TaskInfo> AchievementInfoMap = new Map<TaskSubdivideType, TaskInfo>();
    public List<TaskInfo> DailyTasksList = new List<TaskInfo>();
    public List<TaskInfo> WeekTasksList = new List<TaskInfo>();
    //可领取奖励的任务
    public List<TaskInfo> AvailableTask = new List<TaskInfo>();
    public List<TaskInfo> WeekAvailableTask = new List<TaskInfo>();
    //活跃度信息
    public ResLivenessMessage LivenessInfo = new ResLivenessMessage();

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        DailyTasksList.Clear();
        WeekTasksList.Clear();
        AvailableTask.Clear();
        WeekAvailableTask.Clear();
        LivenessInfo = new ResLivenessMessage();
        InitTaskInfoList();
    }

    /// <summary>
    /// 按任务表初始化所有成就的进度
    /// </summary>
    public void InitTaskInfoList()
    {
        AchievementInfoMap.Clear();
        for (int i = 0; i < SrcFactory.t_taskContainer.GetList.Count; i++)
        {
            T_taskBean bean = SrcFactory.t_taskContainer.GetList[i];
            if (bean.TaskType == 1)
            {
                AchievementInfoMap[(TaskSubdivideType)bean.Id] = new TaskInfo() { TaskId = bean.Id };
            }
        }
    }

    public T_taskBean GetDailyTaskBean(int index)
    {
        return SrcFactory.t_taskContainer.GetBean(DailyTasksList[index].TaskId);
    }

    public T_taskBean GetWeekTasksBean(int index)
    {
        return SrcFactory.t_taskContainer.GetBean(WeekTasksList[index].TaskId);
    }

    public void SetTaskInfo(ResTaskInfoMessage msg)
    {
        DailyTasksList.Clear();
        WeekTasksList.Clear();
        for (int i = 0; i < msg.Tasks.Count; i++)
        {
            UpdateTask(msg.Tasks[i]);
        }
        RefreshAvailable();
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRefreshDailyTask);
    }

    public void TaskChange(ResTaskChangeMessage msg)
    {
        UpdateTask(msg.Task);
        RefreshAvailable();
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRefreshScheduleTask);
    }

    public void DeleteTask(ResDeleteTaskMessage msg)
    {
        DailyTasksList.RemoveAll(s => s.TaskId == msg.TaskId);
        WeekTasksList.RemoveAll(s => s.TaskId == msg.TaskId);
        RefreshAvailable();
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRefreshDailyTask);
    }

    /// <summary>
    /// 领取任务奖励返回
    /// </summary>
    public void TaskRewardMessage(ResTaskRewardMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        if (msg.Result != 0)
        {
            return;
        }
        UpdateTask(msg.Task);
        RefreshAvailable();
        Player.AddRewards(msg.Rewards);
        MessageBox.ShowReward(msg.Rewards);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReceiveTaskResult, SrcFactory.t_taskContainer.GetBean(msg.Task.TaskId));
    }

    public void LivenessInfoRefresh(ResLivenessMessage msg)
    {
        LivenessInfo = msg;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRefreshTaskLiveness);
    }

    void UpdateTask(TaskInfo task)
    {
        T_taskBean bean = SrcFactory.t_taskContainer.GetBean(task.TaskId);
        if (bean == null)
        {
            return;
        }
        if (bean.TaskType == 1)
        {
            AchievementInfoMap[(TaskSubdivideType)task.TaskId] = task;
            return;
        }
        List<TaskInfo> list = bean.TaskType == 2 ? DailyTasksList : WeekTasksList;
        int index = list.FindIndex(s => s.TaskId == task.TaskId);
        if (index >= 0)
        {
            list[index] = task;
        }
        else
        {
            list.Add(task);
        }
    }

    void RefreshAvailable()
    {
        AvailableTask = DailyTasksList.FindAll(CanGetReward);
        WeekAvailableTask = WeekTasksList.FindAll(CanGetReward);
    }

    /// <summary>
    /// 进度达到当前档位要求且未领取
    /// </summary>
    public static bool CanGetReward(TaskInfo task)
    {
        T_taskBean bean = SrcFactory.t_taskContainer.GetBean(task.TaskId);
        JSONArray times = JSON.Parse(bean.TaskTimes).AsArray;
        return task.Reward < times.Count && task.Rate >= times[task.Reward].AsInt;
    }

    public void Update()
    {
    }
}
