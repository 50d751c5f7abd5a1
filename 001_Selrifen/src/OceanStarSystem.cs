/*
 * Keeps the star ocean stage list, forbidden races, win count and rewards received from the
 * server, and sends challenge and refresh requests. onResXinghaiBarriersHandler stores the barrier
 * list and the date that SendChallengeStarOcean echoes back. It also derives the difficulty from
 * the first barrier through two config tables.
 */
using System.Collections.Generic;

/// <summary>
/// 星海系统
/// </summary>
public class OceanStarSystem
{
    public StarOceanDifficultyLevelEnum CurStarOceanDifficultyLevel;//目前星海难度级别
    public List<string> CurStarOceanLevelMap = new List<string>();//目前星海地图
    public List<int> ForbiddenRaces = new List<int>();//禁用种族
    public List<Reward> WinReward = new List<Reward>();//胜利奖励
    public int WinTimes = 0; //胜利次数
    /// <summary>
    /// Date from the last barrier list, sent back with each challenge request; a challenge made
    /// before any list arrives sends 0.
    /// </summary>
    private int refreshDate = 0; //刷新日期

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialization()
    {
    }

    public void Update(float delta)
    {
        
    }

    /// <summary>
    /// Linear scan of the ocean table that returns the first bean whose Library matches, or null if
    /// none does.
    /// </summary>
    public T_oceanBean gett_OceanByLibaryID(int libraryID)
    {
        List<T_oceanBean> list = SrcFactory.t_oceanContainer.GetList;
        foreach (T_oceanBean bean in list)
        {
            if (bean.Library == libraryID)
            {
                return bean;
            }
        }
        return null;
    }

    #region 响应
    public void onResXinghaiBarriersHandler(ResXinghaiBarriersMessage msg)
    {
        ForbiddenRaces = msg.ForbiddenRaces;
        WinTimes = msg.WinTimes;
        refreshDate = msg.Date;
        // Clears and refills rather than reassigning, so references to this list held elsewhere
        // see the new barriers.
        CurStarOceanLevelMap.Clear();
        for (int i = 0; i < msg.Barriers.Count; i++)
        {
            CurStarOceanLevelMap.Add(msg.Barriers[i]);
        }
        if (msg.Barriers.Count > 0)
        {
            // Difficulty comes from the first barrier only: the barrier id gives a library bean,
            // its Library_id gives the ocean bean, and that bean's Difficulty is cast to the enum.
            // With no barriers the previous difficulty is kept.
            T_oceanlibraryBean t_oceanlibraryBean = SrcFactory.t_oceanlibraryContainer.GetBean(msg.Barriers[0]);
            CurStarOceanDifficultyLevel = (StarOceanDifficultyLevelEnum)gett_OceanByLibaryID(t_oceanlibraryBean.Library_id).Difficulty;
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIStarOceanRefresh);
    }

    public void onResChallengeXinghaiBarrierResultHandler(ResChallengeXinghaiBarrierResultMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        // Result 0 sets the pre-battle page and credits the rewards; any other result shows the
        // raw code and clears WinReward.
        if (msg.Result == 0)
        {
            GameMainSystem.战斗前页面 = 战斗前页面类型.星海;
            WinReward = msg.Rewards;
            Player.AddRewards(msg.Rewards);
        }
        else
        {
            MessageBox.ShowMessage("提示", "挑战星海结果_" + msg.Result.ToString(), MessageBoxButtonChoice.Ok, null, null);
            WinReward.Clear();
        }
    }

    /// <summary>
    /// 返回性判断是否能挑战（挑战服务器结果）
    /// </summary>
    /// <param name="msg"></param>
    public void onResChallengeXinghaiBarrierHandler(ResChallengeXinghaiBarrierMessage msg)
    {
        // Only Result 0 proceeds; codes 1 to 6 get specific dialogs, and other codes are ignored.
        if (msg.Result == 0)
        {
            GameMainSystem.战斗前页面 = 战斗前页面类型.星海;
        }
        else
        {
            switch (msg.Result)
            {
                case 1:
                    MessageBox.ShowMessage("提示", "状态错误", MessageBoxButtonChoice.Ok, null, null);
                    break;
                case 2:
                    MessageBox.ShowMessage("提示", "请求挑战星海结果_星海未解锁", MessageBoxButtonChoice.Ok, null, null);
                    break;
                case 3:
                    MessageBox.ShowMessage("提示", "请求挑战星海结果_套牌不可用", MessageBoxButtonChoice.Ok, null, null);
                    break;
                case 4:
                    MessageBox.ShowMessage("提示", "请求挑战星海结果_种族已无法使用", MessageBoxButtonChoice.Ok, null, null);
                    break;
                case 5:
                    MessageBox.ShowMessage("提示", "请求挑战星海结果_已战胜全部关卡", MessageBoxButtonChoice.Ok, null, null);
                    break;
                case 6:
                    MessageBox.ShowMessage("提示", "请求挑战星海结果_还未战胜前面关卡", MessageBoxButtonChoice.Ok, null, null);
                    break;

            }
        }

    }

    #endregion

    #region 请求
    /// <summary>
    /// 发送挑战星海请求
    /// </summary>
    /// <param name="cardGroupId"></param>
    /// <param name="mapID"></param>
    public void SendChallengeStarOcean(long cardGroupId,string mapID)
    {
        ReqChallengeXinghaiBarrierMessage msg = new ReqChallengeXinghaiBarrierMessage();
        msg.CardGroupId = cardGroupId;
        msg.Date = refreshDate;
        msg.ChallengeBarrier = mapID;
        Selrifen.NetWorker.Networker.Instance.SendMessage(msg,msg.GetId());
    }

    /// <summary>
    /// 刷新星海
    /// </summary>
    public void SendRefreshStarOcean()
    {
        ReqEnterXinghaiMessage msg = new ReqEnterXinghaiMessage();
        Selrifen.NetWorker.Networker.Instance.SendMessage(msg, msg.GetId());
    }
    #endregion
}
