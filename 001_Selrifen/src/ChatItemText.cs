/*
 * Plain text chat entry: SetChatData shows the sender's name, message text and head, and stores
 * the sender's ShowInfo and id, which the optional player button passes to PlayerCheck.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChatItemText : MonoBehaviour
{
    [HideInInspector]
    public Text m_chatText = null;

    [HideInInspector]
    public Image m_playerHead = null;
    [HideInInspector]
    public Text m_playerName = null;
    [HideInInspector]
    public Button m_playerBtn = null;
    
    private ShowInfo playerBaseInfo;
    private Int64 m_playerID;

    void Awake()
    {
        if (m_playerBtn != null)
        {
            m_playerBtn.onClick.AddListener(ShowPlayerInfo);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetChatData(ClientChatInfo msg)
    {
        playerBaseInfo = msg.ShowInfo;
        m_playerID = msg.Chat.Sender;
        m_playerName.text = msg.ShowInfo.Name;
        m_chatText.text = msg.Chat.Content;
        var head = SrcFactory.t_headContainer.GetBean(msg.ShowInfo.Head);
        if(head!=null)
        {
            m_playerHead.sprite = CustomResources.GetSpriteByName("UI/Head/" + head.CardId);
            // Head Size is a percentage, so 150 scales the icon to 1.5; with no matching head bean
            // the icon is left unchanged.
            m_playerHead.transform.localScale = new Vector3(head.Size / 100.0f, head.Size / 100.0f, head.Size / 100.0f);
        }
    }

    void ShowPlayerInfo()
    {
        // PlayerCheck ignores the local player's own id, so clicking one's own message opens
        // nothing.
        Singleton<PlayerCheck>.Instance.Show(GameMain.Instance.GameMainCanvasObj.transform, playerBaseInfo, m_playerID);
    }

}
