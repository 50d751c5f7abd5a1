/*
 * Controls one ability notice in the battle UI. 初始化 fills the text and icon, sizes the body to the
 * text, shows the hint or plays the sound for the type, and starts 动画. After 1.5 s, 动画 moves the
 * item under 消失后去处 and slides the body back. Only then does 已初始化 become true. That lets Update
 * collapse the body to width 102, and lets Onhover widen it again and, during deployment phases,
 * show the card tip and flash the related grid cells.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;

public class EventUIItemCtrl : MonoBehaviour

{
    public GameObject body;

    public Text 说明区域;
    public Image Icon;



    public LayoutElement le;

    public Animator animat;

    public float preferredWidth;
    Vector3 dispos;
    Vector3 stspos;
    float he;



    Transform 消失后去处;


    dCard 相关卡牌;
    List<Vect> 影响位置;
    Vect 触发位置;

    int playerindex;
    bool hover = true;
    BattleState.异能提示类型 类型;


    private bool 已初始化;


    public GameObject 烧卡提示;
    public GameObject 弃牌提示;
    public GameObject 死亡提示;
    public float piv;

    float sc = 350;
    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        if (相关卡牌 == null || !已初始化) return;

        // Each frame the width moves 50 toward preferredWidth while hovered, or toward 102
        // otherwise, clamped to that range. From 350 unhovered it reaches 102 in five frames;
        // items without a card never resize.
        if (sc <= 102 && !hover) return;
        if (sc >= preferredWidth && hover) return;
        sc = Mathf.Clamp(sc + (hover ? 50 : -50), 102, preferredWidth);
        ((RectTransform)body.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sc);
    }
    internal void 初始化(string 说明文本, float 持续时间, bool 左方, Sprite Icon, Transform overpos, dCard ca = null, Vect mypos = null, List<Vect> pos = null, BattleState.异能提示类型 type = BattleState.异能提示类型.单位死亡)
    {
        类型 = type;
        this.说明区域.text = 说明文本;
        this.Icon.sprite = Icon;
        this.Icon.SetNativeSize();
        if (ca != null)
        {
            this.Icon.transform.localScale = Vector3.one * (1 + ca.ICON缩放比例);
            this.Icon.transform.localPosition = new Vector3(ca.ICON偏移X, ca.ICON偏移Y, 0);
        }
        he = le.preferredHeight;
        stspos = body.transform.localPosition;
        消失后去处 = overpos;
        StartCoroutine(动画(持续时间));
        相关卡牌 = ca;

        // A null list becomes empty so Onhover can iterate it directly.
        影响位置 = pos ?? new List<Vect>();
        触发位置 = mypos;


        playerindex = 左方 ? GameCenter.battleSystem.本地玩家数据.Index : GameCenter.battleSystem.敌对玩家数据.Index;
        // The width is the text's preferred width, halved above 600, plus 130, capped at 800. For
        // example, 1000 gives 630 and 300 gives 430.
        float preferw = 说明区域.preferredWidth;
        if (preferw > 600) preferw /= 2;
        preferredWidth = Mathf.Min(800, preferw + 130);
        ((RectTransform)body.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preferredWidth);
        // Only these three types show a hint object; 烧卡 and every type in the default branch also
        // play a UI sound.
        switch (type)
        {
            case BattleState.异能提示类型.单位死亡:
                死亡提示.SetActive(true);
                break;
            case BattleState.异能提示类型.烧卡:
                AudioPlayer.PlayUI("BurningSpirit");
                烧卡提示.SetActive(true);
                break;
            case BattleState.异能提示类型.弃牌:
                弃牌提示.SetActive(true);
                break;
            default:
                AudioPlayer.PlayUI("se_monster_evol_standby");
                break;
        }
    }
    IEnumerator 动画(float 持续时间)
    {
        float dt = 0.1f;
        yield return new WaitForSeconds(1.5f);

        ((RectTransform)body.transform).pivot = new Vector2(piv, 0.5f);
        body.transform.SetParent(this.transform.parent.parent);
        this.transform.SetParent(消失后去处);
        GetComponent<LayoutElement>().enabled = true;

        // The three frame waits come before the body returns under the item, so dispos is read
        // after the item has been placed in its new parent.
        yield return null;
        yield return null;
        yield return null;
        body.transform.SetParent(transform);
        dispos = body.transform.localPosition;
        dt = 0.25f;
        // Over 0.25 s, dt * 4 falls from 1 to 0, so the body slides from dispos back to stspos;
        // the last line pins it exactly there.
        while (dt > 0)
        {
            dt -= Time.deltaTime;
            body.transform.localPosition = Vector3.Lerp(stspos, dispos, dt * 4);
            yield return null;
        }
        已初始化 = true;
        // Clearing hover here starts the collapse to 102 in Update.
        hover = false;
        body.transform.localPosition = stspos;
    }

    public void Onhover(bool isON)
    {
        if (相关卡牌 == null || !已初始化) return;
        hover = isON;
        if (isON)
        {
            if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.部署阶段 || GameCenter.battleSystem.State.当前阶段 == 游戏阶段.己方结束部署等待对手阶段)
            {
                GameCenter.battleSystem.uiSys.ShowCardTip(相关卡牌, Vector3.zero, null);
                // Only a 神瞬 card flashes its trigger cell. Affected cells use the healing state
                // for 有益 notices and the threat state otherwise.
                if (触发位置 != null && 相关卡牌.类型 == 卡牌类型.神瞬)
                    GameCenter.battleSystem.uiSys.CellsGird[触发位置.X, 触发位置.Y].异能时闪动(99);

                foreach (var item in 影响位置)
                {
                    GameCenter.battleSystem.uiSys.CellsGird[item.X, item.Y].异能时闪动(99, 类型 == BattleState.异能提示类型.有益 ? BattleCell.格子区域状态.治疗范围 : BattleCell.格子区域状态.威胁范围);
                }
                return;
            }
        }
        GameCenter.battleSystem.uiSys.CloseCardTip();
        GameCenter.battleSystem.uiSys.清除威胁范围显示();
    }
}
