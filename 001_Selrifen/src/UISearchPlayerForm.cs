using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按名字搜索并添加好友
/// </summary>
public class UISearchPlayerForm : MonoBehaviour
{
    public InputField m_inputName;

    void OnEnable()
    {
        UITool.RegisterCurrentForm(Hide);
    }

    public void Search()
    {
        GameCenter.socialSystem.AddFriendByName(m_inputName.text);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
