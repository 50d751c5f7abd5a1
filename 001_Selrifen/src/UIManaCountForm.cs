/*
 * One bar of the cost distribution. Init sets the cost label, and Refresh shows a count and tweens
 * the slider there over one second. Reset zeroes the count and the slider, and OnEnable replays
 * the last tween from its start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIManaCountForm : MonoBehaviour
{


    public Text ManaText;

    public  Text NumText;

    public Slider slider;

    Tween ManaTween;
    void Start()
    {

    }

    void OnDestroy()
    {
        if (ManaTween != null)
            ManaTween.Kill();
    }

    void OnEnable()
    {
        if (ManaTween != null)
        {
            ManaTween.Restart(true, -1);
            ManaTween.Play();
        }
    }

    /// <summary>
    /// 初始化 某种族的卡牌花费
    /// </summary>
    public void Init(string mana)
    {
        ManaText.text = mana;
    }

    public void Reset()
    {
        if (ManaTween != null)
        {
            ManaTween.Kill();
            ManaTween = null;
        }
        NumText.text = "0";
        slider.value = 0;
    }

    /// <summary>
    /// 刷新 种族对应 的 所有卡牌花费
    /// </summary>
    /// <param name="Num"></param>
    public void Refresh(float Num, int scale)
    {
        NumText.text = Num.ToString();
        // The fill is Num / 30 * scale: 6 cards at scale 1 gives 0.2.
        if (ManaTween != null)
            ManaTween.Kill();
        ManaTween = slider.DOValue(Num / 30 * scale, 1f).SetLoops(1).SetAutoKill(false);
        ManaTween.PlayForward();
    }
}
