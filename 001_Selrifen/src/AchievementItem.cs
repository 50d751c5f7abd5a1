/*
 * Drives one row of the achievement list. Refresh reads a task's JSON tier targets and reward IDs,
 * picks the tier given by TaskInfo.Reward, looks up that tier's reward bean, and fills the slider,
 * progress text, description, reward icon and action button. Type-1 tasks whose target matches an
 * unlock requirement, or whose reward includes a campaign unlock, switch the row into an unlock
 * view. Campaign unlocks also append a record to the player's campaign list and refresh the world
 * map. AchievementBtnOnClick then uses the state left by Refresh: it either sends a reward request
 * or hides the achievement canvas and jumps to the screen named by the task's SkipInterface.
 */
using Selrifen.NetWorker;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    public Button taskBtn;
    public Slider taskSlider;
    public Text rewardNumText;
    public Text GoText;
    public Text GetText;
    public Text FinishText;
    public Text progressText;
    public Text taskDesc;
    public Text taskDescUnLock;
    public RectTransform taskDescTran;
    public Image Icon;
    public Button IconBtn;
    /// <summary>
    /// Button backgrounds chosen by Refresh: the blue one while the current tier is still in
    /// progress, the green one once it can be claimed.
    /// </summary>
    private Sprite mBlueSprite;
    private Sprite mGreenSprite;
    /// <summary>
    /// Set by Refresh when the current tier's target is reached and the last tier is not yet
    /// passed; AchievementBtnOnClick then requests the reward instead of navigating.
    /// </summary>
    [HideInInspector]
    public bool isGetReward = false;
    public List<Text> listText = new List<Text>();

    /// <summary>
    /// Task definition from the last Refresh; its Id keys the description text and the reward
    /// request, and its SkipInterface picks the navigation target.
    /// </summary>
    private T_taskBean _mAchievementInfo = new T_taskBean();

    private int _nowFinshCount = 0;

    public Image UnlockIcon;
    public Image UnlockImage;
    public Button UnlockBtn;

    [HideInInspector]
    public 奖励类型 当前奖励类型;
    [HideInInspector]
    public int GotoFace = 0;
    [HideInInspector]
    public int TaskIndex = 0;


    private void Awake()
    {
        mBlueSprite = CustomResources.GetSpriteByName("UI/CardControl/card_button");
        mGreenSprite = CustomResources.GetSpriteByName("UI/Common/button_green_2");
    }

    /// <summary>
    /// Player progress for this task from the last Refresh: Reward is used as an index into the
    /// TaskTimes and TaskReward arrays, and Rate is compared with that tier's target.
    /// </summary>
    TaskInfo _taskInfo;
    private float 当前进度;

    /// <summary>
    /// Rebuilds the whole row from a task definition and the player's progress. A tier index past
    /// the end of TaskTimes means every tier is done, and the last tier's target and a fallback
    /// reward are shown instead.
    /// </summary>
    public void Refresh(T_taskBean task, TaskInfo taskInfo)
    {
        _taskInfo = taskInfo;
        _mAchievementInfo = task;
        TaskIndex = task.Index;
        // TaskTimes and TaskReward are JSON arrays of numeric strings, read per tier: the target
        // value and the reward bean ID.
        JSONNode taskTime = JSON.Parse(task.TaskTimes);
        JSONArray taskArray = taskTime.AsArray;

        JSONNode taskReward = JSON.Parse(task.TaskReward);
        JSONArray taskRewaraArray = taskReward.AsArray;

        int taskrewardID = 0;
        // With three tiers (Count 3) and Reward 3 every tier is done. The reward list is then read
        // at Reward - 1 = 2, or at its last entry when it has two or fewer items, so a finished
        // task still shows a reward.
        if (taskArray.Count - 1 < taskInfo.Reward)
        {
            if (taskRewaraArray.Count > (taskInfo.Reward - 1))
            {
                taskrewardID = int.Parse((string)taskRewaraArray[taskInfo.Reward - 1]);
            }
            else
            {
                taskrewardID = int.Parse((string)taskRewaraArray[taskRewaraArray.Count - 1]);
            }
        }
        else
        {
            taskrewardID = int.Parse((string)taskRewaraArray[taskInfo.Reward]);
        }
        List<int> 奖励类型列表 = new List<int>();
        List<int> 奖励数量列表 = new List<int>();
        // The reward bean's TaskReward is a JSON array of [type, count] pairs. Only the first pair
        // feeds the icon and the x count, and the second pair's type is what 是否有战役 checks; index 0
        // is read unconditionally, so at least one pair is needed.
        T_taskrewardBean taskrewardBean2 = SrcFactory.t_taskrewardContainer.GetBean(taskrewardID);
        JSONNode rewardReward2 = JSON.Parse(taskrewardBean2.TaskReward);
        JSONArray rewardRewaraArray2 = rewardReward2.AsArray;
        for (int j = 0; j < rewardRewaraArray2.Count; j++)
        {
            JSONArray valueArray = rewardRewaraArray2[j].AsArray;
            int 类型 = int.Parse((string)valueArray[0]);
            int 数量 = int.Parse((string)valueArray[1]);
            奖励类型列表.Add(类型);
            奖励数量列表.Add(数量);
        }

        // Target of the current tier, or of the last tier once all are done. For example,
        // TaskTimes ["10","50"] with Reward 1 gives 50, and with Reward 2 it also gives 50.
        int taskValueTemp = taskArray.Count - 1 < taskInfo.Reward ? int.Parse((string)taskArray[taskArray.Count - 1]) : int.Parse((string)taskArray[taskInfo.Reward]);

        // Finished state: the button is hidden and disabled, the bar is full, and the text reads
        // target/target, e.g. 50/50.
        if (taskArray.Count - 1 < taskInfo.Reward)
        {
            taskBtn.image.enabled = false;
            taskBtn.enabled = false;
            FinishText.enabled = true;
            GoText.enabled = false;
            GetText.enabled = false;
            isGetReward = false;
            // The description is the localized text for key "task" + Id, formatted with the tier's
            // roman numeral and its target. This branch uses the last tier; the in-progress branch
            // uses the current one.
            string conent = string.Format(LanguageTool.GetTextByKey("task" + _mAchievementInfo.Id), AchievementControl.罗马数组[taskArray.Count - 1], int.Parse((string)taskArray[taskArray.Count - 1]));
            taskDesc.text = conent;
            taskDescUnLock.text = conent;
            taskSlider.value = 1;
            progressText.text = taskValueTemp + "/" + taskValueTemp;
            _isFinish = true;
            rewardNumText.text = "x" + 奖励数量列表[0];
        }
        else
        {
            _isFinish = false;
            当前进度 = taskInfo.Rate;
            taskBtn.enabled = true;
            rewardNumText.text = "x" + 奖励数量列表[0];
            // Progress is clamped to the target for both bar and text: target 10 with Rate 4 gives
            // 0.4 and "4/10", and Rate 12 gives 1 and "10/10".
            taskSlider.value = (当前进度 > taskValueTemp) ? 1 : (float)(当前进度 / taskValueTemp);
            progressText.text = ((当前进度 > taskValueTemp) ? taskValueTemp : 当前进度) + "/" + taskValueTemp;
            string conent1 = string.Format(LanguageTool.GetTextByKey("task" + _mAchievementInfo.Id), AchievementControl.罗马数组[taskInfo.Reward], int.Parse((string)taskArray[taskInfo.Reward]));
            taskDesc.text = conent1;
            taskDescUnLock.text = conent1;
            // Reaching the target turns the button into a green claim button and sets isGetReward;
            // otherwise it stays a blue go button that navigates.
            if (当前进度 >= taskValueTemp)
            {
                taskBtn.image.enabled = true;
                taskBtn.image.sprite = mGreenSprite;
                GoText.enabled = false;
                FinishText.enabled = false;
                GetText.enabled = true;
                isGetReward = true;
            }
            else
            {
                isGetReward = false;
                taskBtn.image.enabled = true;
                taskBtn.image.sprite = mBlueSprite;
                GoText.enabled = true;
                GetText.enabled = false;
                FinishText.enabled = false;
            }
        }
        Icon.sprite = UITool.获得奖励图标((奖励类型)奖励类型列表[0]);
        // Only the three random card reward types make the icon clickable. The listener is cleared
        // first, so repeated Refresh calls leave a single handler.
        if (奖励类型列表[0] == (int)奖励类型.随机传说卡牌 || 奖励类型列表[0] == (int)奖励类型.随机稀有卡牌 || 奖励类型列表[0] == (int)奖励类型.随机史诗卡牌)
        {
            IconBtn.enabled = true;
            IconBtn.onClick.RemoveAllListeners();
            IconBtn.onClick.AddListener(() =>
            {
                ShowCard((奖励类型)奖励类型列表[0]);
            });
        }
        else
        {
            IconBtn.enabled = false;
        }

        Icon.SetNativeSize();
        Icon.transform.localScale = Vector3.one * 0.8f;

        gameObject.SetActive(true);

        #region 解锁战役特别处理


        // Unlock view, used only for type-1 tasks still in progress. Each matching case swaps in
        // an unlock image and the alternate description, then returns early, skipping the reset at
        // the end of Refresh.
        if (_mAchievementInfo.TaskType == 1 && !_isFinish)
        {
            switch ((TaskSubdivideType)_mAchievementInfo.Id)
            {
                case TaskSubdivideType.CardGroupCombatCapability:
                    // The current tier's target is compared with GameDatas.clientGameData.金库要求战力
                    // and then 星海解锁战力要求; on a match the row shows the corresponding unlock image.
                    if (int.Parse((string)taskArray[taskInfo.Reward]) == GameDatas.clientGameData.金库要求战力)
                    {
                        UnlockIcon.gameObject.SetActive(true);
                        UnlockIcon.enabled = true;
                        Icon.SetNativeSize();
                        Icon.transform.localScale = Vector3.one * 0.8f;
                        rewardNumText.enabled = true;
                        UnlockImage.sprite = CustomResources.GetSpriteByName("UI/jinku");
                        taskDesc.gameObject.SetActive(false);
                        taskDescUnLock.gameObject.SetActive(true);
                        return;
                    }
                    else if (int.Parse((string)taskArray[taskInfo.Reward]) == GameDatas.clientGameData.星海解锁战力要求)
                    {
                        UnlockIcon.gameObject.SetActive(true);
                        UnlockIcon.enabled = true;
                        Icon.SetNativeSize();
                        Icon.transform.localScale = Vector3.one * 0.8f;
                        rewardNumText.enabled = true;
                        UnlockImage.sprite = CustomResources.GetSpriteByName("UI/xh");
                        taskDesc.gameObject.SetActive(false);
                        taskDescUnLock.gameObject.SetActive(true);
                        return;
                    }
                    break;
                // Campaign cases fire only when the second reward entry is a campaign unlock. Each
                // one picks its race image number, appends a 玩家战役记录 with its own 战役编号 to
                // Player.玩家数据.战役记录列表, and then refreshes the world map.
                case TaskSubdivideType.HaveParadiseCard:
                    if (是否有战役(奖励类型列表))
                    {
                        显示解锁战役("UI/Common/btn_race_img" + 6 + "_L", 奖励类型列表);
                        Player.玩家数据.战役记录列表.Add(new 玩家战役记录() { 战役编号 = 4, });
                        GameMain.Instance.m_worldMap.Refresh();
                        return;
                    }
                    break;
                case TaskSubdivideType.HaveStoneCard:
                    if (是否有战役(奖励类型列表))
                    {
                        显示解锁战役("UI/Common/btn_race_img" + 1 + "_L", 奖励类型列表);
                        Player.玩家数据.战役记录列表.Add(new 玩家战役记录() { 战役编号 = 2, });
                        GameMain.Instance.m_worldMap.Refresh();
                        return;
                    }
                    break;
                case TaskSubdivideType.HaveWithZenCard:
                    if (是否有战役(奖励类型列表))
                    {
                        显示解锁战役("UI/Common/btn_race_img" + 4 + "_L", 奖励类型列表);
                        Player.玩家数据.战役记录列表.Add(new 玩家战役记录() { 战役编号 = 3, });
                        GameMain.Instance.m_worldMap.Refresh();
                        return;
                    }
                    break;
                case TaskSubdivideType.HaveSecretCards:
                    if (是否有战役(奖励类型列表))
                    {
                        显示解锁战役("UI/Common/btn_race_img" + 5 + "_L", 奖励类型列表);
                        Player.玩家数据.战役记录列表.Add(new 玩家战役记录() { 战役编号 = 7, });
                        GameMain.Instance.m_worldMap.Refresh();
                        return;
                    }
                    break;
                case TaskSubdivideType.HaveEmpireCards:
                    if (是否有战役(奖励类型列表))
                    {
                        显示解锁战役("UI/Common/btn_race_img" + 0 + "_L", 奖励类型列表);
                        Player.玩家数据.战役记录列表.Add(new 玩家战役记录() { 战役编号 = 8, });
                        GameMain.Instance.m_worldMap.Refresh();
                        return;
                    }
                    break;
                case TaskSubdivideType.HaveAbyssCard:
                    if (是否有战役(奖励类型列表))
                    {
                        显示解锁战役("UI/Common/btn_race_img" + 2 + "_L", 奖励类型列表);
                        Player.玩家数据.战役记录列表.Add(new 玩家战役记录() { 战役编号 = 5, });
                        GameMain.Instance.m_worldMap.Refresh();
                        return;
                    }
                    break;
                case TaskSubdivideType.HaveWithWinterGodCards:
                    if (是否有战役(奖励类型列表))
                    {
                        显示解锁战役("UI/Common/btn_race_img" + 3 + "_L", 奖励类型列表);
                        Player.玩家数据.战役记录列表.Add(new 玩家战役记录() { 战役编号 = 6, });
                        GameMain.Instance.m_worldMap.Refresh();
                        return;
                    }
                    break;
                default:
                    break;
            }
        }




        #endregion





        // Default path: clears any unlock view a previous Refresh left on this row and restores
        // the regular description.
        UnlockIcon.gameObject.SetActive(false);
        UnlockIcon.enabled = false;
        taskDesc.gameObject.SetActive(true);
        taskDescUnLock.gameObject.SetActive(false);
        Icon.SetNativeSize();
        rewardNumText.enabled = true;
    }


    /// <summary>
    /// True only when the reward has at least two entries and the second one's type is 奖励类型.解锁战役奖励;
    /// a single-entry list gives false.
    /// </summary>
    bool 是否有战役(List<int> 类型列表)
    {
        bool 是否有战役 = false;
        if (类型列表.Count >= 2 && 类型列表[1] == (int)奖励类型.解锁战役奖励)
        {
            是否有战役 = true;
        }
        return 是否有战役;
    }


    /// <summary>
    /// Claims or navigates depending on the state Refresh left. A claimable tier sends
    /// ReqTaskRewardMessage with the task Id and shows the loading tip; the row itself is not
    /// changed here.
    /// </summary>
    public void AchievementBtnOnClick()
    {
        if (isGetReward)
        {
            ReqTaskRewardMessage message = new ReqTaskRewardMessage();
            message.TaskId = _mAchievementInfo.Id;
            Networker.Instance.SendMessage(message, message.GetId());
            MessageTipControl.Instance.BeginLoading();
        }
        else
        {
            // The achievement canvas is hidden before the switch, so it stays hidden even when a
            // locked campaign only shows a message box. An unknown SkipInterface value does
            // nothing further.
            AchievementControl.Instance.AchievementCanvas.gameObject.SetActive(false);
            switch ((界面枚举)_mAchievementInfo.SkipInterface)  
            {
                // PVP is entered first; the world map UI is then hidden only if the PVE canvas is
                // still active.
                case 界面枚举.PVP主界面:
                    TaskControl.Instance.HideTask();
                    GameMain.Instance.EnterPvp();
                    if (ScenePVE.Instance.CanvasPVE.gameObject.activeInHierarchy)
                    {
                        GameMain.Instance.ShowWorldMapUI(false);
                    }
                    break;
                case 界面枚举.活动主界面:
                    TaskControl.Instance.HideTask();
                    if (ScenePVE.Instance.CanvasPVE.gameObject.activeInHierarchy)
                    {
                        GameMain.Instance.ShowWorldMapUI(false);
                    }
                    SceneTournament.Instance.ShowTournamentList();
                    break;
                case 界面枚举.商店_卡包界面:
                    TaskControl.Instance.HideTask();
                    GameMain.Instance.EnterShop();
                    break;
                case 界面枚举.商店_祝福神殿:
                    TaskControl.Instance.HideTask();
                    GameMain.Instance.EnterShop();
                    ShopControl.Instance.区域显示(2);
                    break;
                // The deck manager receives the PVE canvas object when that canvas is active,
                // otherwise null.
                case 界面枚举.卡组主界面:
                    TaskControl.Instance.HideTask();
                    if (ScenePVE.Instance.CanvasPVE.gameObject.activeInHierarchy)
                    {
                        GameMain.Instance.EnterDeckManager(ScenePVE.Instance.CanvasPVE.gameObject);
                    }
                    else
                    {
                        GameMain.Instance.EnterDeckManager(null);
                    }
                    break;
                case 界面枚举.PVE_世界地图界面:
                    TaskControl.Instance.HideTask();
                    GameMain.Instance.EnterPVE();
                    break;
                case 界面枚举.PVE_大战役界面:
                    TaskControl.Instance.HideTask();
                    GameMain.Instance.EnterPVE();
                    ScenePVE.Instance.ShowWarMap(1, 1);
                    break;
                // Each campaign case checks Player.isUnLockMap with the same number it passes to
                // ShowWarMap. Only an unlocked campaign hides the task panel and opens the map.
                case 界面枚举.PVE_四芒帝国战役界面:
                    if (Player.isUnLockMap(8))
                    {
                        TaskControl.Instance.HideTask();
                        ScenePVE.Instance.ShowWarMap(8, 1);
                    }
                    else
                    {
                        MessageBox.ShowMessage("提示", "抱歉该战役未解锁");
                    }                   
                    break;
                case 界面枚举.PVE_金色草原战役界面:
                    if (Player.isUnLockMap(2))
                    {
                        TaskControl.Instance.HideTask();
                        ScenePVE.Instance.ShowWarMap(2, 1);
                    }
                    else
                    {
                        MessageBox.ShowMessage("提示", "抱歉该战役未解锁");
                    }
                        
                    break;
                case 界面枚举.PVE_炼狱深渊战役界面:
                    if (Player.isUnLockMap(5))
                    {
                        TaskControl.Instance.HideTask();
                        ScenePVE.Instance.ShowWarMap(5, 1);
                    }
                    else
                    {
                        MessageBox.ShowMessage("提示", "抱歉该战役未解锁");
                    }
                        
                    break;
                case 界面枚举.PVE_冬神使徒战役界面:
                    if (Player.isUnLockMap(6))
                    {
                        TaskControl.Instance.HideTask();
                        ScenePVE.Instance.ShowWarMap(6, 1);
                    }
                    else
                    {
                        MessageBox.ShowMessage("提示", "抱歉该战役未解锁");
                    }
                    
                    break;
                case 界面枚举.PVE_禅意谷战役界面:
                    if (Player.isUnLockMap(3))
                    {
                        TaskControl.Instance.HideTask();
                        ScenePVE.Instance.ShowWarMap(3, 1);
                    }
                    else
                    {
                        MessageBox.ShowMessage("提示", "抱歉该战役未解锁");
                    }                      
                    break;
                case 界面枚举.PVE_隐秘者战役界面:
                    if (Player.isUnLockMap(7))
                    {
                        TaskControl.Instance.HideTask();
                        ScenePVE.Instance.ShowWarMap(7, 1);
                    }
                    else
                    {
                        MessageBox.ShowMessage("提示", "抱歉该战役未解锁");
                    }
                    break;
                case 界面枚举.PVE_天堂港战役界面:
                    if (Player.isUnLockMap(4))
                    {
                        TaskControl.Instance.HideTask();
                        ScenePVE.Instance.ShowWarMap(4, 1);
                    }
                    else
                    {
                        MessageBox.ShowMessage("提示", "抱歉该战役未解锁");
                    }
                    
                    break;
                default:
                    break;
            }
            
        }
    }

    /// <summary>
    /// Shows details for the task and tier from the last Refresh. Calling it before any Refresh
    /// throws, because _taskInfo is still null.
    /// </summary>
    public void  ShowInfo()
    {
       AchievementControl.Instance.ShowInfo(_mAchievementInfo,_taskInfo.Reward);

    }

    public Sprite 金币Sprite;

    /// <summary>
    /// Shows the hint for a random card reward. The icon button calls it only with the three random
    /// card types, each of which maps to a hint string.
    /// </summary>
    public void ShowCard(奖励类型 类型)
    {
        string content = string.Empty;
        switch (类型)
        {
            case 奖励类型.随机传说卡牌:
                content = "随机传说卡奖励提示";
                break;
            case 奖励类型.随机稀有卡牌:
                content = "随机稀有卡奖励提示";
                break;
            case 奖励类型.随机史诗卡牌:
                content = "随机史诗卡奖励提示";
                break;
            default:
                break;
        }
        MessageBox.ShowMessage("提示", content);
    }
    /// <summary>
    /// True after Refresh when every tier is done; it also keeps Refresh from entering the unlock
    /// view.
    /// </summary>
    [HideInInspector]
    public bool _isFinish = false;


    /// <summary>
    /// Shared unlock view for campaign rewards: shows the given image, disables the icon click, and
    /// swaps in the unlock description.
    /// </summary>
    void 显示解锁战役(string name, List<int> 解锁战役奖励类型)
    {
        Icon.SetNativeSize();
        rewardNumText.enabled = true;
        UnlockIcon.gameObject.SetActive(true);
        UnlockIcon.enabled = true;
        UnlockImage.sprite = CustomResources.GetSpriteByName(name);
        IconBtn.enabled = false;
        taskDesc.gameObject.SetActive(false);
        taskDescUnLock.gameObject.SetActive(true);
    }
}
