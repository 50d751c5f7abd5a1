/*
 * Shows the world chat list: chat messages and challenge cards are instantiated as children of
 * m_chatScrollView, each named after its chat or challenge ID. Once the list holds
 * SocialSystem.m_worldMaxMsgCount children, the oldest is destroyed before a new one is added.
 * Challenge cards are tracked by ID, so a newer state replaces the older card, and SelfChallengeID
 * records the player's own pending world challenge. Every frame, the content is repositioned when
 * its height changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWorldForm : MonoBehaviour
{
    public Transform m_chatScrollView;
    public long SelfChallengeID { get; set; }

    private GameObject m_chatItem_text1;
    private GameObject m_chatItem_text2;
    private GameObject m_chatItem_expression1;
    private GameObject m_chatItem_expression2;
    private GameObject m_challengeItem;
    private int m_chatItemCount = 0;
    /// <summary>
    /// The content height seen last time, compared in updatePosition to detect a change.
    /// </summary>
    private float m_chatHeight = 0;

    /// <summary>
    /// Maps a challenge ID to its current card; a null value means the card was destroyed by
    /// eviction or cancel.
    /// </summary>
    private Map<long, GameObject> m_challengeObjMap = new Map<long,GameObject>();

    private void Awake()
    {
        SelfChallengeID = 0;
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        updatePosition();
    }

    private void AddWorldChatData(ClientChatInfo msg)
    {

    }

    private void DestoryOldObj()
    {
        // Removes child 0, the oldest entry, and parses its name as a long, which relies on every
        // child having a numeric name. Destroy takes effect at the end of the frame, so childCount
        // does not drop at once.
        if (m_chatScrollView.childCount >= SocialSystem.m_worldMaxMsgCount)
        {
            GameObject go = m_chatScrollView.GetChild(0).gameObject;
            long key = System.Convert.ToInt64(go.name);
            // Chat IDs and challenge IDs are looked up in the same map, so only a name matching a
            // tracked challenge clears an entry.
            if (m_challengeObjMap.ContainsKey(key)) {
                m_challengeObjMap[key] = null;
            }
            Destroy(go);
        }
    }

    public void AddSocialItem(ClientChatInfo msg)
    {
        GameObject obj = null;
        // Content starting with '&' is an expression and other content is text. The player's own
        // messages use the variant 1 prefabs and others use variant 2, each loaded once and
        // cached.
        if (msg.Chat.Content.Length > 0 && msg.Chat.Content[0] == '&')
        {
            if (msg.Chat.Sender == Player.PlayerData.PlayerId)
            {
                m_chatItem_expression1 = m_chatItem_expression1 == null ? CustomResources.GetPrefabByName("UI/Social/ChatItemExpression1") : m_chatItem_expression1;
                obj = Instantiate(m_chatItem_expression1);
            }
            else
            {
                m_chatItem_expression2 = m_chatItem_expression2 == null ? CustomResources.GetPrefabByName("UI/Social/ChatItemExpression2") : m_chatItem_expression2;
                obj = Instantiate(m_chatItem_expression2);
            }

            ChatItemExpression itemExpression = obj.GetComponent<ChatItemExpression>();
            itemExpression.SetChatData(msg);
        }
        else
        {
            if (msg.Chat.Sender == Player.PlayerData.PlayerId)
            {
                m_chatItem_text1 = m_chatItem_text1 == null ? CustomResources.GetPrefabByName("UI/Social/ChatItemText1") : m_chatItem_text1;
                obj = Instantiate(m_chatItem_text1);
            }
            else
            {
                m_chatItem_text2 = m_chatItem_text2 == null ? CustomResources.GetPrefabByName("UI/Social/ChatItemText2") : m_chatItem_text2;
                obj = Instantiate(m_chatItem_text2);
            }

            ChatItemText itemText = obj.GetComponent<ChatItemText>();
            itemText.SetChatData(msg);
        }

        if (m_chatScrollView.childCount >= SocialSystem.m_worldMaxMsgCount)
        {
           DestoryOldObj();
        }

        obj.name = msg.Chat.ChatId.ToString();
        obj.transform.parent = m_chatScrollView;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 添加挑战消息
    /// </summary>
    /// <param name="challengeInfo">挑战消息</param>
    public void AddChallengeMsg(ClientChallengeInfo challengeInfo, SocialSystem.ChallengeStateEnum state)
    {
        // Only the player's own challenges change SelfChallengeID: a request sets it, an over
        // state clears it, and other states leave it unchanged.
        if (challengeInfo.Challenge.Sender.PlayerId == Player.PlayerData.PlayerId)
        {
            if (state == SocialSystem.ChallengeStateEnum.ChallengeStateRequest)
            {
                SelfChallengeID = challengeInfo.Challenge.ChallengeId;
            }
            else if (state == SocialSystem.ChallengeStateEnum.ChallengeStateOver)
            {
                SelfChallengeID = 0;
            }
        }

        if (m_chatScrollView.childCount >= SocialSystem.m_worldMaxMsgCount)
        {
            DestoryOldObj();
        }

        m_challengeItem = m_challengeItem == null ? CustomResources.GetPrefabByName("UI/Social/ChallengeItem") : m_challengeItem;
        GameObject obj = Instantiate(m_challengeItem);
        ChallengeItem challengeItem = obj.GetComponent<ChallengeItem>();
        challengeItem.Refresh(challengeInfo, state);
        obj.name = challengeInfo.Challenge.ChallengeId.ToString();
        obj.transform.parent = m_chatScrollView;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        // Each state update adds a new card. Registering it here destroys the previous card for
        // the same ID, so one card per challenge remains.
        updateChallengeObj(challengeInfo.Challenge.ChallengeId, obj);
    }

    /// <summary>
    /// 更新界面挑战信息
    /// </summary>
    /// <param name="challengeID"></param>
    private void updateChallengeObj(long challengeID, GameObject go)
    {
        // Both branches store go, and an existing non-null card is destroyed first. Passing null,
        // as OnChallengeCancel does, removes the card and keeps the ID as a null entry.
        if (m_challengeObjMap.ContainsKey(challengeID))
        {
            if (m_challengeObjMap[challengeID] != null)
            {
                Destroy(m_challengeObjMap[challengeID]);
            }

            m_challengeObjMap[challengeID] = go;
        }
        else
        {
            m_challengeObjMap[challengeID] = go;
        }
    }

    /// <summary>
    /// 挑战取消
    /// </summary>
    /// <param name="challengeID">玩家挑战ID</param>
    public void OnChallengeCancel(long challengeID)
    {
        updateChallengeObj(challengeID, null);

        if (SelfChallengeID == challengeID)
        {
            SelfChallengeID = 0;
        }
    }

    /// <summary>
    /// 更新ScrollView的位置
    /// </summary>
    private void updatePosition()
    {
        int itemCount = m_chatScrollView.childCount;
        // Runs only when the content height has changed. The new y is content height minus
        // viewport height, floored at 0: content 900 high in a 600 viewport gives 300, and content
        // 400 high gives 0.
        if (m_chatHeight != m_chatScrollView.GetComponent<RectTransform>().sizeDelta.y)
        {
            float lastChatHeight = 0;
            if (itemCount > 0)
            {
                lastChatHeight = m_chatScrollView.GetChild(0).GetComponent<RectTransform>().rect.height;
            }
            RectTransform trans = m_chatScrollView.GetComponent<RectTransform>();
            Vector2 tempVec = trans.anchoredPosition;
            RectTransform parentRect = m_chatScrollView.parent.GetComponent<RectTransform>();
            VerticalLayoutGroup group = m_chatScrollView.GetComponent<VerticalLayoutGroup>();
            tempVec.y = trans.rect.height - parentRect.rect.height;
            if (tempVec.y < 0)
            {
                tempVec.y = 0;
            }
            if (tempVec.y >= 0)
            {
                trans.anchoredPosition = tempVec;
            }
            m_chatItemCount = itemCount;
            m_chatHeight = m_chatScrollView.GetComponent<RectTransform>().sizeDelta.y;
        }
    }

    private void OnDestroy()
    {
        SelfChallengeID = 0;
    }
}
