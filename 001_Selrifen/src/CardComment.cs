using UnityEngine;
using UnityEngine.UI;

public class CardComment : MonoBehaviour
{
    [HideInInspector]
    public bool isTop = false;
    public Text PlayerName;//玩家名称
    public int CommmentID;//评论ID
    public int CardId;
    public int supportValue;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 点击支持了
    /// </summary>
    public void ClickSupport()
    {
    }

}
