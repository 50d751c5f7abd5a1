using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就界面
/// </summary>
public class AchievementControl : MonoBehaviour
{
    public static string[] 罗马数组 = { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" };

    private static AchievementControl _Instance = null;
    public static AchievementControl Instance
    {
        get { return _Instance; }
    }

    public Canvas AchievementCanvas;
    public Transform Content;
    public AchievementItem ItemTemplate;
    public GameObject InfoPanel;
    public Text InfoText;
    private List<AchievementItem> items = new List<AchievementItem>();

    void Awake()
    {
        _Instance = this;
        Singleton<EventManager>.Instance.RegisterEventHandle<T_taskBean>(UIEventDefine.UIReceiveTaskResult, OnTaskReward);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<T_taskBean>(UIEventDefine.UIReceiveTaskResult, OnTaskReward);
    }

    public void Show()
    {
        UITool.RegisterCurrentForm(Hide);
        AchievementCanvas.gameObject.SetActive(true);
        Refresh();
    }

    public void Hide()
    {
        AchievementCanvas.gameObject.SetActive(false);
    }

    void OnTaskReward(T_taskBean task)
    {
        if (AchievementCanvas.gameObject.activeInHierarchy)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        List<T_taskBean> beans = new List<T_taskBean>();
        foreach (TaskSubdivideType type in GameCenter.taskSystem.AchievementInfoMap.Keys)
        {
            beans.Add(SrcFactory.t_taskContainer.GetBean((int)type));
        }
        beans.Sort(new AchievementFunc());
        bool canGet = false;
        for (int i = 0; i < beans.Count; i++)
        {
            if (i >= items.Count)
            {
                GameObject obj = Instantiate(ItemTemplate.gameObject);
                obj.transform.SetParent(Content);
                obj.transform.localScale = Vector3.one;
                items.Add(obj.GetComponent<AchievementItem>());
            }
            items[i].Refresh(beans[i], GameCenter.taskSystem.AchievementInfoMap[(TaskSubdivideType)beans[i].Id]);
            canGet |= items[i].isGetReward;
        }
        GameMain.Instance.ShowAndHideAchievementTip(canGet);
    }

    /// <summary>
    /// 显示成就说明
    /// </summary>
    public void ShowInfo(T_taskBean task, int reward)
    {
        SimpleJSON.JSONArray times = SimpleJSON.JSON.Parse(task.TaskTimes).AsArray;
        int tier = Mathf.Min(reward, times.Count - 1);
        InfoText.text = string.Format(LanguageTool.GetTextByKey("task" + task.Id), 罗马数组[tier], times[tier].AsInt);
        InfoPanel.SetActive(true);
    }
}
