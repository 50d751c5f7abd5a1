/*
 * One row of a friend or player list. Refresh stores a FriendInfo and fills in the name, head,
 * online label and unread red point; the button handlers and PlayerAccount then read that stored
 * info, so Refresh has to run before any click. The add button requests friendship by account,
 * delete asks for confirmation first, the head button reports the selection through
 * selectFriendCall, and the icon button opens the player card.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FriendItem : MonoBehaviour
{
    [HideInInspector]
    public Image m_headIcon = null;
    [HideInInspector]
    public Text m_playerName = null;
    [HideInInspector]
    public Button m_addFriendBtn = null;
    [HideInInspector]
    public Button m_delFriendBtn = null;    
    [HideInInspector]
    public Button m_headBtn = null;
    [HideInInspector]
    public Button m_iconBtn = null;
    [HideInInspector]
    public GameObject m_redPoint = null;
    [HideInInspector]
    public GameObject m_selectImage = null;
    [HideInInspector]
    public GameObject m_onlinePanel = null;

    /// <summary>
    /// Raised by each ShowRedPoint(true) and reset to 0 by ShowRedPoint(false).
    /// </summary>
    private int m_unreadCount = 0;
    private FriendInfo m_friendInfo = null;

    /// <summary>
    /// Set by whoever owns the row; it receives FriendId when the head is clicked, and while it is
    /// null the click does nothing.
    /// </summary>
    public Action<long> selectFriendCall;

    public long PlayerAccount
    {
        get
        {
            return this.m_friendInfo.FriendId;
        }
    }
    void Awake()
    {
        m_addFriendBtn.onClick.AddListener(this.onAddFriend);
        m_delFriendBtn.onClick.AddListener(this.onDelFriend);

        m_headBtn.onClick.AddListener(this.OnSelectFriend);
        m_iconBtn.onClick.AddListener(this.onCheckPlayer);

        // The delete button and the red point start hidden; Refresh decides whether the red point
        // shows.
        this.m_delFriendBtn.gameObject.SetActive(false);

        this.m_redPoint.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnSelectFriend()
    {
        if (this.selectFriendCall != null)
        {
            this.selectFriendCall(this.PlayerAccount);
        }
    }
    void onAddFriend()
    {
        GameCenter.socialSystem.AddFriendByAccount(this.PlayerAccount);
    }

    void onDelFriend()
    {
        // Deletion is only sent once the player confirms; the cancel choice passes null and does
        // nothing.
        MessageBox.ShowMessage("提示", "你确定要删除该好友嘛",
                           MessageBoxButtonChoice.OkAndCancel, DelFriendOK, null, string.Empty, string.Empty);
    }

    void DelFriendOK()
    {
        GameCenter.socialSystem.DelFriend(this.PlayerAccount);
    }

    void onCheckPlayer()
    {
        // Copies five ShowInfo fields into a new object, so the player card gets its own instance
        // rather than the friend's stored ShowInfo.
        ShowInfo showinfo = new ShowInfo();
        showinfo.Name = this.m_friendInfo.ShowInfo.Name;
        showinfo.Country = this.m_friendInfo.ShowInfo.Country;
        showinfo.Online = this.m_friendInfo.ShowInfo.Online;
        showinfo.Head = this.m_friendInfo.ShowInfo.Head;
        showinfo.Level = this.m_friendInfo.ShowInfo.Level;
        Singleton<PlayerCheck>.Instance.Show(GameMain.Instance.GameMainCanvasObj.transform, showinfo, m_friendInfo.FriendId);
    }

    public void Refresh(FriendInfo item)
    {
        this.m_friendInfo = item;
        this.m_playerName.text = item.ShowInfo.Name;

        var head = SrcFactory.t_headContainer.GetBean(item.ShowInfo.Head);
        if (head != null)
        {
            this.m_headIcon.sprite = CustomResources.GetSpriteByName("UI/Head/" + head.CardId);
            this.m_headIcon.transform.localScale = new Vector3(head.Size / 100.0f, head.Size / 100.0f, head.Size / 100.0f);
        }
        // The row may show someone who is not yet a friend: non-friends get the add button and no
        // online label, while friends get the online label and no add button.
        bool isFriend = GameCenter.socialSystem.FindFriend(this.m_friendInfo.FriendId) != null;
        this.m_addFriendBtn.gameObject.SetActive(!isFriend);
        this.m_onlinePanel.gameObject.SetActive(isFriend);
        // An Online value of 1 means online; any other value shows the offline label.
        if(item.ShowInfo.Online == 1)
            this.m_onlinePanel.transform.Find("text").GetComponent<Text>().text = LanguageTool.GetTextByKey("在线");
        else
            this.m_onlinePanel.transform.Find("text").GetComponent<Text>().text = LanguageTool.GetTextByKey("离线");

        if (GameCenter.socialSystem.isHaveUnread(this.PlayerAccount))
        {
            ShowRedPoint(true);
        }
        else
        {
            ShowRedPoint(false);
        }

    }

    public void Select(bool isSelect)
    {
        this.m_selectImage.SetActive(isSelect);
    }

    public void ShowRedPoint(bool isShow)
    {
        this.m_redPoint.SetActive(isShow);
        if (isShow)
        {
            this.m_unreadCount++;
        }
        else
        {
            this.m_unreadCount = 0;
        }       
    }

    /// <summary>
    /// Unread state is read back from the red point's visibility, not from m_unreadCount.
    /// </summary>
    public bool isUnread()
    {
        return this.m_redPoint.activeSelf;
    }

    public void Check(bool isSelect)
    {
        
    }

    public bool isCheck()
    {
        return false;
    }
}
