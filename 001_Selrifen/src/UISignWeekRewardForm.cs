using SimpleJSON;
using UnityEngine;

/// <summary>
/// 签到奖励中的卡牌展示
/// </summary>
public class UISignWeekRewardForm : MonoBehaviour
{
    public UICardCommonForm[] Cards;

    /// <summary>
    /// day: 本轮第几天(从1开始)
    /// </summary>
    public void ShowReward(int day)
    {
        UITool.RegisterCurrentForm(Close);
        JSONArray reward = JSONNode.Parse(SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds).Reward).AsArray[day - 1].AsArray;
        for (int i = 0; i < Cards.Length; i++)
        {
            Cards[i].gameObject.SetActive(i + 2 < reward.Count);
            if (i + 2 < reward.Count)
            {
                Cards[i].Refresh(reward[i + 2].AsInt, 0);
            }
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
