using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 好友列表与私聊
/// </summary>
public class UIFriendForm : MonoBehaviour
{
    public Transform m_friendScrollView;
    public Transform m_chatScrollView;
    public Action<bool> FriendRedPointCall;
    public long SelfChallengeID { get; set; }
    public long SelectAccount { get; set; }

    private GameObject m_friendItem;
    private List<FriendItem> m_friendItems = new List<FriendItem>();
    private Map<long, GameObject> m_challengeObjMap = new Map<long, GameObject>();

    public bool HasChallenge(long challengeID)
    {
        return m_challengeObjMap.ContainsKey(challengeID);
    }

    /// <summary>
    /// 刷新好友列表
    /// </summary>
    public void RefreshFriendItem()
    {
        for (int i = 0; i < m_friendItems.Count; i++)
        {
            Destroy(m_friendItems[i].gameObject);
        }
        m_friendItems.Clear();
        m_friendItem = m_friendItem == null ? CustomResources.GetPrefabByName("UI/Social/FriendItem") : m_friendItem;
        List<FriendInfo> friends = GameCenter.socialSystem.GetFriendList();
        friends.AddRange(GameCenter.socialSystem.GetTempFriendList());
        for (int i = 0; i < friends.Count; i++)
        {
            GameObject obj = Instantiate(m_friendItem);
            obj.transform.SetParent(m_friendScrollView);
            obj.transform.localScale = Vector3.one;
            FriendItem item = obj.GetComponent<FriendItem>();
            item.Refresh(friends[i]);
            item.m_delFriendBtn.gameObject.SetActive(GameCenter.socialSystem.FindFriend(item.PlayerAccount) != null);
            item.selectFriendCall = onSelectFriend;
            item.Select(item.PlayerAccount == SelectAccount);
            m_friendItems.Add(item);
        }
        if (SelectAccount != 0 && GameCenter.socialSystem.FindFriend(SelectAccount) == null)
        {
            onSelectFriend(0);
        }
        FriendRedPointCall(GameCenter.socialSystem.isHaveUnread());
    }

    /// <summary>
    /// 选择私聊的好友,显示与其的聊天记录
    /// </summary>
    public void onSelectFriend(long account)
    {
        SelectAccount = account;
        for (int i = 0; i < m_friendItems.Count; i++)
        {
            m_friendItems[i].Select(m_friendItems[i].PlayerAccount == account);
        }
        for (int i = m_chatScrollView.childCount - 1; i >= 0; i--)
        {
            Destroy(m_chatScrollView.GetChild(i).gameObject);
        }
        m_challengeObjMap.Clear();
        if (account != 0)
        {
            List<ClientChatInfo> chats = GameCenter.socialSystem.GetFriendChatList(account);
            for (int i = 0; i < chats.Count; i++)
            {
                AddSocialItem(chats[i], false);
            }
            FriendItem item = m_friendItems.Find(s => s.PlayerAccount == account);
            if (item != null)
            {
                item.ShowRedPoint(false);
            }
            if (chats.Count > 0)
            {
                GameCenter.socialSystem.SendReadChat(account, chats[chats.Count - 1].Chat);
            }
        }
        FriendRedPointCall(GameCenter.socialSystem.isHaveUnread());
    }

    /// <summary>
    /// 添加一条私聊,不是当前好友的消息只显示红点
    /// </summary>
    public void AddSocialItem(ClientChatInfo msg, bool isNew)
    {
        long account = msg.Chat.Sender == Player.PlayerData.PlayerId ? msg.Chat.Receiver : msg.Chat.Sender;
        if (account != SelectAccount)
        {
            FriendItem item = m_friendItems.Find(s => s.PlayerAccount == account);
            if (item != null)
            {
                item.ShowRedPoint(true);
            }
            return;
        }
        bool isSelf = msg.Chat.Sender == Player.PlayerData.PlayerId;
        bool isExpression = msg.Chat.Content.Length > 0 && msg.Chat.Content[0] == '&';
        GameObject obj = Instantiate(CustomResources.GetPrefabByName("UI/Social/" + (isExpression ? "ChatItemExpression" : "ChatItemText") + (isSelf ? "1" : "2")));
        if (isExpression)
        {
            obj.GetComponent<ChatItemExpression>().SetChatData(msg);
        }
        else
        {
            obj.GetComponent<ChatItemText>().SetChatData(msg);
        }
        AddChatObj(obj, msg.Chat.ChatId);
        if (isNew)
        {
            GameCenter.socialSystem.SendReadChat(account, msg.Chat);
        }
    }

    /// <summary>
    /// 好友挑战消息
    /// </summary>
    public void UpdateChallengeMsg(ClientChallengeInfo challengeInfo, SocialSystem.ChallengeStateEnum state)
    {
        if (challengeInfo.Challenge.Sender.PlayerId == Player.PlayerData.PlayerId)
        {
            SelfChallengeID = state == SocialSystem.ChallengeStateEnum.ChallengeStateRequest ? challengeInfo.Challenge.ChallengeId : 0;
        }
        long challengeID = challengeInfo.Challenge.ChallengeId;
        if (m_challengeObjMap.ContainsKey(challengeID) && m_challengeObjMap[challengeID] != null)
        {
            Destroy(m_challengeObjMap[challengeID]);
        }
        GameObject obj = Instantiate(CustomResources.GetPrefabByName("UI/Social/ChallengeItem"));
        obj.GetComponent<ChallengeItem>().Refresh(challengeInfo, state);
        AddChatObj(obj, challengeID);
        m_challengeObjMap[challengeID] = obj;
    }

    public void OnChallengeCancel(long challengeID)
    {
        if (m_challengeObjMap.ContainsKey(challengeID) && m_challengeObjMap[challengeID] != null)
        {
            Destroy(m_challengeObjMap[challengeID]);
        }
        m_challengeObjMap.Remove(challengeID);
        if (SelfChallengeID == challengeID)
        {
            SelfChallengeID = 0;
        }
    }

    private void AddChatObj(GameObject obj, long id)
    {
        if (m_chatScrollView.childCount >= SocialSystem.m_friendMaxMsgCount)
        {
            Destroy(m_chatScrollView.GetChild(0).gameObject);
        }
        obj.name = id.ToString();
        obj.transform.SetParent(m_chatScrollView);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
    }
}
