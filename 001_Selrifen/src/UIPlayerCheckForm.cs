using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 查看其他玩家信息
/// </summary>
public class UIPlayerCheckForm : MonoBehaviour
{
    public Text m_playerName;
    public Text m_level;
    public Image m_headIcon;
    public Image m_flag;
    public Button m_addFriendBtn;
    private long m_playerID;

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            UITool.RegisterCurrentForm(() => Show(false));
        }
    }

    public void Refresh(ShowInfo data, long playerID)
    {
        m_playerID = playerID;
        m_playerName.text = data.Name;
        m_level.text = data.Level.ToString();
        T_headBean head = SrcFactory.t_headContainer.GetBean(data.Head);
        if (head != null)
        {
            m_headIcon.sprite = CustomResources.GetSpriteByName("UI/Head/" + head.CardId);
        }
        m_flag.sprite = UITool.获取国旗(data.Country);
        m_addFriendBtn.gameObject.SetActive(GameCenter.socialSystem.FindFriend(playerID) == null);
    }

    public void AddFriend()
    {
        GameCenter.socialSystem.AddFriendByAccount(m_playerID);
        Show(false);
    }
}
