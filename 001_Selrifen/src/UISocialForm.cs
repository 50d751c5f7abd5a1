/*
 * Hosts the social window, with world and friend chat pages, chat input, an expression picker and
 * challenge buttons. Awake builds the world and friend sub-forms, wires the buttons and subscribes
 * to social events, and OnDestroy removes those subscriptions. The page held in m_selectPage
 * decides where sends, challenges and cancellations go, and which of the challenge and cancel
 * buttons is shown. Per-page chat cooldowns live in two flags that a timed coroutine sets back to
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISocialForm : MonoBehaviour
{
    public Button m_worldBtn;
    public Button m_friendBtn;
    public Button m_guildBtn;
    public Button m_challengeBtn;
    public Button m_sendBtn;
    public Button m_expressionBtn;

    public Button m_cancelChallengeBtn;

    public GameObject m_worldChatPanel;
    public GameObject m_friendChatPanel;
    public GameObject m_friendRedPoint;
    public InputField m_inputText;
    public GameObject m_expressionUINode;
    public TweenPosition posAnima;
    public Button m_closeBtn;
    public Button m_maskBtn;
    /// <summary>
    /// The world and friend sub-forms are created in Awake, while the expression form stays null
    /// until ShowExpression first runs.
    /// </summary>
    private UIFriendForm m_friendForm;
    private UIWorldForm m_worldForm;
    private UIExpressionForm m_expressionFrom;
    /// <summary>
    /// Only the world or friend page is ever stored here, because ShowChatPage returns before
    /// assigning the guild page.
    /// </summary>
    private SocialSystem.SocialPageEum m_selectPage = SocialSystem.SocialPageEum.SocialPageWorld;
    /// <summary>
    /// Per-page chat cooldown flags: set false on a send, and set true again by ChatCDTime or
    /// OnEnable.
    /// </summary>
    private bool m_canWordlChat = true;
    private bool m_canFriendChat = true;

    private void Awake()
    {
        GameObject friendFormPrefab = CustomResources.GetPrefabByName("UI/Social/UIFriendForm");
        GameObject friendFormObj = Object.Instantiate(friendFormPrefab);
        friendFormObj.transform.parent = m_friendChatPanel.transform;
        friendFormObj.transform.localPosition = Vector3.zero;
        friendFormObj.transform.localScale = Vector3.one;
        m_friendForm = friendFormObj.GetComponent<UIFriendForm>();
        // The friend form reports unread state through this callback, so the tab and main-UI red
        // points stay in step.
        m_friendForm.FriendRedPointCall = ShowFriendRedPoint;

        GameObject worldFormPrefab = CustomResources.GetPrefabByName("UI/Social/UIWorldForm");
        GameObject worldFormObj = Object.Instantiate(worldFormPrefab);
        worldFormObj.transform.SetParent(m_worldChatPanel.transform);
        worldFormObj.transform.localPosition = Vector3.zero;
        worldFormObj.transform.localScale = Vector3.one;
        m_worldForm = worldFormObj.GetComponent<UIWorldForm>();

        // Tab buttons only switch pages; choosing guild shows a notice and leaves the current page
        // selected.
        m_worldBtn.onClick.AddListener(() => { ShowChatPage(SocialSystem.SocialPageEum.SocialPageWorld); });
        m_friendBtn.onClick.AddListener(() => { ShowChatPage(SocialSystem.SocialPageEum.SocialPageFriend); });
        m_guildBtn.onClick.AddListener(() => { ShowChatPage(SocialSystem.SocialPageEum.SocialPageGuild); });
        //挑战
        m_challengeBtn.onClick.AddListener(Challenge);
        //取消挑战
        m_cancelChallengeBtn.onClick.AddListener(CancelChallenge);
        // 发送聊天消息
        m_sendBtn.onClick.AddListener(SendChatText);
        // 表情
        m_expressionBtn.onClick.AddListener(ShowExpression);
        m_closeBtn.onClick.AddListener(Hide);
        m_maskBtn.onClick.AddListener(Hide);

        // 注册聊天事件
        Singleton<EventManager>.Instance.RegisterEventHandle<ClientChatInfo>((System.Enum)UIEventDefine.UISocialReceiveWorldMsg, OnReceiveWorldMsg);

        // 注册聊天事件
        Singleton<EventManager>.Instance.RegisterEventHandle<ClientChatInfo>((System.Enum)UIEventDefine.UISocialReceiveFriendMsg, OnReceiveFriendMsg);

        // 注册好友信息刷新
        Singleton<EventManager>.Instance.RegisterEventHandle((System.Enum)UIEventDefine.UISocialRefreshFriendInfo, m_friendForm.RefreshFriendItem);

        //删除好友
        Singleton<EventManager>.Instance.RegisterEventHandle((System.Enum)UIEventDefine.UISocialDelFriend, OnDelFriend);

        // 注册挑战消息返回
        Singleton<EventManager>.Instance.RegisterEventHandle<ClientChallengeInfo, SocialSystem.ChallengeStateEnum>((System.Enum)UIEventDefine.UISocialReceiveChallenge, UpdateChallengeState);

        //注册取消挑战
        Singleton<EventManager>.Instance.RegisterEventHandle<long>((System.Enum)UIEventDefine.UISocialCancelChallenge, OnChallengeCancel);

        // Awake ends with the window hidden and the red point off; the window is opened through
        // Show.
        posAnima.enabled = false;
        m_friendRedPoint.SetActive(false);
        gameObject.SetActive(false);
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnEnable()
    {
        // Reopening clears both cooldown flags. Coroutines started by this component stop when its
        // object is deactivated, and would otherwise leave a flag false.
        ShowFriendRedPoint(GameCenter.socialSystem.isHaveUnread());
        m_canWordlChat = true;
        m_canFriendChat = true;
    }

    public void Show(SocialSystem.SocialPageEum page = SocialSystem.SocialPageEum.SocialPageWorld)
    {
        // If page is guild, ShowChatPage returns early and the window opens on the previously
        // selected page.
        UITool.RegisterCurrentForm(Hide);
        ShowChatPage(page);
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
        // Hiding also sends a cancel for the current page's own challenge; the ID sent is 0 when
        // none is pending.
        CancelChallenge();
        GameMain.Instance.ShowMainUIAnima(true);
    }

    public void ShowChatPage(SocialSystem.SocialPageEum page)
    {
        if (page == SocialSystem.SocialPageEum.SocialPageGuild)
        {
            MessageBox.ShowMessage("提示", "暂未开放敬请期待", MessageBoxButtonChoice.Ok);
            return;
        }
        m_selectPage = page;
        m_worldChatPanel.SetActive(page == SocialSystem.SocialPageEum.SocialPageWorld);
        m_friendChatPanel.SetActive(page == SocialSystem.SocialPageEum.SocialPageFriend);
        // Each tab button has a child named pressDown that marks the selected tab. Renaming it in
        // the prefab makes Find return null here.
        m_worldBtn.transform.Find("pressDown").gameObject.SetActive(page == SocialSystem.SocialPageEum.SocialPageWorld);
        m_friendBtn.transform.Find("pressDown").gameObject.SetActive(page == SocialSystem.SocialPageEum.SocialPageFriend);

        // The world page never shows the challenge or cancel buttons. On the friend page exactly
        // one of them shows: challenge while SelfChallengeID is 0, and cancel while the player's
        // own challenge is pending.
        if (page == SocialSystem.SocialPageEum.SocialPageWorld)
        {
            m_challengeBtn.gameObject.SetActive(false);
            m_cancelChallengeBtn.gameObject.SetActive(false);
        }
        else if (page == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            m_friendForm.RefreshFriendItem();
            m_challengeBtn.gameObject.SetActive(m_friendForm.SelfChallengeID == 0);
            m_cancelChallengeBtn.gameObject.SetActive(m_friendForm.SelfChallengeID != 0);
        }
    }

    /// <summary>
    /// 挑战
    /// </summary>
    private void Challenge()
    {
        // Checks run in order: cooldown first, then, on the friend page only, a non-empty friend
        // list, a selected account (0 means none) and that the selection is still a friend. The
        // world page skips the friend checks.
        if (GameCenter.socialSystem.ChallengeCD > 0)
        {
            MessageTipControl.ShowMessage("对战请求冷却中");
            return;
        }

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend && GameCenter.socialSystem.GetFriendList().Count <= 0)
        {
            MessageTipControl.ShowMessage("请先添加好友");
            return;
        }

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend && m_friendForm.SelectAccount == 0)
        {
            MessageTipControl.ShowMessage("请选择你要挑战的好友");
            return;
        }

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend && GameCenter.socialSystem.FindFriend(m_friendForm.SelectAccount) == null)
        {
            MessageTipControl.ShowMessage("对方不是你好友不能挑战");
            return;
        }

        // If the deck list's hide toggle is already on, the challenge is sent at once. Otherwise
        // the deck list opens with ChallengeDeck as its callback and the toggle is turned on.
        if (DeckSelect.Instance != null && DeckSelect.Instance.m_hideToggle.isOn == true)
        {
            ChallengeDeck();
        }
        else
        {
            GameMain.Instance.ShowDeckList(GameMain.Instance.GameMainCanvasObj.transform, ChallengeDeck);
            DeckSelect.Instance.setHideToggle(true);
        }
    }

    /// <summary>
    /// Takes the ID only from the current page's form, so a pending challenge on the other page is
    /// not cancelled here.
    /// </summary>
    private void CancelChallenge()
    {
        long challengeID = 0;

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageWorld)
        {
            challengeID = m_worldForm.SelfChallengeID;
        }
        else if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            challengeID = m_friendForm.SelfChallengeID;
        }

        GameCenter.socialSystem.SendCancelChallengeMsg(challengeID);
    }

    private void ChallengeDeck()
    {
        // The world page sends 0 as the target account, and the friend page sends the selected
        // friend's account.
        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageWorld)
        {
            GameCenter.socialSystem.SendChallengeMsg(0);
        }
        else if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            GameCenter.socialSystem.SendChallengeMsg(m_friendForm.SelectAccount);
        }
    }

    /// <summary>
    /// 挑战取消
    /// </summary>
    /// <param name="challengeID">玩家挑战ID</param>
    private void OnChallengeCancel(long challengeID)
    {
        // A cancel goes to the friend form if the ID is its own challenge or one it holds, and to
        // the world form otherwise. The buttons are then reset with the same rule as ShowChatPage.
        if (m_friendForm.SelfChallengeID == challengeID || m_friendForm.HasChallenge(challengeID))
        {
            m_friendForm.OnChallengeCancel(challengeID);
        }
        else
        {
            m_worldForm.OnChallengeCancel(challengeID);
        }

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageWorld)
        {
            m_challengeBtn.gameObject.SetActive(false);
            m_cancelChallengeBtn.gameObject.SetActive(false);
        }
        else if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            m_challengeBtn.gameObject.SetActive(m_friendForm.SelfChallengeID == 0);
            m_cancelChallengeBtn.gameObject.SetActive(m_friendForm.SelfChallengeID != 0);
        }
    }

    /// <summary>
    /// 更新挑战信息
    /// </summary>
    /// <param name="challengeInfo">挑战消息</param>
    /// <param name="state">挑战状态</param>
    private void UpdateChallengeState(ClientChallengeInfo challengeInfo, SocialSystem.ChallengeStateEnum state)
    {
        // ChallengeType 1 goes to the world form and 2 to the friend form. Any other type updates
        // neither form, but the buttons are still refreshed.
        if (challengeInfo.Challenge.ChallengeType == 1)
        {
            m_worldForm.AddChallengeMsg(challengeInfo, state);
        }
        else if (challengeInfo.Challenge.ChallengeType == 2)
        {
            m_friendForm.UpdateChallengeMsg(challengeInfo, state);
        }

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageWorld)
        {
            m_challengeBtn.gameObject.SetActive(false);
            m_cancelChallengeBtn.gameObject.SetActive(false);
        }
        else if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            m_challengeBtn.gameObject.SetActive(m_friendForm.SelfChallengeID == 0);
            m_cancelChallengeBtn.gameObject.SetActive(m_friendForm.SelfChallengeID != 0);
        }
    }

    /// <summary>
    /// 发送聊天消息
    /// </summary>
    /// <param name="content">聊天内容</param>
    private bool SendChatMsg(string content)
    {
        // Returns true only when a message was sent, so callers clear their input only then. An
        // empty string is rejected without a notice.
        if (content == string.Empty)
        {
            return false;
        }

        // Cooldowns are kept per page: a world send blocks world chat for 5 seconds and a friend
        // send blocks friend chat for 2 seconds, each independently of the other.
        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageWorld && m_canWordlChat == false)
        {
            MessageTipControl.ShowMessage("聊天冷却中");
            return false;
        }

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend && m_canFriendChat == false)
        {
            MessageTipControl.ShowMessage("聊天冷却中");
            return false;
        }

        long account = 0;

        SocialSystem.ChatTypeEnum chatType = SocialSystem.ChatTypeEnum.ChatType_World;

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            if (m_friendForm.SelectAccount == 0)
            {
                MessageTipControl.ShowMessage("请选择你要私聊的玩家");
                return false;
            }

            chatType = SocialSystem.ChatTypeEnum.ChatType_Private;
            // The flag is set only after the selection check passes, so a rejected send starts no
            // cooldown.
            m_canFriendChat = false;
        }
        else if (m_selectPage == SocialSystem.SocialPageEum.SocialPageWorld)
        {
            chatType = SocialSystem.ChatTypeEnum.ChatType_World;
            m_canWordlChat = false;
        }

        if (m_selectPage == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            account = m_friendForm.SelectAccount;
        }
        
        GameCenter.socialSystem.SendChatMsg(chatType, account, content);
        // The coroutine is started by name, so renaming ChatCDTime breaks the cooldown reset
        // without a compile error. The page passed is the one just used.
        StartCoroutine("ChatCDTime", m_selectPage);
        return true;
    }

    //聊天文本
    private void SendChatText()
    {
        if (SendChatMsg(m_inputText.text))
        {
            m_inputText.text = string.Empty;
        m_inputText.textComponent.text = string.Empty;
        }
    }

    //表情
    private void SendChatExpression(string expression)
    {
        if (SendChatMsg(expression))
        {
            // The picker closes only after a successful send; on cooldown or with no selection it
            // stays open.
            m_expressionFrom.gameObject.SetActive(false);
        }
    }

    private IEnumerator ChatCDTime(SocialSystem.SocialPageEum page)
    {
        if (page == SocialSystem.SocialPageEum.SocialPageWorld)
        {
            // Example: a world message at t = 0 sets m_canWordlChat to false, and it becomes true
            // at t = 5. If the window was hidden in between, OnEnable clears it instead.
            yield return new WaitForSeconds(5.0f);
            m_canWordlChat = true;
        }
        else if (page == SocialSystem.SocialPageEum.SocialPageFriend)
        {
            yield return new WaitForSeconds(2.0f);
            m_canFriendChat = true;
        }
    }

    //显示表情
    private void ShowExpression()
    {
        // The expression form is built on first open, placed at a fixed offset under
        // m_expressionUINode, and reused afterwards.
        if (m_expressionFrom == null)
        {
            GameObject expressionFormPrefab = CustomResources.GetPrefabByName("UI/Social/UIExpressionForm");
            GameObject expressionFormObj = Object.Instantiate(expressionFormPrefab);
            expressionFormObj.transform.parent = m_expressionUINode.transform;
            expressionFormObj.transform.localPosition = new Vector3(-146, 162, 0);
            expressionFormObj.transform.localScale = Vector3.one;
            m_expressionFrom = expressionFormObj.GetComponent<UIExpressionForm>();
            m_expressionFrom.m_sendExpressionCall = SendChatExpression;
        }

        m_expressionFrom.gameObject.SetActive(true);
    }

    /// <summary>
    /// 添加剧数据
    /// </summary>
    /// <param name="msg"></param>
    private void AddChatData(ClientChatInfo msg, SocialSystem.ChatTypeEnum chatType)
    {
        if (chatType == SocialSystem.ChatTypeEnum.ChatType_World)
        {
            m_worldForm.AddSocialItem(msg);
        }
        else if (chatType == SocialSystem.ChatTypeEnum.ChatType_Private)
        {
            m_friendForm.AddSocialItem(msg, true);

            // A private message lights the red point unless the friend page is selected and the
            // social window is visible.
            if (m_selectPage != SocialSystem.SocialPageEum.SocialPageFriend || !GameMain.Instance.isSocilaVisible())
            {
                ShowFriendRedPoint(true);
            }
        }
    }

    private void OnReceiveWorldMsg(ClientChatInfo Msg)
    {
        AddChatData(Msg, SocialSystem.ChatTypeEnum.ChatType_World);
    }

    private void OnReceiveFriendMsg(ClientChatInfo Msg)
    {
        AddChatData(Msg, SocialSystem.ChatTypeEnum.ChatType_Private);
    }

    private void OnDelFriend()
    {
        // After a friend is deleted, the selection is reset to 0, the no-selection value the other
        // checks test for.
        m_friendForm.onSelectFriend(0);
    }

    public void ShowFriendRedPoint(bool isShow)
    {
        // Sets both the friend tab's red point and the one on the main UI.
        m_friendRedPoint.SetActive(isShow);
        GameMain.Instance.showSocilaRedPoint(isShow);
    }

    /// <summary>
    /// Removes exactly the handlers added in Awake. Each must match its registration's event and
    /// delegate, including m_friendForm.RefreshFriendItem, which needs m_friendForm still set.
    /// </summary>
    private void OnDestroy()
    {
        // 注销聊天事件
        Singleton<EventManager>.Instance.UnRegisterEventHandle<ClientChatInfo>((System.Enum)UIEventDefine.UISocialReceiveWorldMsg, OnReceiveWorldMsg);

        // 注销聊天事件
        Singleton<EventManager>.Instance.UnRegisterEventHandle<ClientChatInfo>((System.Enum)UIEventDefine.UISocialReceiveFriendMsg, OnReceiveFriendMsg);

        // 注销好友信息刷新
        Singleton<EventManager>.Instance.UnRegisterEventHandle((System.Enum)UIEventDefine.UISocialRefreshFriendInfo, m_friendForm.RefreshFriendItem);

        //删除好友
        Singleton<EventManager>.Instance.UnRegisterEventHandle((System.Enum)UIEventDefine.UISocialDelFriend, OnDelFriend);

        // 注销挑战消息返回
        Singleton<EventManager>.Instance.UnRegisterEventHandle<ClientChallengeInfo, SocialSystem.ChallengeStateEnum>((System.Enum)UIEventDefine.UISocialReceiveChallenge, UpdateChallengeState);

        //注销取消挑战
        Singleton<EventManager>.Instance.UnRegisterEventHandle<long>((System.Enum)UIEventDefine.UISocialCancelChallenge, OnChallengeCancel);
    }
}
