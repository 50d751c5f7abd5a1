using Selrifen.NetWorker;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日/周任务的一行
/// </summary>
public class TaskDetail : MonoBehaviour
{
    public Text taskDesc;
    public Text progressText;
    public Slider taskSlider;
    public Image Icon;
    public Text rewardNumText;
    public Button GetBtn;
    public GameObject FinishObj;
    [HideInInspector]
    public T_taskBean mTaskInfo;
    [HideInInspector]
    public bool isGetReward = false;

    public void Refresh(T_taskBean task)
    {
        mTaskInfo = task;
        gameObject.SetActive(true);
        TaskInfo info = GameCenter.taskSystem.DailyTasksList.Find(s => s.TaskId == task.Id);
        if (info == null)
        {
            info = GameCenter.taskSystem.WeekTasksList.Find(s => s.TaskId == task.Id);
        }
        JSONArray times = JSON.Parse(task.TaskTimes).AsArray;
        int tier = Mathf.Min(info.Reward, times.Count - 1);
        int need = times[tier].AsInt;
        isGetReward = TaskSystem.CanGetReward(info);
        taskDesc.text = LanguageTool.GetTextByKey("task" + task.Id, need);
        progressText.text = Mathf.Min(info.Rate, need) + "/" + need;
        taskSlider.value = need > 0 ? Mathf.Min(1f, (float)info.Rate / need) : 1f;
        T_taskrewardBean rewardBean = SrcFactory.t_taskrewardContainer.GetBean(JSON.Parse(task.TaskReward).AsArray[tier].AsInt);
        JSONArray reward = JSON.Parse(rewardBean.TaskReward).AsArray[0].AsArray;
        Icon.sprite = UITool.获得奖励图标((奖励类型)reward[0].AsInt);
        rewardNumText.text = "x" + reward[1].AsInt;
        GetBtn.gameObject.SetActive(isGetReward);
        FinishObj.SetActive(info.Reward >= times.Count);
    }

    public void GetRewardOnClick()
    {
        ReqTaskRewardMessage message = new ReqTaskRewardMessage();
        message.TaskId = mTaskInfo.Id;
        Networker.Instance.SendMessage(message, message.GetId());
        MessageTipControl.Instance.BeginLoading();
    }
}
