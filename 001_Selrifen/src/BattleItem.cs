/*
 * Shows one battle node on the campaign map. Refresh looks up the battle's table row, picks the
 * background and icon sprites, and lays them out by the icon name's suffix. It then decides which
 * of the progress background, flag and boss image to show, based on the player's record. A battle
 * with no record and a Pve_num threshold stays dark and locked until the pass count for its
 * Front_id reaches that threshold. The first Refresh that sees a locked node open sets
 * isPlayUnlockEffect, which PlayUnlockEffect consumes once. OnClick either explains the unlock
 * condition or asks WarMap to show the battle description.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class BattleItem : MonoBehaviour
{
    [SerializeField]
    public Image imageIcon;
    [SerializeField]
    public Image imageProgressBG;
    [SerializeField]
    public Text 完成次数;
    public TweenColor tcImage;
	public TweenColor bossTween;
    public 关卡 _关卡;
    public string m_battleID;
    public 玩家关卡记录 关卡记录;
    /// <summary>
    /// Set by Refresh while the pass count is short of Pve_num. Its still-true value on a later
    /// unlocking Refresh is what marks this node for the unlock effect.
    /// </summary>
    private bool isLock = false;
    /// <summary>
    /// Raised by Refresh on the locked-to-open transition and cleared by PlayUnlockEffect, so the
    /// tween runs once per unlock.
    /// </summary>
    public bool isPlayUnlockEffect = false;
    private TweenScale 关卡TipSacle;

    public Image imageFlag;
    public Image imageBoss;

    /// <summary>
    /// Written only on the no-record path with a Pve_num threshold, then reused by OnClick to build
    /// its "count/needed" message.
    /// </summary>
    public int 本战役小岛胜利次数 = 0;

    public GameObject goWarMap;
    public WarMap warMap;
    void Awake()
    {
        // Requires a child named "tip" carrying a TweenScale. Without it, Find returns null and
        // this line throws.
        关卡TipSacle = transform.Find("tip").GetComponent<TweenScale>();
    }
    // Use this for initialization
    void Start()
    {
        // Resolved by scene path once at Start. OnClick looks it up again if it is still null.
        goWarMap = GameObject.Find("ScenePVE/Canvas/goWarMap");

        warMap = goWarMap.GetComponent<WarMap>();

    }
    /// <summary>
    /// battleID keys into t_pveContainer. A null mRecord means the player has no record for this
    /// battle, which sends Refresh down the lock or zero-progress paths.
    /// </summary>
    public void Refresh(string battleID, 玩家关卡记录 mRecord)
    {
        m_battleID = battleID;

        T_pveBean t_pve = SrcFactory.t_pveContainer.GetBean(m_battleID);//关卡表记录

        int index = NewWorldMap.getUnlockMapCount(t_pve.Front_id);
        关卡记录 = mRecord;//玩家关卡记录

        // With Player.curMapID at 0, only the ID and record are stored. Sprites and visibility
        // keep whatever an earlier Refresh set.
        if (Player.curMapID == 0)
        {
            return;
        }
        if (t_pve.Type == 2)
        {
            imageProgressBG.sprite = CustomResources.GetSpriteByName("UI/warmap_imgBoss");
            imageProgressBG.SetNativeSize();
        }
        else
        {
            imageProgressBG.sprite = CustomResources.GetSpriteByName("UI/warmap_imgbattle");
        }

        imageIcon.sprite = CustomResources.GetSpriteByName("Islands/" + t_pve.Icon);
        imageIcon.SetNativeSize();
        // The icon name's suffix selects the layout. "boss" puts the background at y -140 with the
        // flag at 1.15. "m" gives -95 and 1.0, and anything else gives -75 and 0.85.
        if (t_pve.Icon.EndsWith("boss"))
        {
            imageProgressBG.rectTransform.localScale = Vector3.one * 0.85f;
            imageProgressBG.transform.localPosition = new Vector2(0, -140);
            imageFlag.transform.localScale = Vector3.one * 1.15f;
            imageProgressBG.SetNativeSize();
        }
        else if (t_pve.Icon.EndsWith("m"))
        {
            imageProgressBG.rectTransform.localScale = Vector3.one * 0.85f;
            imageProgressBG.transform.localPosition = new Vector2(0, -95);
            imageFlag.transform.localScale = Vector3.one * 1.0f;
            imageProgressBG.SetNativeSize();
        }
        else
        {
            imageProgressBG.rectTransform.localScale = Vector3.one * 0.85f;
            imageProgressBG.transform.localPosition = new Vector2(0, -75);
            imageFlag.transform.localScale = Vector3.one * 0.85f;
            imageProgressBG.SetNativeSize();
        }

        if (t_pve.Picture > 0)
        {
            var cardInfo = DBtools.GetCardMod(t_pve.Picture);
            if (cardInfo != null)
            {
                imageBoss.sprite = CustomResources.GetSpriteByName(cardInfo.图片精灵);
                imageBoss.SetNativeSize();
                // Sets the pivot to the sprite's own pivot as a fraction of its rect, so the image
                // is placed by that point. A sprite pivot of (50, 20) in a 100×80 rect gives a
                // pivot of (0.5, 0.25).
                imageBoss.rectTransform.pivot = new Vector2(imageBoss.sprite.pivot.x / imageBoss.sprite.rect.size.x, (imageBoss.sprite.pivot.y) / (imageBoss.sprite.rect.size.y));
                if (t_pve.Type == 2)
                {
                    // For boss battles, moves the boss image from the icon's centre to the icon
                    // sprite's pivot. An icon 200 wide whose sprite pivot sits at 0.3 of its width
                    // gives x = 200 × (0.3 − 0.5) = −40.
                    imageBoss.rectTransform.anchoredPosition = new Vector2(imageIcon.rectTransform.rect.size.x * (imageIcon.sprite.pivot.x / imageIcon.sprite.rect.size.x - .5f),
                    imageIcon.rectTransform.rect.size.y * (imageIcon.sprite.pivot.y / imageIcon.sprite.rect.size.y - .5f));
                }
            }
        }
        // Copies the icon's tint as it stands before the lock check below can darken it.
        imageBoss.color = new Color(imageIcon.color.r, imageIcon.color.g, imageIcon.color.b, imageIcon.color.a);


        if (关卡记录 == null)
        {
            if (t_pve.Pve_num > 0)//开启小岛需要解锁次数
            {
                本战役小岛胜利次数 = 本战役小岛胜利次数 = Player.GetPVEPassCount(t_pve.Front_id, false);
                imageIcon.sprite = CustomResources.GetSpriteByName("Islands/" + t_pve.Icon);
                imageIcon.SetNativeSize();
                // Still locked: a dark, translucent icon and no progress, flag or boss image.
                if (本战役小岛胜利次数 < t_pve.Pve_num)
                {
                    imageIcon.color = new Color(0.06f, 0.06f, 0.06f, 0.75f);
                    imageProgressBG.gameObject.SetActive(false);
                    imageFlag.gameObject.SetActive(false);
                    imageBoss.gameObject.SetActive(false);
                    isLock = true;
                }
                else
                {
                    完成次数.text = "0/" + t_pve.Clearance;
                    imageProgressBG.gameObject.SetActive(true);
                    imageFlag.gameObject.SetActive(false);
                    imageBoss.gameObject.SetActive(false);
                    if (t_pve.Picture > 0)
                    {
                        imageBoss.gameObject.SetActive(true);
                    }

                    // A node that was locked and is now open requests the unlock effect. Only the
                    // first such node in a pass sets WarMap.Instance.isPlayUnlockEffect. When its
                    // Map differs from the current page, it also stores Map − 1 as m_unlockPage.
                    if (isLock)
                    {
                        isPlayUnlockEffect = true;
                        if (!WarMap.Instance.isPlayUnlockEffect)
                        {
                            WarMap.Instance.isPlayUnlockEffect = true;
                            if (t_pve.Map != WarMap.Instance.CurPageIndex)
                            {
                                WarMap.Instance.m_unlockPage = t_pve.Map - 1;
                            }
                        }
                    }
                    isLock = false;
                }
            }
            else
            {
                完成次数.text = "0/" + t_pve.Clearance;
                imageFlag.gameObject.SetActive(false);
                imageBoss.gameObject.SetActive(false);

                if (t_pve.Picture > 0)
                {
                    imageBoss.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // Caps the shown count at Clearance. 5 wins with Clearance 3 shows "3/3", while 2 wins
            // shows "2/3".
            完成次数.text = 关卡记录.胜利次数 > t_pve.Clearance ? t_pve.Clearance + "/" + t_pve.Clearance : 关卡记录.胜利次数 + "/" + t_pve.Clearance;
            // Enough wins to count as cleared, so only the flag is shown.
            if (关卡记录.胜利次数 >= t_pve.Clearance)
            {
                imageProgressBG.gameObject.SetActive(false);
                imageFlag.gameObject.SetActive(true);
                imageBoss.gameObject.SetActive(false);
            }
            else
            {
                imageFlag.gameObject.SetActive(false);
                imageBoss.gameObject.SetActive(false);
                if (t_pve.Picture > 0)
                {
                    imageBoss.gameObject.SetActive(true);
                }
            }
        }
        // Restores the boss image to unit scale on every Refresh.
        imageBoss.transform.localScale = Vector3.one;

        if (UIGuideManagerForm.Instance == null || !UIGuideManagerForm.Instance.isGuide)
        {

        }
    }

    public void OnClick()
    {
        if(goWarMap==null)
        {
            goWarMap = GameObject.Find("ScenePVE/Canvas/goWarMap");
            if (goWarMap == null) return;
        }
        if(warMap==null)
        {
            warMap = goWarMap.GetComponent<WarMap>();
            if (warMap == null) return;
        }
        T_pveBean t_pve = SrcFactory.t_pveContainer.GetBean(m_battleID);
        // A locked node with no record shows the unlock requirement instead of opening the battle.
        if (关卡记录 == null && isLock)
        {
            //关卡表记录
            int index = NewWorldMap.getMaxFightCount(t_pve.Front_id);
            MessageBox.ShowMessage("解锁条件", UITool.添加换行符(string.Format(LanguageTool.GetTextByKey("小岛解锁次数", new object[] { }), t_pve.Pve_num, 本战役小岛胜利次数 + "/" + t_pve.Pve_num)));
            MessageBox.winBox.message.alignment = TextAnchor.MiddleCenter;

            return;
        }
        Debug.Log(imageIcon.transform.position + "adasdasfasf");
        warMap.ShowBattleDesc(m_battleID);
    }
    /// <summary>
    /// Plays only if Refresh raised the flag. Both tweens start from the current icon and boss
    /// colours and run to opaque white after the given delay. Only tcImage gets its duration set
    /// here.
    /// </summary>
    public void PlayUnlockEffect(float delay)
    {
        if (!isPlayUnlockEffect)
        {
            return;
        }
        isPlayUnlockEffect = false;
        tcImage.delay = delay;
		bossTween.delay = delay;
        tcImage.duration = 1.0f;
        tcImage.from = imageIcon.color;
		bossTween.from = imageBoss.color;
        tcImage.to = new Color(1f, 1f, 1f, 1f);
		bossTween.to = tcImage.to;
        tcImage.ResetToBeginning();
        tcImage.PlayForward();
		bossTween.ResetToBeginning();
		bossTween.PlayForward();
    }

}
