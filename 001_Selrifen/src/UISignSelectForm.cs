using System.Collections.Generic;
using Selrifen.NetWorker;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 签到奖励选择卡牌
/// </summary>
public class UISignSelectForm : MonoBehaviour
{
    public UICardCommonForm[] Cards;
    private List<int> cardIds = new List<int>();
    private int selectIndex = -1;

    /// <summary>
    /// day: 本轮第几天(从0开始),奖励 [奖励类型, 数量, 可选卡牌id...]
    /// </summary>
    public void ShowReward(int day)
    {
        gameObject.SetActive(true);
        JSONArray reward = JSONNode.Parse(SrcFactory.t_signinContainer.GetBean(GameCenter.signSystem.SignRounds).Reward).AsArray[day].AsArray;
        cardIds.Clear();
        for (int i = 2; i < reward.Count; i++)
        {
            cardIds.Add(reward[i].AsInt);
        }
        for (int i = 0; i < Cards.Length; i++)
        {
            Cards[i].gameObject.SetActive(i < cardIds.Count);
            if (i < cardIds.Count)
            {
                Cards[i].Refresh(cardIds[i], 0);
            }
        }
        selectIndex = -1;
    }

    public void SelectCard(int index)
    {
        selectIndex = index;
    }

    public void OkOnClick()
    {
        if (selectIndex < 0 || selectIndex >= cardIds.Count)
        {
            MessageBox.ShowMessage("提示", "请选择卡牌");
            return;
        }
        ReqDealSignMessage msg = new ReqDealSignMessage();
        msg.Choose.Add(cardIds[selectIndex]);
        Networker.Instance.SendMessage(msg, msg.GetId());
        gameObject.SetActive(false);
    }
}
