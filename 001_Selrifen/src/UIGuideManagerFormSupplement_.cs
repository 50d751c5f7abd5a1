/*
 * Adds screen routing for resuming a UI step, the looping attack bar tween, the Spine finger
 * animation switches used by ShowFinger, and the first-battle burn-card hint. GoGuideFace opens
 * the screen named by the current step, switches to UI mode, hides the loading screen and then
 * fires that step's own trigger through DoGuideUI. Exceptions anywhere in this routing are caught
 * and logged.
 */
using DG.Tweening;
using System;
using UnityEngine;


public partial class UIGuideManagerForm : MonoBehaviour
{
    public void GoGuideFace()
    {
        try
        {
            // During a battle no screen is opened; only the loading tip is ended.
            if (Player.是否在战斗中)
            {

                MessageTipControl.Instance.EndLoading();
                return;
            }
            Debug.Log("GoGuideFace");
            // Only steps past group 3 navigate; guidePara names the screen to open, and screens
            // inside the war map first enter PVE and show map 1.
            if (_NowGuideInfo != null && _NowGuideInfo.groupId > 3)
            {
                switch ((FaceType)int.Parse(_NowGuideInfo.guidePara))
                {
                    case FaceType.Main:

                        break;
                    case FaceType.pve:
                        Debug.Log("GameMain");
                        GameMain.Instance.EnterPVE();
                        Debug.Log(" ScenePVE.Instance");
                        ScenePVE.Instance.ShowWarMap(1, 0);

                        Debug.Log("WarMap.Instance");
                        WarMap.Instance.CloseDesc();
                        break;

                    case FaceType.uiworldmap:
                        GameMain.Instance.EnterPVE();
                        break;
                    case FaceType.goBattleDesc:
                        GameMain.Instance.EnterPVE();
                        ScenePVE.Instance.ShowWarMap(1, 0);
                        WarMap.Instance.CloseDesc();
                        break;
                    case FaceType.UICardManagerForm:
                        GameMain.Instance.EnterPVE();
                        ScenePVE.Instance.ShowWarMap(1,0);
                        WarMap.Instance.EnterDeckManager(ScenePVE.Instance.CanvasPVE.gameObject);
                        break;
                    case FaceType.pvp:
                        GameMain.Instance.EnterPvp();
                        break;
                    case FaceType.shop:
                        GameMain.Instance.EnterPVE();
                        ScenePVE.Instance.ShowWarMap(1, 0);
                        WarMap.Instance.CloseDesc();
                        WarMap.Instance.EnterShop();
                        break;
                    case FaceType.achievement:
                        GameMain.Instance.EnterPVE();
                        ScenePVE.Instance.ShowWarMap(1, 0);
                        WarMap.Instance.CloseDesc();
                        WarMap.Instance.EnterAchievement();
                        break;
                    default:
                        break;
                }
                mType = GuideUIType.UI;
                GameMain.Instance.goLoading.SetActive(false);
                Debug.Log(_NowGuideInfo.ID);
                // A step triggered by a deployed hero passes the PVE pass count as index when it
                // equals conditions[1], so DoGuideUI's second-condition rule fires it.
                if (_NowGuideInfo.conditions[0] == (int)UIGuide.出战武将直接触发 && _NowGuideInfo.conditions[1] == Player.GetPVEPassCount(0))
                {
                    DoGuideUI((UIGuide)_NowGuideInfo.conditions[0], Player.GetPVEPassCount(0));
                }
                else
                {
                    DoGuideUI((UIGuide)_NowGuideInfo.conditions[0]);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("重载新手引导报错" + e);
        }
    }

    public void PlayAttackGuide()
    {
        attackGuideSeq = DOTween.Sequence();
        int row = 0;
        // Bars pair up by row i/2: row 0 grows to height 400 at 0 s, row 1 to 380 at 0.5 s and row
        // 2 to 360 at 1 s, each over 0.7 s, then the sequence repeats until FinishPreGuide kills
        // it.
        for (int i = 0; i < ats.Length; i++)
        {
            attack1[i] = ats[i].DOSizeDelta(new Vector2(ats[i].sizeDelta.x, (400 - (i / 2 * 20))), 0.7f);
            row = i / 2;
            attackGuideSeq.Insert(row * 0.5f, attack1[i]);
        }
        attackGuideSeq.SetLoops(-1);
        attackGuideSeq.Play();
    }
    //finger
    private void PlayFingerClick()
    {
        // Spine track 0 names: 1 and 5 loop as taps, while 4, 2 and 3 play once as the press, drag
        // and release of ShowFinger's drag cycle.
        FingerAnim.AnimationState.SetAnimation(0, "1", true);
    }
    private void PlayFingerDroping()
    {
        FingerAnim.AnimationState.SetAnimation(0, "2", false);
    }
    private void PlayFingerDropEnd()
    {
        FingerAnim.AnimationState.SetAnimation(0, "3", false);
    }
    private void PlayFingerDropBegin()
    {
        FingerAnim.AnimationState.SetAnimation(0, "4", false);
    }
    private void PlayFingerHorClick()
    {
        FingerAnim.AnimationState.SetAnimation(0, "5", true);
    }

    public void BurnCardGuide(int pve场次, int 回合数)
    {
        Debug.LogError("pve场次 " + pve场次);
        // BurnObj appears only in round 1 of PVE match 1 and is not hidden here.
        if (pve场次 == 1 && 回合数 == 1)
        {
            BurnObj.SetActive(true);
        }
    }

}
