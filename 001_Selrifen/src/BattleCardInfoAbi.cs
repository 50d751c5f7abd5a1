/*
 * One ability line in a card info display: Show turns it on and fills its icon, text and
 * background, and hide turns it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCardInfoAbi : MonoBehaviour
{
    public Image bg;
    public Image icon;
    public Text info;

    public Sprite 先攻精灵;
    public Sprite 践踏精灵;
    public Sprite 护甲精灵;
    public Sprite 辟邪精灵;
    public Sprite 回命精灵;
    public Sprite 沉默精灵;
    public Sprite 连击精灵;
    public Sprite 协战精灵;
    public Sprite 守军精灵;
    public Sprite 传承精灵;

    internal void hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// v becomes the shown text, and bgs replaces the background sprite on each call.
    /// </summary>
    internal void Show(Sprite 精灵, string v,Sprite bgs)
    {
        gameObject.SetActive(true);
        icon.sprite = 精灵;
        info.text = v;
        bg.sprite = bgs;
    }
}
