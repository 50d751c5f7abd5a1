/*
 * Keeps the client's social state: world and private chat history, friends, temporary friends,
 * unread flags and player challenges. Outgoing actions build request messages and send them
 * through Networker.Instance. Server replies arrive in the On… handlers, which update the local
 * maps or Player.PlayerData.好友列表 and then broadcast UI events through EventManager. World chats
 * and world challenges share one capped index keyed by id, and each kind also has its own map.
 * Private chats keep a capped index per counterpart plus one chat map shared by all counterparts.
 * Initialization clears every cache, and Update must run each frame for the challenge cooldown to
 * count down.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
using UnityEngine.Events;

public class SocialSystem
{
    public enum SocialPageEum
    {
        SocialPageWorld,
        SocialPageFriend,
        SocialPageGuild
    }

    public enum SocialMsgType
    {
        SocialMsgChat,
        SocialMsgChallenge
    }

    /// <summary>
    /// These values go out as an int in ReqChatMessage.ChatType, and OnReceiveChatMsg compares
    /// incoming ChatType against them; ChatType_Guild has no branch there, so guild messages are
    /// dropped.
    /// </summary>
    public enum ChatTypeEnum
    {
        ChatType_World = 1,     // 世界  现阶段只有服务器给推送
        ChatType_Private = 2,   // 私聊
        ChatType_PVP = 3,       // 对战聊天频道
        ChatType_Guild = 4,     // 社团
    }

    public enum ChallengeStateEnum
    {
        ChallengeStateRequest,
        ChallengeStateAccepted,
        ChallengeStateOver
    }

    /// <summary>
    /// SendChallengeMsg picks 1 or 2 to match these values, and the handlers only store challenges
    /// of type 1 in the world history.
    /// </summary>
    public enum ChallengeTypeEnum
    {
        ChallengeType_World = 1,     // 挑战类型 世界
        ChallengeType_Friend = 2,   // 挑战类型 好友
    }
    public delegate void ChallengeMsgUpdate(ClientChallengeInfo msg, ChallengeStateEnum state);

    public const float m_chatWorldCDTime = 5F;
    public const float m_chatFriendCDTime = 2F;
    /// <summary>
    /// This cap counts chats and challenges together, because AddWorldMsg and AddChallengeMsg both
    /// check m_worldSocialMsgHistory.
    /// </summary>
    public const int m_worldMaxMsgCount = 30;   // 聊天历史最大记录数
    public const int m_friendMaxMsgCount = 30;   // 好友聊天历史最大记录数
    public const int m_friendMaxCount = 100;   // 好友最大数量
    public const float m_friendChallengeTime = 60F; // 好友挑战倒计时时间
    public const float m_worldChallengeTime = 60F;   // 世界挑战倒计时时间

    public const float m_battleChatTime = 5F;   // 战斗中聊天框显示时间
    public const float m_challengeMaxCDTime = 30F;  // 挑战冷静时间

    /// <summary>
    /// One entry per world item, keyed by ChatId or ChallengeId; the value tells which of the two
    /// maps below holds the full record, which is what RemoveOldWorldMsg needs in order to evict
    /// from the right one.
    /// </summary>
    Map<long, SocialMsgType> m_worldSocialMsgHistory = new Map<long, SocialMsgType>();      // long为model数据的id，方便遍历删除
    Map<long, ClientChatInfo> m_worldChatHistory = new Map<long, ClientChatInfo>();          // 客户端聊天记录
    Map<long, ClientChallengeInfo> m_worldChallengeHistory = new Map<long, ClientChallengeInfo>();      // 客户端挑战记录

    /// <summary>
    /// The outer key is the other player's account and the inner key is a chat id; each inner map
    /// is capped at m_friendMaxMsgCount.
    /// </summary>
    Map<long, Map<long, SocialMsgType>> m_friendSocialMsgHistory = new Map<long, Map<long, SocialMsgType>>();      // long为model数据的id，方便遍历删除
    /// <summary>
    /// Shared by all counterparts and looked up through the per-account index above.
    /// </summary>
    Map<long, ClientChatInfo> m_friendChatHistory = new Map<long, ClientChatInfo>();          // 客户端聊天记录
    /// <summary>
    /// Players who sent a private message while not in Player.PlayerData.好友列表; an entry leaves the
    /// list when OnAddFriendResult adds that player as a friend or when DelTempFriend is called.
    /// </summary>
    System.Collections.Generic.List<FriendInfo> m_tempFriendList = new System.Collections.Generic.List<FriendInfo>();        // 临时好友
    /// <summary>
    /// An account with no entry reads as "not unread" in isHaveUnread.
    /// </summary>
    Map<long, bool> m_unreadChatState = new Map<long, bool>();      // 好友聊天是否未读
    /// <summary>
    /// Challenge id mapped to msg.Winner from OnChallengeFightResult.
    /// </summary>
    Map<long, int> m_challengeWinerMap = new Map<long, int>();    // 挑战战斗结果

    /// <summary>
    /// Set to m_challengeMaxCDTime when the server echoes a challenge the local player sent, then
    /// counted down by Update.
    /// </summary>
    float m_challengeCD;    // 挑战冷静时间
    public float ChallengeCD { get { return m_challengeCD; } }
#region 1 游戏初始化
    /// <summary>
    /// Clears state before InitNet runs.
    /// </summary>
    public void Initialization()
    {
        InitData();
        InitNet();
    }
    /// <summary>
    /// Resets every cache and the cooldown; Player.PlayerData.好友列表 is not touched here.
    /// </summary>
    public void InitData()
    {
        // 聊天初始化  清理在游戏中一次性缓存的数据，例如进入游戏时的聊天记录
        m_worldSocialMsgHistory.Clear();
        m_worldChatHistory.Clear();
        m_worldChallengeHistory.Clear();

        m_friendSocialMsgHistory.Clear();
        m_friendChatHistory.Clear();
        m_tempFriendList.Clear();
        m_unreadChatState.Clear();

        // 挑战冷静初始化
        m_challengeWinerMap.Clear();
        m_challengeCD = 0;

    }
    private void InitNet()
    {
    }
#endregion
    /// <summary>
    /// The subtraction runs only while the value is positive, so it stops at the first value at or
    /// below zero, which may be slightly negative: 0.01 with a deltaTime of 0.016 ends at -0.006.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (m_challengeCD > 0)
        {
            m_challengeCD -= deltaTime;
        }
    }
#region 2 聊天对话功能

    #region 世界聊天
    /// <summary>
    /// For ChatType_PVP the battle chat form passes the opponent's playerID as target. The message
    /// is sent at once, without checking any cooldown here.
    /// </summary>
    public void SendChatMsg(ChatTypeEnum chatType, long target, string content)
    {
        ReqChatMessage message = new ReqChatMessage();
        message.ChatType = (int)chatType;
        message.Content = content;
        message.Receiver = target;
        Networker.Instance.SendMessage(message,message.GetId());
    }
    #endregion
    #region 私聊相关
    /// <summary>
    /// 发送已经阅读了聊天信息
    /// </summary>
    /// <param name="account"></param>
    /// <param name="chatInfo"></param>
    public void SendReadChat(long account,ChatInfo chatInfo)
    {
        // Sends only for a real chat id and only while this account is marked unread, so calling
        // it again for the same account sends nothing until AddFriendMsg marks it unread again.
        if(chatInfo.ChatId > 0 && GameCenter.socialSystem.isHaveUnread(account) )
        {
            ReqReadChatMessage message = new ReqReadChatMessage();
            message.ChatId = chatInfo.ChatId;
            message.SenderId = account;
            Networker.Instance.SendMessage(message, message.GetId());
            // The flag is cleared locally right after sending, without waiting for any server
            // reply.
            UpdateUnreadState(account, false);
        }
    }
    #endregion
    #region 挑战对战
    /// <summary>
    /// An account of 0 makes a world challenge (type 1) and any other account a friend challenge
    /// (type 2); both use the deck at index Player.当前套牌编号.
    /// </summary>
    public void SendChallengeMsg(long challengeAccount = 0)
    {
        ReqChallengeMessage message = new ReqChallengeMessage();
        message.CardGroupId = Player.PlayerData.DeckList[Player.当前套牌编号].GroupId;
        message.Receiver = challengeAccount;
        message.ChallengeType = challengeAccount == 0? 1:2;
        Networker.Instance.SendMessage(message, message.GetId());
    }
    public void SendCancelChallengeMsg(long challengeID)
    {
        ReqCancelChallengeMessage message = new ReqCancelChallengeMessage();
        Networker.Instance.SendMessage(message, message.GetId());
    }
    public void SendRefuseChallengeMsg(long challengeID)
    {
        // Ids of zero or below are dropped without sending anything.
        if(challengeID <= 0)
        {
            return;
        }
        ReqRefuseChallengeMessage message = new ReqRefuseChallengeMessage();
        message.ChallengeId = challengeID;
        Networker.Instance.SendMessage(message, message.GetId());
    }
    public void SendAcceptChallengeMsg(long challengeID)
    {
        ReqRespondsChallengeMessage message = new ReqRespondsChallengeMessage();
        message.CardGroupId = Player.PlayerData.DeckList[Player.当前套牌编号].GroupId;
        message.ChallengeId = challengeID;
        Networker.Instance.SendMessage(message, message.GetId());
    }
    #endregion
    #region 聊天
    /// <summary>
    /// 世界聊天用
    /// </summary>
    private void RemoveOldWorldMsg()
    {
        long oldID = 0;
        // Picks the smallest id, for example 7 from the keys {12, 7, 30}. The callers only run
        // this when the index already holds m_worldMaxMsgCount entries, so it is never empty here.
        foreach (long ID in m_worldSocialMsgHistory.Keys)
        {
            if (oldID == 0 || ID < oldID)
            {
                oldID = ID;
            }
        }
        // The index value decides which record map loses the entry before the index entry itself
        // is removed.
        if (m_worldSocialMsgHistory[oldID] == SocialMsgType.SocialMsgChat)
        {
            m_worldChatHistory.Remove(oldID);
        }
        else
        {
            m_worldChallengeHistory.Remove(oldID);
        }
        m_worldSocialMsgHistory.Remove(oldID);
    }

    private void AddWorldMsg(ClientChatInfo msg)
    {
        // Evicting before inserting keeps the total at the cap: 30 entries become 29, then 30
        // again after the new one.
        if (m_worldSocialMsgHistory.Count >= m_worldMaxMsgCount)
        {
            RemoveOldWorldMsg();
        }
        // A repeated ChatId overwrites its entry rather than adding a second one.
        m_worldSocialMsgHistory[msg.Chat.ChatId] = SocialMsgType.SocialMsgChat;
        m_worldChatHistory[msg.Chat.ChatId] = msg;
    }

    /// <summary>
    /// 好友聊天用
    /// </summary>
    private void RemoveOldFriendMsg(long account)
    {
        if(!m_friendSocialMsgHistory.ContainsKey(account))
        {
            return;
        }
        long oldID = 0;
        // Finds the smallest chat id for this account, the same way RemoveOldWorldMsg does.
        foreach (long ID in m_friendSocialMsgHistory[account].Keys)
        {
            if (oldID == 0 || ID < oldID)
            {
                oldID = ID;
            }
        }
        if(m_friendSocialMsgHistory[account][oldID] == SocialMsgType.SocialMsgChat)
        {
            m_friendChatHistory.Remove(oldID);
        }
        m_friendSocialMsgHistory[account].Remove(oldID);
    }
    /// <summary>
    /// Inserts or overwrites the flag, so it can be called for accounts not seen before.
    /// </summary>
    public void UpdateUnreadState(long account,bool unread)
    {
        if(m_unreadChatState.ContainsKey(account))
        {
            m_unreadChatState[account] = unread;
        }
        else
        {
            m_unreadChatState.Add(account , unread);
        }
    }
    public bool isHaveUnread(long account)
    {
        if(!m_unreadChatState.ContainsKey(account))
        {
            return false;
        }
        return m_unreadChatState[account];
    }
    /// <summary>
    /// True as soon as any account is flagged unread; this drives the social red point in
    /// OnFriendChatHistory.
    /// </summary>
    public bool isHaveUnread()
    {
        foreach (var account in m_unreadChatState)
        {
            if(account.Value == true)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// ,说话的玩家或自己的玩家ID
    /// </summary>
    /// <param name="msg"></param>
    private void AddFriendMsg(ClientChatInfo msg)
    {
        long chatingPlayerAccount = 0L; //说话的玩家或自己的玩家ID        
        // The counterpart is the receiver when the local player sent the message and the sender
        // otherwise, so both directions of one conversation land under the same key.
        if (msg.Chat.Sender == Player.PlayerData.PlayerId)
        {
            chatingPlayerAccount = msg.Chat.Receiver;
        }
        else
        {
            chatingPlayerAccount = msg.Chat.Sender;
        }
        if(!m_friendSocialMsgHistory.ContainsKey(chatingPlayerAccount))
        {
            m_friendSocialMsgHistory.Add(chatingPlayerAccount, new Map<long, SocialMsgType>());
        }
        // Caps each conversation separately; other accounts' histories are not affected.
        if (m_friendSocialMsgHistory[chatingPlayerAccount].Count >= m_friendMaxMsgCount)
        {
            RemoveOldFriendMsg(chatingPlayerAccount);
        }
        m_friendSocialMsgHistory[chatingPlayerAccount][msg.Chat.ChatId] = SocialMsgType.SocialMsgChat;
        m_friendChatHistory[msg.Chat.ChatId] = msg;
        // Only incoming messages change the unread flag: true when Read is 0, false otherwise.
        if(msg.Chat.Sender == chatingPlayerAccount)
        {
            UpdateUnreadState(chatingPlayerAccount, msg.Chat.Read == 0);
        }
        // An incoming message from someone who is neither a friend nor already a temporary friend
        // adds that player once to m_tempFriendList, using the ShowInfo carried by the message.
        if (msg.Chat.Sender == chatingPlayerAccount 
            && FindFriend(chatingPlayerAccount) == null
            && FindTempFriend(chatingPlayerAccount) == null)
        {
            FriendInfo info = new FriendInfo();
            info.FriendId = chatingPlayerAccount;
            info.ShowInfo = msg.ShowInfo;
            m_tempFriendList.Add(info);     // 添加临时好友，在聊天面板显示出来
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialRefreshFriendInfo);
        }
    }
    #endregion
    #region 好友相关
    /// <summary>
    /// 通过账号添加好友
    /// </summary>
    /// <param name="account"></param>
    public void AddFriendByAccount(long account)
    {
        // Checked locally first, so no request is sent for someone already in the friend list.
        if (FindFriend(account) != null)
        {
            MessageBox.ShowMessage("提示", "对方已经是你好友了", MessageBoxButtonChoice.Ok, null, null);
            return;
        }
        ReqAddFriendMessage message = new ReqAddFriendMessage();
        message.FriendId = account;
        Networker.Instance.SendMessage(message, message.GetId());
    }
    /// <summary>
    /// 通过玩家昵称添加好友
    /// </summary>
    /// <param name="name"></param>
    public void AddFriendByName(string name)
    {
        // The friend-name check runs before the empty-name and own-name checks, and each failed
        // check shows a message box and returns without sending.
        if (FindFriendByName(name) != null)
        {
            MessageBox.ShowMessage("提示", "对方已经是你好友了", MessageBoxButtonChoice.Ok, null, null);
            return;
        }
        if (name == string.Empty)
        {
            MessageBox.ShowMessage("提示", "请输入你要添加的好友名称", MessageBoxButtonChoice.Ok, null, null);
            return;
        }
        if (name == Player.名称)
        {
            MessageBox.ShowMessage("提示", "不能添加自己为好友", MessageBoxButtonChoice.Ok, null, null);
            return;
        }
        ReqAddFriendByNameMessage message = new ReqAddFriendByNameMessage();
        message.FriendName = name;
        Networker.Instance.SendMessage(message, message.GetId());
    }
    public void DelFriend(long account)
    {
        ReqDelFriendMessage message = new ReqDelFriendMessage();
        message.FriendId = account;
        Networker.Instance.SendMessage(message, message.GetId());
    }

    /// <summary>
    /// Builds a new list each call; an account with no history gives an empty list. Only chat
    /// entries from the index are resolved through m_friendChatHistory.
    /// </summary>
    public System.Collections.Generic.List<ClientChatInfo> GetFriendChatList(long account)
    {
        System.Collections.Generic.List<ClientChatInfo> chatLogList = new System.Collections.Generic.List<ClientChatInfo>();
        if(!m_friendSocialMsgHistory.ContainsKey(account))
        {
            return chatLogList;
        }
        Map<long, SocialMsgType> temp = m_friendSocialMsgHistory[account];
        foreach (var msg in temp)
        {
            if (msg.Value == SocialMsgType.SocialMsgChat)
            {
                chatLogList.Add(m_friendChatHistory[msg.Key]);
            }
        }
        return chatLogList;
    }

    /// <summary>
    /// 客户端聊天收到推送,在添加时强制删除一条旧消息
    /// </summary>
    /// <param name="msg"></param>
    public void OnReceiveChatMsg(ResChatMessage msg)
    {
        string replaceKeyWord = string.Empty;
        // The content is filtered in place before it is stored or broadcast; the replaced keyword
        // output is not used.
        msg.Chat.Chat.Content = WordFilter.ReplaceKeyWords(msg.Chat.Chat.Content, out replaceKeyWord);
        if (msg.Chat.Chat.ChatType == (int)SocialSystem.ChatTypeEnum.ChatType_World)
        {
            AddWorldMsg(msg.Chat);
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialReceiveWorldMsg, msg.Chat);
        }
        else if (msg.Chat.Chat.ChatType == (int)SocialSystem.ChatTypeEnum.ChatType_Private)
        {
            // The message is stored before the event fires, so listeners that read history through
            // GetFriendChatList already see it.
            AddFriendMsg(msg.Chat);
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialReceiveFriendMsg, msg.Chat);
            // The red point is shown only while the social panel is hidden.
            if (!GameMain.Instance.isSocilaVisible())
            {
                GameMain.Instance.showSocilaRedPoint(true);
            }
        }
        else if (msg.Chat.Chat.ChatType == (int)SocialSystem.ChatTypeEnum.ChatType_PVP)
        {
            // PVP chat is only broadcast with sender and content; it is not kept in any history.
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialReceivePVPMsg, msg.Chat.Chat.Sender, msg.Chat.Chat.Content);
        }
    }
    public void OnFriendChatHistory(ResChatsMessage msg)
    {
        // Each message in a history batch goes through the same path as a live private message,
        // including unread flags and temporary friends.
        for (int index = 0; index < msg.Chats.Count; ++index)
        {
            AddFriendMsg(msg.Chats[index]);
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialReceiveFriendMsg, msg.Chats[index]);
        }
        // The red point is checked once after the whole batch, and only if some account is still
        // unread.
        if(!GameMain.Instance.isSocilaVisible() && isHaveUnread())
        {
            GameMain.Instance.showSocilaRedPoint(true);
        }
    }

    public FriendInfo FindFriend(long account)
    {
        if(!Player.PlayerData.好友列表.ContainsKey(account))
        {
            return null;
        }
        return Player.PlayerData.好友列表[account];
    }
    /// <summary>
    /// A linear scan that returns the first friend whose ShowInfo.Name matches, or null.
    /// </summary>
    public FriendInfo FindFriendByName(string name)
    {
        foreach(var friend in Player.PlayerData.好友列表)
        {
            if(friend.Value.ShowInfo.Name == name)
            {
                return friend.Value;
            }
        }
        return null;
    }
    public FriendInfo FindTempFriend(long account)
    {
        for (int index = 0; index < m_tempFriendList.Count; ++index)
        {
            if (m_tempFriendList[index].FriendId == account)
            {
                return m_tempFriendList[index];
            }
        }
        return null;
    }
    /// <summary>
    /// 从玩家数据的好友列表返回数据
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.List<FriendInfo> GetFriendList()
    {
        System.Collections.Generic.List<FriendInfo> friendList = new System.Collections.Generic.List<FriendInfo>();
        foreach(var friend in Player.PlayerData.好友列表)
        {
            friendList.Add(friend.Value);
        }
        return friendList;
    }
    /// <summary>
    /// Returns the live list itself, so a caller that changes it changes this system's state.
    /// </summary>
    public System.Collections.Generic.List<FriendInfo> GetTempFriendList()
    {
        return m_tempFriendList;
    }
    /// <summary>
    /// 删除聊天界面的临时好友
    /// </summary>
    /// <param name="account"></param>
    public void DelTempFriend(long account)
    {
        for (int index = 0; index < m_tempFriendList.Count; ++index)
        {
            if (m_tempFriendList[index].FriendId == account)
            {
                m_tempFriendList.RemoveAt(index);
            }
        }
    }
    #endregion

#endregion
#region 3 挑战相关

    /// <summary>
    /// World challenges share the cap and the eviction order with world chats, keyed by
    /// ChallengeId.
    /// </summary>
    private void AddChallengeMsg(ClientChallengeInfo challengeInfo)
    {
        if (m_worldSocialMsgHistory.Count >= m_worldMaxMsgCount)
        {
            RemoveOldWorldMsg();
        }
        m_worldSocialMsgHistory[challengeInfo.Challenge.ChallengeId] = SocialMsgType.SocialMsgChallenge;
        m_worldChallengeHistory[challengeInfo.Challenge.ChallengeId] = challengeInfo;
    }
    private void UpdateChallengeMsg(ClientChallengeInfo challengeInfo)
    {
        // A challenge update with no stored request logs an error and is then added as a new
        // entry, so a missed request still ends up in the history.
        if (m_worldChallengeHistory.ContainsKey(challengeInfo.Challenge.ChallengeId))
        {
            m_worldChallengeHistory[challengeInfo.Challenge.ChallengeId] = challengeInfo;
        }
        else
        {
            FLogger.LogError("UpdateChallengeMsg can not find ChallengeID = " + challengeInfo.Challenge.ChallengeId);
            AddChallengeMsg(challengeInfo);
        }
    }
    
    /// <summary>
    /// Returns -1 when no fight result has been recorded for the id.
    /// </summary>
    public int getChallengeResult(long challengeID)
    {
        if(m_challengeWinerMap.ContainsKey(challengeID))
        {
            return m_challengeWinerMap[challengeID];
        }
        return -1;
    }
#endregion
#region 4 协议处理 （好友）
    /// <summary>
    /// Member names are used as text: OnAddFriendResult turns the numeric Reason into a message key
    /// through ToString.
    /// </summary>
    private enum 添加好友结果
    {
        成功=0, 不能添加自己=1, 已是好友=2, 好友已满=3, 找不到该玩家=4,名字错误 = 5
    }
    public void OnAddFriendResult(ResAddFriendMessage msg)
    {
        if(msg.Reason != 0)
        {
            // Reason 3 gives the key "添加好友提示_好友已满"; a Reason outside 0 to 5 has no member, so
            // ToString yields the number, for example "添加好友提示_7".
            MessageTipControl.ShowMessage("添加好友提示_" + ((添加好友结果)msg.Reason).ToString());
            FLogger.LogError("OnAddFriendResult error = " + msg.Reason.ToString());
            return;
        }
        FriendInfo info = new FriendInfo();
        info = msg.Friend;

        // An existing entry is kept as it is on this path, while OnFriendInfo and
        // OnFriendInfoChange overwrite it.
        if (!Player.PlayerData.好友列表.ContainsKey(info.FriendId))
        {
            Player.PlayerData.好友列表.Add(info.FriendId, info);
        }
        // A player who becomes a friend stops appearing as a temporary friend.
        if (FindTempFriend(info.FriendId) != null)
        {
            DelTempFriend(info.FriendId);
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialRefreshFriendInfo);
        MessageTipControl.ShowMessage("添加好友成功");
    }
    public void OnFriendInfo(ResFriendsMessage msg)
    {
        // Each incoming friend is inserted or overwrites the stored entry; friends missing from
        // the message stay in the list.
        for (int index = 0; index < msg.Friends.Count; ++index)
        {
            FriendInfo info = new FriendInfo();
            info = msg.Friends[index];
            if (!Player.PlayerData.好友列表.ContainsKey(info.FriendId))
            {
                Player.PlayerData.好友列表.Add(info.FriendId, info);
            }
            else
            {
                Player.PlayerData.好友列表[info.FriendId] = info;
            }
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialRefreshFriendInfo);
    }
    public void OnFriendInfoChange(ResFriendInfoMessage msg)
    {
        FriendInfo info = new FriendInfo();
        info = msg.Friend;

        if (!Player.PlayerData.好友列表.ContainsKey(info.FriendId))
        {
            Player.PlayerData.好友列表.Add(info.FriendId, info);
        }
        else
        {
            Player.PlayerData.好友列表[info.FriendId] = info;
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialRefreshFriendInfo);
    }
    public void OnDelFriend(ResDelFriendMessage msg)
    {
        // Both refresh events and the tip fire even when the id was not in the list.
        if (Player.PlayerData.好友列表.ContainsKey(msg.FriendId))
        {
            Player.PlayerData.好友列表.Remove(msg.FriendId);
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialRefreshFriendInfo);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialDelFriend);
        MessageTipControl.ShowMessage("删除好友成功");
    }
    #endregion
#region 5 协议处理 （挑战）
    public void OnChallengeRequest(ResChallengeMessage msg)
    {
       // Only world challenges go into the history, but the request event is broadcast for both
       // types.
       if( msg.Challenge.Challenge.ChallengeType == (int)ChallengeTypeEnum.ChallengeType_World)
       {
           AddChallengeMsg(msg.Challenge);
       }
        Singleton<EventManager>.Instance.Broadcast<ClientChallengeInfo, ChallengeStateEnum>(UIEventDefine.UISocialReceiveChallenge, msg.Challenge, ChallengeStateEnum.ChallengeStateRequest);
        // The cooldown starts when the server echoes a challenge the local player sent, not when
        // SendChallengeMsg is called.
        if(msg.Challenge.Challenge.Sender.PlayerId == Player.PlayerData.PlayerId)
        {
            m_challengeCD = m_challengeMaxCDTime;
        }
        FLogger.Log("OnChallengeRequest receive msg:");
    }
    public void OnChallengeAccept(ResChallengeResultMessage msg)
    {
        if (msg.Challenge.Challenge.ChallengeType == (int)ChallengeTypeEnum.ChallengeType_World)
        {
            UpdateChallengeMsg(msg.Challenge);
        }
        Singleton<EventManager>.Instance.Broadcast<ClientChallengeInfo, ChallengeStateEnum>(UIEventDefine.UISocialReceiveChallenge, msg.Challenge, ChallengeStateEnum.ChallengeStateAccepted);
        FLogger.Log("OnChallengeAccept receive msg State = :");
    }
    public void OnChallengeError(ResChallengeErrorMessage msg)
    {
        // Reasons 2 to 10 map to tip keys; any other reason is only logged.
        switch(msg.Reason)       
        {
        case 2://2：套牌不合法
                MessageTipControl.ShowMessage("对战提示_套牌不合法");
                break;
            case 3: //3：没有该玩家
                MessageTipControl.ShowMessage("对战提示_没有该玩家");
                break;
            case 4: //4：挑战者已经在挑战中
                MessageTipControl.ShowMessage("对战提示_挑战者已经在挑战中");
                break;
            case 5://5：被挑战者已经在挑战中
                MessageTipControl.ShowMessage("对战提示_被挑战者已经在挑战中");
                break;
            case 6://6：被挑战者已经在被挑战中
                MessageTipControl.ShowMessage("对战提示_被挑战者已经在被挑战中");
                break;
            case 7://7：对方不在线
                MessageTipControl.ShowMessage("对战提示_对方不在线");
                break;
            case 8://8：战斗已经开始
                MessageTipControl.ShowMessage("对战提示_战斗已经开始");
                break;
            case 9://9：挑战已经取消
                MessageTipControl.ShowMessage("对战提示_挑战已经取消");
                break;
            case 10://10：错误的被挑战者
                MessageTipControl.ShowMessage("对战提示_错误的被挑战者");
                break;
        }
        FLogger.LogError("ResChallengeErrorMessage error = " + msg.Reason.ToString()+ " State = " + msg.State.ToString());
    }
    public void OnRespondsChallengeError(ResRespondsChallengeErrorMessage msg)
    {
        // Reasons 1 to 3 map to tip keys; any other reason is only logged.
        switch(msg.Reason)
        {
            case 1://状态错误
                MessageTipControl.ShowMessage("对战提示_状态错误");
                break;
            case 2://套牌不合法
                MessageTipControl.ShowMessage("对战提示_套牌不合法");
                break;
            case 3: //没有该玩家
                MessageTipControl.ShowMessage("对战提示_没有该玩家");
                break;
        }
        FLogger.LogError("ResRespondsChallengeErrorMessage error = " + msg.Reason.ToString() + " State = " + msg.State.ToString());
    }
    /// <summary>
    /// A timeout reuses the cancel event with the challenge id and leaves the stored history
    /// unchanged.
    /// </summary>
    public void OnChallengeTimeOut(ResChallengeOverdueMessage msg)
    {
        Singleton<EventManager>.Instance.Broadcast<long>(UIEventDefine.UISocialCancelChallenge, msg.Challenge.Challenge.ChallengeId);
        FLogger.Log("OnChallengeTimeOut receive msg:");
        MessageTipControl.ShowMessage("对战提示_超时");
    }
    public void OnChallengeFightResult(ResChallengeFightResultMessage msg)
    {
        if (msg.Challenge.Challenge.ChallengeType == (int)ChallengeTypeEnum.ChallengeType_World)
        {
            UpdateChallengeMsg(msg.Challenge);
        }
        // The winner is recorded for every challenge type, even those not kept in the world
        // history.
        m_challengeWinerMap[msg.Challenge.Challenge.ChallengeId] = msg.Winner;
        Singleton<EventManager>.Instance.Broadcast<ClientChallengeInfo, ChallengeStateEnum>(UIEventDefine.UISocialReceiveChallenge, msg.Challenge, ChallengeStateEnum.ChallengeStateOver);
        FLogger.Log("OnChallengeFightResult receive msg:");
    }
    public void OnChallengeCancel(ResCancelChallengeMessage msg)
    {
        // The two checks are independent, so the tip depends on whether the local player sent or
        // received the challenge.
        if (msg.Challenge.Challenge.Sender.PlayerId == Player.PlayerData.PlayerId )
        {
            MessageTipControl.ShowMessage("对战提示_挑战主动取消");
        }
        if(msg.Challenge.Challenge.Receiver.PlayerId == Player.PlayerData.PlayerId)
        {
            MessageTipControl.ShowMessage("对战提示_挑战被取消");
        }
        Singleton<EventManager>.Instance.Broadcast<long>(UIEventDefine.UISocialCancelChallenge , msg.Challenge.Challenge.ChallengeId);
        FLogger.Log("OnChallengeCancel receive msg:");
    }
    public void OnChallengeRefuse(ResRefuseChallengeMessage msg)
    {
        if (msg.Challenge.Challenge.Sender.PlayerId == Player.PlayerData.PlayerId)
        {
            MessageTipControl.ShowMessage("对战提示_挑战被拒绝");
        }
        if (msg.Challenge.Challenge.Receiver.PlayerId == Player.PlayerData.PlayerId)
        {
            MessageTipControl.ShowMessage("对战提示_挑战主动拒绝");
        }
        Singleton<EventManager>.Instance.Broadcast<long>(UIEventDefine.UISocialCancelChallenge , msg.Challenge.Challenge.ChallengeId);
        FLogger.Log("OnChallengeRefuse receive msg:");
    }
    #endregion
}
