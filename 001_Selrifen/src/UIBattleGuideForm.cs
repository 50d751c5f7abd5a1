/*
 * Shows the battle tutorial's pulsing markers for steps 1 to 4, driven by the UIBattleGuide event
 * carrying the step number. Each step kills the previous step's tweens, hides its markers and
 * starts endless fades on the new ones. ShowObjs tracks what is currently shown so the
 * UIFinishBattleGuide event can stop and hide it. Handlers are registered in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using RalsaRa;

public class UIBattleGuideForm : MonoBehaviour
{
    public SpriteRenderer Left_GreenFist;
    public SpriteRenderer Left_UpTip;
    public SpriteRenderer Left_DownTip;
    public SpriteRenderer Right_GreenFist;
    public SpriteRenderer Right_UpTip;
    public SpriteRenderer Right_DownTip;

    /// <summary>
    /// Tweens of the current step; steps 3 and 4 use both.
    /// </summary>
    Sequence _NowSeq;
    Sequence _NowSeq1;
    /// <summary>
    /// Cleared at the start of each step, so it lists only the current step's markers.
    /// </summary>
    private List<GameObject> ShowObjs = new List<GameObject>();
    // Use this for initialization
    void Awake()
    {
        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIBattleGuide, playGuide);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIFinishBattleGuide, FinishNowGuide);
    }

    void Start()
    {

    }

    /// <summary>
    /// Each marker fades to alpha 0.5 over one second and back to 1 over one second, looped forever
    /// (SetLoops(-1)). Steps hide their predecessor's markers themselves and assume the previous
    /// step ran. A number outside 1 to 4 only clears ShowObjs.
    /// </summary>
    public void playGuide(int index)
    {
        ShowObjs.Clear();
        switch (index)
        {
            case 1:
                _NowSeq = DOTween.Sequence();
                _NowSeq.Append(Left_GreenFist.DOFade(0.5f, 1)).Append(Left_GreenFist.DOFade(1, 1));
                _NowSeq.SetLoops(-1);
                ShowObjs.Add(Left_GreenFist.gameObject);
                Left_GreenFist.gameObject.SetActive(true);
                _NowSeq.PlayForward();
                break;
            case 2:
                _NowSeq.Kill(false);
                Left_GreenFist.gameObject.SetActive(false);
                _NowSeq = DOTween.Sequence();
                _NowSeq.Append(Right_GreenFist.DOFade(0.5f, 1)).Append(Right_GreenFist.DOFade(1, 1));
                _NowSeq.SetLoops(-1);
                ShowObjs.Add(Right_GreenFist.gameObject);
                Right_GreenFist.gameObject.SetActive(true);
                _NowSeq.PlayForward();
                break;
            case 3:
                _NowSeq.Kill(false);
                Right_GreenFist.gameObject.SetActive(false);
                _NowSeq = DOTween.Sequence();
                _NowSeq1 = DOTween.Sequence();
                _NowSeq.Append(Left_UpTip.DOFade(0.5f, 1)).Append(Left_UpTip.DOFade(1, 1));
                _NowSeq1.Append(Left_DownTip.DOFade(0.5f, 1)).Append(Left_DownTip.DOFade(1, 1));
                _NowSeq.SetLoops(-1);
                _NowSeq1.SetLoops(-1);
                ShowObjs.Add(Left_UpTip.gameObject);
                ShowObjs.Add(Left_DownTip.gameObject);
                Left_UpTip.gameObject.SetActive(true);
                Left_DownTip.gameObject.SetActive(true);
                _NowSeq.PlayForward();
                _NowSeq1.PlayForward();
                break;
            case 4:
                _NowSeq.Kill(false);
                _NowSeq1.Kill(false);
                Left_UpTip.gameObject.SetActive(false);
                Left_DownTip.gameObject.SetActive(false);
                _NowSeq = DOTween.Sequence();
                _NowSeq1 = DOTween.Sequence();
                _NowSeq.Append(Right_UpTip.DOFade(0.5f, 1)).Append(Right_UpTip.DOFade(1, 1));
                _NowSeq1.Append(Right_DownTip.DOFade(0.5f, 1)).Append(Right_DownTip.DOFade(1, 1));
                _NowSeq.SetLoops(-1);
                _NowSeq1.SetLoops(-1);
                ShowObjs.Add(Right_UpTip.gameObject);
                ShowObjs.Add(Right_DownTip.gameObject);
                Right_UpTip.gameObject.SetActive(true);
                Right_DownTip.gameObject.SetActive(true);
                _NowSeq.PlayForward();
                _NowSeq1.PlayForward();
                break;
        }
    }
    /// <summary>
    /// Kill(false) stops the tweens without completing them, so alpha stays wherever the pulse was
    /// before the markers are hidden.
    /// </summary>
    public void FinishNowGuide()
    {
        _NowSeq.Kill(false);
        _NowSeq1.Kill(false);
        for (int i = 0; i < ShowObjs.Count; i++)
        {
            ShowObjs[i].SetActive(false);
        }
        ShowObjs.Clear();
    }

    /// <summary>
    /// Kills the looping tweens and removes both event handlers when the form is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        _NowSeq.Kill(false);
        _NowSeq1.Kill(false);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIBattleGuide, playGuide);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIFinishBattleGuide, FinishNowGuide);
    }
}
