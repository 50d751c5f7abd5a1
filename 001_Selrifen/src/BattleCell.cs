/*
 * Drives one grid cell of the battle board. It tracks the card placed or pending on the cell and
 * reacts to mouse input during the two deployment phases. It draws the unit (a Spine model when
 * GameCenter.IsSpineAnimation is set, otherwise a sprite on landpoint), its HP/ATK labels and a
 * tinted zone overlay. Battle data stays in GameCenter.battleSystem: the cell reads State.当前部署 at
 * its global coordinates and calls uiSys for tips, drags and deployment requests. Most visual
 * changes run as coroutines that first wait a settlement delay, so callers can stagger effects.
 * 初始化 and Start must run before coordinates, zones or the display are used, and most state changes
 * funnel into 切换显示已部署单位.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BattleCell : MonoBehaviour
{
    public GameObject landpoint;
    public SpriteRenderer cellZone;
    public GameObject HPUI;
    public Text HPtext;
    public GameObject ATKUI;
    public Text ATKtext;

    public SpriteRenderer 使用卡牌悬停图标;
    public SpriteRenderer 地表改变;
    public AbiIconZone 异能图标;

    SpriteColorBlink blink;
    SpineModel spineModel;
    SpriteRenderer 部署单位UI;
    /// <summary>
    /// Parent's local position captured in Start; 单位闪动 and 停止闪动 put the parent back there.
    /// </summary>
    Vector3 st;
    /// <summary>
    /// Side index and side-local coordinates, set by 初始化; 全局X combines the first two.
    /// </summary>
    int playerindex,X,Y;
    /// <summary>
    /// 查看已部署卡牌中 is set while a card tip is open. pre重部署该格单位中 runs from a press until the pointer
    /// leaves or is released. reuse backs 重部署该格单位中. 部署悬停 marks hovering a valid target with a card
    /// in use. 格子可部署当前卡牌 caches 判断格子是否可部署, and 闪动中 is set while 单位闪动 runs.
    /// </summary>
    bool 为本机玩家方格子,  查看已部署卡牌中,  pre重部署该格单位中, reuse, 部署悬停, 格子可部署当前卡牌, 闪动中;
    BattleUI_HandCard 当前使用卡牌;
    /// <summary>
    /// Card shown on the cell: either a unit pending deployment from 生成部署卡牌UI, or the template of a
    /// unit already in the battle state.
    /// </summary>
    dCard_Unit 已部署单位;
    /// <summary>
    /// Hand card that placed the pending unit; 实施单位部署 clears it once the unit is really deployed.
    /// </summary>
    public BattleUI_HandCard 已部署单位HandCard;
    public BattleUI_HandCard OtherCard;
    /// <summary>
    /// True when State.当前部署 holds a unit at this cell; refreshed by 更新HP显示, spawning and moves, and
    /// it blocks picking the card up again.
    /// </summary>
    bool 已存在单位;
    public VerticalLayoutGroup 已部署辅助卡牌区域;

    /// <summary>
    /// Last HP and ATK seen for 之前单位, so 提示攻防变化 pulses a label only when the same unit's value
    /// actually changed.
    /// </summary>
    int 之前HP,之前ATK;
    战场单位 之前单位;
    bool 动作中;
    private Vector3 stsc;

    /// <summary>
    /// Animator on landpoint; the deploy, hide and death states below are played on its layer 2.
    /// </summary>
    internal Animator 动作控制器;

    // Use this for initialization
    void Start()
    {
        // Everything starts hidden: no hover icon, no zone tint, no terrain overlay, no unit
        // sprite, no HP/ATK labels and no ability icons.
        blink = GetComponent<SpriteColorBlink>();
        动作控制器 = landpoint.GetComponent<Animator>();
        使用卡牌悬停图标.enabled = false;
        blink.On = false;
        cellZone.enabled= false;
        cellZone.color = Color.clear;
        地表改变.gameObject.SetActive(false);
        部署单位UI = landpoint.GetComponent<SpriteRenderer>();
        部署单位UI.sprite = null;
        HPUI.SetActive(false);
        ATKUI.SetActive(false);
        异能图标.隐藏();
        st = transform.parent.localPosition;
    }

    /// <summary>
    /// 全局格子位置
    /// </summary>
    public int 全局X { get { return X + playerindex * 3; } }
    /// <summary>
    /// 全局X above offsets X by three per side, e.g. playerindex 1 with X 2 gives 5; rows are not
    /// offset, so 全局Y equals Y.
    /// </summary>
    public int 全局Y { get { return Y; } }

    /// <summary>
    /// 喝粥时格子位置
    /// </summary>
    public int PosX { get { return X; } }
    /// <summary>
    /// PosX and PosY expose the side-local coordinates without that offset.
    /// </summary>
    public int PosY { get { return Y; } }

    /// <summary>
    /// 喝粥时格子位置初始化
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    internal void 初始化(int playerindex, int x, int y)
    {
        this.playerindex = playerindex;
        this.X = x;
        this.Y = y;
        // Fixed once here, so battleSystem.本机玩家编号 must already be set when 初始化 runs.
        为本机玩家方格子 = playerindex == GameCenter.battleSystem.本机玩家编号;
    }

    void OnMouseExit()
    {
        // A press on a placed but unresolved unit becomes a drag only once the pointer leaves the
        // cell. If uiSys already has a card in use, the drag is not started.
        if (pre重部署该格单位中)
        {
            pre重部署该格单位中 = false;
            if (GameCenter.battleSystem.uiSys.当前使用卡牌 != null) return;
            已部署单位HandCard.拖动卡牌();
            // Setting the property refreshes the display, which plays "cancel" because the unit is
            // not in the battle state yet.
            重部署该格单位中 = true;
        }
        // On mobile the tip is closed by OnMouseUp instead, since there is no hover there.
        if (查看已部署卡牌中 && !Application.isMobilePlatform)
        {
            取消查看卡牌();
            return;
        }
        if (!部署悬停) return;
        部署悬停 = false;
        // Refresh first so the hover icon disappears, then tell uiSys to drop the hover highlight
        // at this global position.
        切换显示已部署单位();
        GameCenter.battleSystem.uiSys.切换部署悬停(全局X,全局Y,false);
    }

    internal void 延迟更新HP显示(float 结算延迟)
    {
        if (结算延迟 < -90) return; // 延迟时间小于-90表示不需要更新
        // Every delay of -90 or more runs the refresh. Only a positive delay waits; 0 or -1
        // refresh at once.
        StartCoroutine(dealyref(结算延迟));
    }

    IEnumerator dealyref(float 结算延迟)
    {
        if (结算延迟 > 0f)
        {
            yield return new WaitForSeconds(结算延迟);
        }
        更新HP显示();
    }

    private void 取消查看卡牌()
    {
        查看已部署卡牌中 = false;
        GameCenter.battleSystem.uiSys.CloseCardTip();
        GameCenter.battleSystem.uiSys.清除威胁范围显示();
    }

    void OnMouseEnter()
    {
        // Hover only matters while deploying or while waiting for the opponent after ending
        // deployment.
        if (GameCenter.battleSystem.uiSys == null || (GameCenter.battleSystem.State.当前阶段 != 游戏阶段.部署阶段 && GameCenter.battleSystem.State.当前阶段 != 游戏阶段.己方结束部署等待对手阶段))
        {
            return;
        }

        // With no card in use, hovering a cell that shows a card opens its tip and threat area on
        // desktop; mobile does this in OnMouseDown.
        if (!Application.isMobilePlatform && 当前使用卡牌 == null && 已部署单位 != null)
        {
            查看已部署卡牌中 = true;
            Vector2 pos = landpoint.transform.position;
            GameCenter.battleSystem.uiSys.ShowCardTip(已部署单位, pos, GameCenter.battleSystem.State.当前部署[全局X, 全局Y]);
            GameCenter.battleSystem.uiSys.显示卡牌威胁区域(全局X, 全局Y, 已部署单位, playerindex);
            return;
        }
        // Hover highlight needs a card in use that 判断格子是否可部署 accepted when 显示卡牌可用区域 last ran.
        if (当前使用卡牌 == null || !格子可部署当前卡牌) return;

        部署悬停 = true;
        GameCenter.battleSystem.uiSys.切换部署悬停(全局X, 全局Y,true);
    }

    void OnMouseUp()
    {
        // A release always ends a pending press. If the pointer had left and a drag started, the
        // release hands the card to uiSys as a drag deployment.
        pre重部署该格单位中 = false;
        if (重部署该格单位中)
        {
            GameCenter.battleSystem.uiSys.拖拽部署卡牌(已部署单位HandCard);
            重部署该格单位中 = false;

            return;
        }
        if (查看已部署卡牌中 && Application.isMobilePlatform)
        {
            取消查看卡牌();
            return;
        }
        if (当前使用卡牌 == null || !格子可部署当前卡牌) return;
        // A click requests deployment of the card in use at this cell's global position, but not
        // while BattleUI_HandCard.carddraging is set.
        if (!BattleUI_HandCard.carddraging)
            GameCenter.battleSystem.uiSys.申请部署卡牌(当前使用卡牌, 全局X, 全局Y);
    }

    IEnumerator delayPopText(string text, Color co, float delay = 0f)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        // The popup is parented under uiSys.公告位置's parent, placed at landpoint and given unit
        // scale.
        GameObject go = Instantiate(GameCenter.battleSystem.uiSys.TextPopprefab);
        Text t = go.GetComponent<Text>();
        t.text = text;
        t.color = co;
        go.transform.SetParent(GameCenter.battleSystem.uiSys.公告位置.parent);
        go.transform.position = landpoint.transform.position;
        go.transform.localScale = Vector3.one;
    }
    internal void PopText(string text, float 结算延迟)
    {
        StartCoroutine(delayPopText(text, Color.white, 结算延迟));
    }

    internal void 异能时闪动(float 持续时间, 格子区域状态 type  = 格子区域状态.异能触发)
    {
        // The coroutine runs on the blink component, so stopping blink's coroutines first cancels
        // any earlier timed flash before this one sets the zone.
        blink.StopAllCoroutines();
        blink.StartCoroutine(eventblink(持续时间, type));
    }

    IEnumerator eventblink(float 结算延迟, 格子区域状态 type)
    {
        切换区域状态(type);
        yield return new WaitForSeconds(结算延迟);
        // After the duration the zone drops to 不可使用, whatever state it had before the flash.
        切换区域状态(格子区域状态.不可使用);
    }


    public bool 重部署该格单位中
    {
        set
        {
            // Assigning the current value does nothing. Any change refreshes the display, so the
            // cancel/deploy animation follows the flag.
            if (reuse == value) return;
            reuse = value;

            切换显示已部署单位();
        }
        get
        {
            return reuse;
        }
    }
    void OnMouseDown()
    {
        if (GameCenter.battleSystem.uiSys == null) return;
        // Mobile opens tips on press rather than on hover.
        if (Application.isMobilePlatform && 当前使用卡牌 == null&&已部署单位!=null)
        {
            查看已部署卡牌中 = true;
            Vector2 pos = landpoint.transform.position;
            // The tip is moved away from the finger: above 480 it shifts down by 230, otherwise up
            // by 280, so y 600 becomes 370 and y 300 becomes 580.
            pos.y = pos.y > 480f ? pos.y - 230f : pos.y + 280f;
            GameCenter.battleSystem.uiSys.ShowCardTip(已部署单位, pos, GameCenter.battleSystem.State.当前部署[全局X, 全局Y]);
            GameCenter.battleSystem.uiSys.显示卡牌威胁区域(全局X, 全局Y, 已部署单位, playerindex);
        }
        // Only a placed card with no unit yet in the battle state can be picked up again, only in
        // the deployment phases and never during replay.
        if (已部署单位 == null || 已存在单位 || (GameCenter.battleSystem.State.当前阶段 != 游戏阶段.部署阶段 && GameCenter.battleSystem.State.当前阶段 != 游戏阶段.己方结束部署等待对手阶段)) return;
        if (GameCenter.battleSystem.State.录像回放) return;
        pre重部署该格单位中 = true;
    }

    internal void 显示卡牌可用区域(BattleUI_HandCard usecard)
    {
        当前使用卡牌 = usecard;
        // Null means the card was released: hover and tip end before deployability and the zone
        // tint are recomputed.
        if (当前使用卡牌 == null)
        {
            OnMouseExit();
            取消查看卡牌();
        }
        // Cached result used by hover, click and 返回区域可部署状态.
        格子可部署当前卡牌 = 判断格子是否可部署();
        切换区域状态(格子可部署当前卡牌 ? 格子区域状态.可使用 : 格子区域状态.不可使用);
    }

    internal void 异能时闪动单位(float 持续时间, bool 描边)
    {
        // A call while a flash is running stops it instead of starting another.
        if (闪动中)
        {
            停止闪动();
            return;
        }
        // An outline flash needs a visible unit sprite; a plain flash always runs.
        if (部署单位UI.enabled || !描边)
        {
            StartCoroutine(单位闪动(持续时间,描边));
        }
    }

    IEnumerator 单位闪动(float 持续时间, bool 描边)
    {
        闪动中 = true;
        if (描边)
        {
            // The outline shader and the Blink animator bool go on together. 停止闪动 reverts both
            // only when the shader is not already Normshader.
            部署单位UI.material.shader = GameCenter.battleSystem.uiSys.outlineshader;
            动作控制器.SetBool("Blink", true);
        }
        // Parent snaps to its home position, and uiSys's blur animator stays on for the whole
        // duration.
        transform.parent.localPosition = st;
        GameCenter.battleSystem.uiSys.模糊动画控制器.SetBool("On",true);
        yield return new WaitForSeconds(持续时间);
        停止闪动();
    }

    void 停止闪动()
    {
        if(部署单位UI.material.shader!= GameCenter.battleSystem.uiSys.Normshader)
        {
            部署单位UI.material.shader = GameCenter.battleSystem.uiSys.Normshader;
            动作控制器.SetBool("Blink", false);
        }
        GameCenter.battleSystem.uiSys.模糊动画控制器.SetBool("On", false);
        transform.parent.localPosition = st;
        闪动中 = false;
    }

    /// <summary>
    /// Zone overlay states; 治疗范围 and 异能触发 take the implicit values 3 and 4.
    /// </summary>
    internal enum 格子区域状态
    {
        可使用 = 0,
        威胁范围 = 1,
        不可使用 = 2,
        治疗范围, 异能触发
    }

    internal void 切换区域状态(格子区域状态 type)
    {
        switch (type)
        {
            case 格子区域状态.可使用:
                cellZone.enabled = true;
                // 可使用 and 异能触发 give blink.渐变 blue colours with alpha 0.7 and 0.3. 威胁范围 and 治疗范围
                // give red with alpha 0.3 and 0.7, all with 0.5.
                blink.渐变(new Color(0f, 0.5f, 1f, 0.7f), new Color(0f, 0.5f, 1f, 0.3f), 0.5f);
                break;
            case 格子区域状态.不可使用:
                // Hides the overlay, turns blink off, makes the colour fully transparent and stops
                // blink's coroutines, which also cancels an eventblink in progress.
                cellZone.enabled = false;
                blink.On = false;
                cellZone.color = new Color(1, 0, 0, 0);
                blink.StopAllCoroutines();
                break;
            case 格子区域状态.威胁范围:
                cellZone.enabled = true;
                blink.渐变(new Color(1f, 0f, 0f, 0.3f), new Color(1f, 0f, 0f, 0.7f), 0.5f);
                break;
            case 格子区域状态.治疗范围:
                cellZone.enabled = true;
                blink.渐变(new Color(1f, 0f, 0f, 0.3f), new Color(1f, 0f, 0f, 0.7f), 0.5f);
                break;
            case 格子区域状态.异能触发:
                cellZone.enabled = true;
                blink.渐变(new Color(0f, 0.5f, 1f, 0.7f), new Color(0f, 0.5f, 1f, 0.3f), 0.5f);
                break;
            default:
                break;
        }
    }

    private bool 判断格子是否可部署()
    {
        if (当前使用卡牌 == null)
        {
            return false;
        }
        if (当前使用卡牌.Cardmod.类型 == 卡牌类型.单位)
        {
            // Unit cards need a cell on the local player's side that holds no unit in the battle
            // state.
            if (playerindex != GameCenter.battleSystem.本机玩家编号) return false;
            if (GameCenter.battleSystem.State.当前部署[全局X, Y]!=null) return false;
        }
        else
        {
            // Other cards are read as dCard_Other. 区域类型 restricts the side, then 格子要求 demands an
            // empty or an occupied cell; any other requirement passes.
            dCard_Other od = 当前使用卡牌.Cardmod as dCard_Other;
            if (od.区域类型 == 区域类型.我区域 && !为本机玩家方格子)
            {
                return false;
            }
            if (od.区域类型 == 区域类型.敌区域 && 为本机玩家方格子)
            {
                return false;
            }
            战场单位 cell = GameCenter.battleSystem.State.当前部署[全局X, Y];
            switch (od.格子要求)
            {
                case 格子要求.无单位:
                    if (cell != null) return false;
                    break;
                case 格子要求.有单位:
                    if (cell == null) return false;
                    break;
                default:
                    //没有任何需求的法术无需判断
                    break;
            }
        }

        return true;
    }

    internal void 冰封格子(float 延迟, bool 是冰封 = true)
    {
        if (是冰封)
        {
            // Freezing fades the overlay in after the delay; unfreezing hides it at once.
            StartCoroutine(冰冻动画(延迟));
        }
        else
        {
            地表改变.gameObject.SetActive(false);
        }
    }

    IEnumerator 冰冻动画(float 延迟)
    {
        if (延迟 > 0f)
        {
            yield return new WaitForSeconds(延迟);
        }
        地表改变.gameObject.SetActive(true);
        // 渐变时间 counts down from 0.2, so alpha rises from about 0 to 0.4; with 0.1 seconds left it
        // is 0.2. The line after the loop pins it to exactly 0.4.
        float 渐变时间 = 0.2f;
        while(渐变时间 > 0f)
        {
            渐变时间 -= Time.deltaTime;
            地表改变.color = new Color(1, 1, 1, Mathf.Lerp(0.4f, 0f, 渐变时间 / 0.2f));
            yield return 0;
        }
        地表改变.color = new Color(1, 1, 1, 0.4f);
    }

    /// <summary>
    /// 移除一张单位部署，不做实际逻辑处理，相关渲染后面会统一处理
    /// </summary>
    /// <param name="相关手牌"></param>
    internal void 取消部署(BattleUI_HandCard 相关手牌)
    {
        // If this cell shows the given hand card as its unit, the cell forgets it and redraws.
        // Otherwise the card's 部署格 is cleared and its marker returns under the hand card at zero
        // scale.
        if (已部署单位 != null && 已部署单位HandCard == 相关手牌)
        {
            已部署单位 = null;
            已部署单位HandCard = null;
            切换显示已部署单位();
        }
        else
        {
            相关手牌.部署格 = null;
            相关手牌.部署标记UI.transform.SetParent(相关手牌.transform);
            相关手牌.部署标记UI.transform.localScale = Vector3.zero;
        }

    }

    /// <summary>
    /// 增加一张部署信息，不做实际逻辑处理，相关渲染后面会统一处理
    /// </summary>
    internal void 实施单位部署(int 卡牌ID ,float 结算延迟, BattleState.单位生成表现枚举 方式)
    {
        // Cards_Dic must hold 卡牌ID as a unit card. The unit counts as existing at once and hand
        // card references are dropped, while its appearance waits for the delay.
        dCard_Unit dcard = GameDatas.Cards_Dic[卡牌ID] as dCard_Unit;

        已部署单位 = dcard;
        已存在单位 = true;
        已部署单位HandCard = null;
        OtherCard = null;

        StartCoroutine(单位出现动画(结算延迟, 方式, 卡牌ID));
    }

    IEnumerator 单位出现动画(float 结算延迟, BattleState.单位生成表现枚举 方式, int 卡牌ID)
    {
        if (结算延迟 > 0f)
        {
            yield return new WaitForSeconds(结算延迟);
        }
        // Zone tint and blink are cleared before the unit appears.
        cellZone.enabled = false;
        blink.StopAllCoroutines();
        switch (方式)
        {
            case BattleState.单位生成表现枚举.渐入:
                切换显示已部署单位();
                if (GameCenter.IsSpineAnimation && spineModel != null)
                {
                    spineModel.SetTweenColor(new Color(1f, 1f, 1f));
                }
                // 渐入 plays "In" on layer 2 and tweens an existing Spine model to white; 瞬间切换 sets
                // the colour directly.
                动作控制器.Play("In", 2);
                break;
            case BattleState.单位生成表现枚举.瞬间切换:
                切换显示已部署单位();
                if (GameCenter.IsSpineAnimation && spineModel != null)
                {
                    spineModel.SetColor(new Color(1f, 1f, 1f, 1f));
                }
                break;
            case BattleState.单位生成表现枚举.克隆:
                // 克隆 shows the clone effect prefab with the unit's sprite and waits one second
                // before displaying the unit itself.
                GameObject ghost = Instantiate(GameCenter.battleSystem.uiSys.克隆单位表现特效, landpoint.transform.parent);
                ghost.transform.localPosition = Vector3.zero;
                ghost.transform.localScale = Vector3.one;
                ghost.GetComponent<SpriteRenderer>().sprite = GameDatas.UseSprite(已部署单位.图片精灵);
                yield return new WaitForSeconds(1f);
                切换显示已部署单位();
                if (GameCenter.IsSpineAnimation && spineModel != null)
                {
                    spineModel.SetColor(new Color(1f, 1f, 1f, 1f));
                }
                break;
            // 无 changes nothing visible; the data fields were already set by 实施单位部署.
            case BattleState.单位生成表现枚举.无:
                break;
            default:
                break;
        }
    }

    internal void 生成部署卡牌UI(BattleUI_HandCard cardUI)
    {
        dCard dcard = cardUI.Cardmod;
        if (dcard.类型 == 卡牌类型.单位)
        {
            // A unit card becomes the cell's pending unit and is drawn at once.
            已部署单位HandCard = cardUI;
            已部署单位 = dcard as dCard_Unit;
            切换显示已部署单位();
        }
        else
        {
            // Other cards keep their hand card. The marker is moved into the vertical layout,
            // scaled 1.2, placed first and the layout recomputed, so the newest marker sits on
            // top.
            OtherCard = cardUI;
            cardUI.部署格 = this;
            cardUI.部署标记UI.transform.SetParent(已部署辅助卡牌区域.transform);
            cardUI.部署标记UI.transform.localScale = Vector3.one*1.2f;
            cardUI.部署标记UI.transform.localPosition = Vector3.zero;
            cardUI.部署标记UI.transform.SetAsFirstSibling();
            已部署辅助卡牌区域.SetLayoutVertical();
        }


    }

    /// <summary>
    /// 根据当前情况更新显示
    /// </summary>
    public void 切换显示已部署单位()
    {
        // Labels refresh first, which also updates 已存在单位 used for the animator state at the end.
        更新HP显示();

        // The hover icon shows only while hovering with a card in use; only unit cards change its
        // sprite.
        使用卡牌悬停图标.enabled = 部署悬停 && 当前使用卡牌!=null;
        if (当前使用卡牌!=null)
        {
            dCard_Unit card = 当前使用卡牌.Cardmod as dCard_Unit;
            if (card != null)
            {
                使用卡牌悬停图标.sprite = GameDatas.UseSprite(card.图片精灵);
            }

        }

        // No card: clear the sprite and release any Spine model.
        if (已部署单位 == null)
        {
            部署单位UI.sprite = null;
            if (GameCenter.IsSpineAnimation)
            {
                if (spineModel != null)
                {
                    Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, true);
                    spineModel = null;
                }
            }
        }
        else
        {
            if (GameCenter.IsSpineAnimation)
            {
                // In Spine mode a unit card gets a model from its action table entry, created once
                // and kept while it exists. The model runs an idle loop at alpha 0.5, scaled by
                // Scaling divided by 10000, so 15000 gives 1.5.
                if (已部署单位.类型 == 卡牌类型.单位) 
                {
                    if (spineModel == null)
                    {
                        T_cardactionBean t = SrcFactory.t_cardactionContainer.GetBean(已部署单位.ID);
                        if (t != null)
                        {
                            spineModel = Singleton<SpineModelMgr>.Instance.CreateDynamicModel(t.Spine_id, t.Id, ModelType.Battle);
                            if (spineModel == null)
                            {
                                // A failed creation logs the card ID and returns before the
                                // animator state below is played.
                                FLogger.LogErrorFormat("战场卡牌动画创建失败 === {0}", 已部署单位.ID);
                                return;
                            }
                            spineModel.SetParent(landpoint.transform);
                            spineModel.SetRotation(Quaternion.identity);
                            spineModel.SetPosition(Vector3.zero);
                            spineModel.SetScale(new Vector3(t.Scaling / 10000f, t.Scaling / 10000f, t.Scaling / 10000f));
                            spineModel.SetAlpha(0.5f);
                            spineModel.Play(0, AnimConstDefine.Idle, true, 1f);

                        }
                    }
                }
                else
                {
                    // Non-unit cards use the sprite path even in Spine mode.
                    if (spineModel != null)
                    {
                        Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, true);
                        spineModel = null;
                    }
                    部署单位UI.sprite = GameDatas.UseSprite(已部署单位.图片精灵);
                    // Outline thickness is 5 pixels as a fraction of the sprite size, e.g. 0.05
                    // for a sprite 100 pixels wide.
                    部署单位UI.material.SetFloat("_OutLineW", 5f / 部署单位UI.sprite.rect.width);
                    部署单位UI.material.SetFloat("_OutLineH", 5f / 部署单位UI.sprite.rect.height);
                }
            }
            else
            {
                /// 销毁模型
                if (spineModel != null)
                {
                    // Sprite mode never keeps a Spine model.
                    Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, true);
                    spineModel = null;
                }
                部署单位UI.sprite = GameDatas.UseSprite(已部署单位.图片精灵);
                部署单位UI.material.SetFloat("_OutLineW", 5f / 部署单位UI.sprite.rect.width);
                部署单位UI.material.SetFloat("_OutLineH", 5f / 部署单位UI.sprite.rect.height);
            }
        }

        // Layer 2 state: "cancel" while a placed card is being dragged off, "UnitHighLightOff" for
        // a unit in the battle state, "bushu" for a pending placement.
        if (重部署该格单位中 && !已存在单位)
        {
            动作控制器.Play("cancel", 2);
        }
        else
        {
            动作控制器.Play(已存在单位 ? "UnitHighLightOff" : "bushu", 2);
        }
    }

    internal void 显示威胁范围(int X, int Y, dCard cardmod,int 卡牌所属玩家index)
    {
        // X and Y are the global coordinates of the card's origin cell; units and other cards
        // follow different area rules.
        if (cardmod.类型 == 卡牌类型.单位)
        {
            切换区域状态(格子在单位威胁范围内(X, Y, cardmod,卡牌所属玩家index));
        }
        else
        {
            切换区域状态(格子在法术威胁范围内(X, Y, cardmod, 卡牌所属玩家index));
        }

    }

    private 格子区域状态 格子在法术威胁范围内(int x, int y, dCard cardmod,int 卡牌所属玩家index)
    {
        dCard_Other otherCard = cardmod as dCard_Other;
        // Cards limited to one side never threaten cells on the other; those cells fall back to
        // their deployability tint.
        if (otherCard.区域类型 == 区域类型.我区域 && playerindex != 卡牌所属玩家index)
        {
            return 返回区域可部署状态();
        }
        if (otherCard.区域类型 == 区域类型.敌区域 && playerindex == 卡牌所属玩家index)
        {
            return 返回区域可部署状态();
        }
        switch (otherCard.影响范围)
        {
            case 影响范围.十字:
                // 十字 covers the origin and its four neighbours at Manhattan distance 1: from (4,1)
                // that is (4,1), (3,1), (5,1), (4,0) and (4,2).
                if (Mathf.Abs(x - 全局X) + Mathf.Abs(y - 全局Y) == 1)
                {
                    return 格子区域状态.威胁范围;
                }
                else if (x == 全局X && y == 全局Y)
                {
                    return 格子区域状态.威胁范围;
                }
                break;
            // 单列 matches cells with the same Y, 单排 cells with the same X.
            case 影响范围.单列:
                if (y == 全局Y)
                {
                    return 格子区域状态.威胁范围;
                }
                break;
            case 影响范围.单排:
                if (x == 全局X)
                {
                    return 格子区域状态.威胁范围;
                }
                break;
            case 影响范围.单格:
                if (x == 全局X && y == 全局Y)
                {
                    return 格子区域状态.威胁范围;
                }
                break;
            // 全体 and any unlisted range mark every cell on an allowed side.
            case 影响范围.全体:
            default:
                return 格子区域状态.威胁范围;
            
        }

        return 返回区域可部署状态();
    }

    /// <summary>
    /// 单位无法选中格子，该格在单位决策前就会lock
    /// </summary>
    /// <param name="tX"></param>
    /// <param name="tY"></param>
    /// <param name="cardmod"></param>
    /// <param name="所属玩家INDEX"></param>
    /// <returns></returns>
    private 格子区域状态 格子在单位威胁范围内(int tX, int tY, dCard cardmod,int 所属玩家INDEX)
    {
        // A unit marks only cells in its own row on other sides. Same-row cells on its own side
        // get their overlay reset.
        if (全局Y != tY) return 返回区域可部署状态();
        if (playerindex == 所属玩家INDEX)
        {
            清除威胁范围显示();
            return 返回区域可部署状态();
        }
        return 格子区域状态.威胁范围;
    }

    /// <summary>
    /// 无关威胁的区域
    /// </summary>
    private 格子区域状态 返回区域可部署状态()
    {
        // With no card in use 格子可部署当前卡牌 is false, so the overlay is hidden.
        if (格子可部署当前卡牌) return 格子区域状态.可使用;
        return 格子区域状态.不可使用;
    }

    internal void 更新HP显示()
    {
        // Labels show only while the cell has a card.
        HPUI.SetActive(已部署单位 != null);
        ATKUI.SetActive(已部署单位 != null);
        if (已部署单位 == null)
        {
            异能图标隐藏();
            return;
        }
        // A unit in the battle state takes precedence over card data, and its values are compared
        // with its template. Lower shows red, higher green and equal white, e.g. HP 3 against a
        // template of 5 is red.
        战场单位 UD = GameCenter.battleSystem.State.当前部署[全局X, 全局Y];
        已存在单位 = (UD != null);
        提示攻防变化(UD);
        if (已存在单位)
        {

            ATKtext.text = UD.数据.攻击.ToString();
            HPtext.text = UD.数据.生命.ToString();
            异能图标刷新(UD);
            if (UD.数据.生命 < UD.单位模版.数据.生命)
            {
                HPtext.color = new Color32(240, 109, 109, 255);
  
            }
            else if (UD.数据.生命 > UD.单位模版.数据.生命)
            {
               
                HPtext.color =new Color32(116, 242, 132, 255);
            }
            else
            {
                HPtext.color =new Color(1,1,1,1);
            }
            if (UD.数据.攻击 > UD.单位模版.数据.攻击)
            {
               
                ATKtext.color = new Color32(116, 242, 132, 255);
            }
            else if (UD.数据.攻击 == UD.单位模版.数据.攻击)
            {
                ATKtext.color = new Color(1,1,1,1);
            }
            else
            {
                ATKtext.color =new Color32(240, 109, 109, 255);
            }
            // 虚体 above zero draws the unit at half alpha.
            部署单位UI.material.SetFloat("_Alpha", UD.数据.虚体 > 0 ? 0.5f : 1f );
        }

        else
        {
            // A pending placement shows the card's base values in white at full alpha.
            异能图标刷新(已部署单位);
            HPtext.text = 已部署单位.数据.生命.ToString();
            ATKtext.text = 已部署单位.数据.攻击.ToString();
            ATKtext.color =new Color(1,1,1,1);
            HPtext.color =new Color(1,1,1,1);
            部署单位UI.material.SetFloat("_Alpha", 1f);
        }

  
    }

    private void 异能图标刷新(dCard_Unit uD)
    {
        异能图标.刷新(uD.数据);
    }
    private void 异能图标刷新(战场单位 uD)
    {
        异能图标.刷新(uD.数据);
    }
    private void 异能图标隐藏()
    {
        异能图标.隐藏();
    }

    private void 提示攻防变化(战场单位 UD)
    {
        // Null resets tracking. The first refresh of a unit only records its values; later
        // refreshes of the same unit pulse each label whose value changed.
        if (UD == null)
        {
            之前单位 = null;
            return;
        }
        if (之前单位 != UD)
        {
            之前单位 = UD;
            之前HP = UD.数据.生命;
            之前ATK = UD.数据.攻击;
        }
        else
        {
            if (之前HP != UD.数据.生命)
            {
                StartCoroutine(Blink(HPUI.transform));
                之前HP = UD.数据.生命;
            }
            if (之前ATK != UD.数据.攻击)
            {
                StartCoroutine(Blink(ATKUI.transform));
                之前ATK = UD.数据.攻击;
            }
        }
    }

    IEnumerator Blink(Transform go)
    {
        float dt = 0.2f;
        // The base scale keeps the sign of the current X scale, so a mirrored label stays
        // mirrored.
        Vector3 sc = new Vector3(go.transform.localScale.x > 0 ? 0.006f : -0.006f, 0.006f, 1);
        while (dt > 0)
        {
            // The factor Lerp(1,2,dt*5) starts at 2 and shrinks to 1 over 0.2 seconds; at dt 0.1
            // it is 1.5.
            go.localScale = sc * Mathf.Lerp(1f, 2f, dt * 5);
            dt -= Time.deltaTime;
            yield return 0;
        }
        go.localScale = sc;
    }

    internal void 清除威胁范围显示()
    {
        // Resets the overlay to the deployability tint; blink is fetched here if still null, as
        // before Start has run.
        cellZone.enabled = false;
        if (blink == null)
        {
            blink = GetComponent<SpriteColorBlink>();
            blink.StopAllCoroutines();
        }
        if (格子可部署当前卡牌)
        {
            切换区域状态(格子区域状态.可使用);
        }
        else
        {
            切换区域状态(格子区域状态.不可使用);
        }
    }

    internal void 单位消失表现(BattleState.单位离场表现枚举 表现方式, float 表现延迟时间 = 0f, int ID =0)
    {
        // Data is cleared at once so the cell reads as empty for later checks; visuals follow
        // after the delay.
        已部署单位 = null;
        已存在单位 = false;
        StartCoroutine(单位渐出消失(表现方式, 表现延迟时间, ID));
    }

    IEnumerator 单位渐出消失(BattleState.单位离场表现枚举 表现方式, float 表现延迟时间 = 0f, int ID =0)
    {
        if (表现延迟时间 > 0f)
        {
            yield return new WaitForSeconds(表现延迟时间);
        }

        // With 已部署单位 null this refresh hides the labels and ability icons.
        更新HP显示();
        if (GameCenter.IsSpineAnimation)
        {
            if (spineModel != null)
            {
                // Spine mode destroys the model for every mode except 无. It adds a death sound for
                // the two vanish modes and a uiSys effect for 回手 and 幻像消失, then spineModel is
                // cleared.
                switch (表现方式)
                {
                    case BattleState.单位离场表现枚举.瞬间消失:
                        AudioPlayer.PlayUI("se_enemy_dead");
                        Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, false);
                        break;
                    case BattleState.单位离场表现枚举.渐隐消失:
                        AudioPlayer.PlayUI("se_enemy_dead");
                        Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, false);
                        break;
                    case BattleState.单位离场表现枚举.回手:
                        Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, false);
                        GameCenter.battleSystem.uiSys.表现回手卡牌(landpoint.transform.parent,ID);
                        break;
                    case BattleState.单位离场表现枚举.幻像消失:
                        Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, false);
                        GameCenter.battleSystem.uiSys.表现幻像消失(landpoint.transform.parent, 部署单位UI.sprite);
                        break;
                    case BattleState.单位离场表现枚举.无:
                        break;
                    case BattleState.单位离场表现枚举.系统:
                        Singleton<SpineModelMgr>.Instance.DestoryUnit(spineModel.OnlyID, false);
                        break;
                    default:
                        break;
                }
                spineModel = null;
            }
        }
        else
        {
            // Sprite mode plays "UnitDisp" on layer 2 for 渐隐消失 and "hide" for the other visible
            // modes.
            if (动作控制器 == null) yield break;
            动作控制器.SetBool("Blink",false);
            switch (表现方式)
            {
                case BattleState.单位离场表现枚举.瞬间消失:
                    AudioPlayer.PlayUI("se_enemy_dead");
                    动作控制器.Play("hide", 2);
                    break;
                case BattleState.单位离场表现枚举.渐隐消失:
                    AudioPlayer.PlayUI("se_enemy_dead");
                    动作控制器.Play("UnitDisp", 2);
                    break;
                case BattleState.单位离场表现枚举.回手:
                    动作控制器.Play("hide", 2);
                    GameCenter.battleSystem.uiSys.表现回手卡牌(landpoint.transform.parent, ID);
                    break;
                case BattleState.单位离场表现枚举.幻像消失:
                    动作控制器.Play("hide", 2);
                    GameCenter.battleSystem.uiSys.表现幻像消失(landpoint.transform.parent, 部署单位UI.sprite);
                    break;
                case BattleState.单位离场表现枚举.无:
                    break;
                case BattleState.单位离场表现枚举.系统:
                    动作控制器.Play("hide", 2);
                    break;
                default:
                    break;
            }
        }
    }

    internal void POPHEAL(int 治疗, float delay)
    {
        // Heals use the same popup as damage, in green; positive values get a plus sign.
        StartCoroutine(delayPopDam(治疗, Color.green, delay));
    }

    internal void 攻击动作(攻击动作枚举 动作, float 动作延迟)
    {
        StartCoroutine(延迟动画(动作,动作延迟));
    }

    private IEnumerator 延迟动画(攻击动作枚举 动作, float 动作延迟)
    {
        if (动作延迟 > 0f)
        {
            yield return new WaitForSeconds(动作延迟);
        }
        switch (动作)
        {
            case 攻击动作枚举.None:
                break;
            // 普攻 plays Attack1 and then loops Idle in Spine mode, or fires the ATK trigger.
            case 攻击动作枚举.普攻:
                if (GameCenter.IsSpineAnimation)
                {
                    if (spineModel != null)
                    {
                        spineModel.UnionPlay(0, AnimConstDefine.Attack1, false, AnimConstDefine.Idle, true, 1f, 0);
                    }
                }
                else
                {
                    动作控制器.SetTrigger("ATK");
                }
                break;
            case 攻击动作枚举.Skill1:
            case 攻击动作枚举.Skill2:
            case 攻击动作枚举.Skill3:
            // Skills and any other value play the Skill animation, or fire a trigger named after
            // the enum value, e.g. "Skill2".
            default:
                if (GameCenter.IsSpineAnimation)
                {
                    if (spineModel != null)
                    {
                        spineModel.UnionPlay(0, AnimConstDefine.Skill, false, AnimConstDefine.Idle, true, 1f, 0);
                    }
                }
                else
                {
                    动作控制器.SetTrigger(动作.ToString());
                }
                break;
        }
    }

    internal void 单位移动表现(BattleCell from, dCard_Unit unit, float 结算延迟)
    {
        // Hover is cleared so the redraw after the move shows no hover icon.
        部署悬停 = false;

        StartCoroutine(单位移动动画(from, 结算延迟));
    }

    IEnumerator 单位移动动画(BattleCell from, float 结算延迟)
    {
        // Two temporary sprites copy each cell's current sprite and cross over: go1 travels from
        // the source cell to this one, go2 the other way.
        Vector3 stpos = this.部署单位UI.transform.position;
        Vector3 edpos = from.部署单位UI.transform.position;
        GameObject go1 = new GameObject();
        go1.layer = 5;
        SpriteRenderer sp = go1.AddComponent<SpriteRenderer>();
        go1.transform.SetParent(this.部署单位UI.transform.parent);
        go1.transform.position = from.部署单位UI.transform.position;
        go1.transform.localScale = this.部署单位UI.transform.localScale;
        sp.sprite = from.部署单位UI.sprite;
        sp.color = from.部署单位UI.color;
        GameObject go2 = new GameObject();
        go2.layer = 5;
        sp = go2.AddComponent<SpriteRenderer>();
        go2.transform.SetParent(from.部署单位UI.transform.parent);
        go2.transform.position = this.部署单位UI.transform.position;
        go2.transform.localScale = from.部署单位UI.transform.localScale;
        sp.sprite = this.部署单位UI.sprite;
        sp.color = this.部署单位UI.color;
        Vector3 dv = edpos - stpos;
        // dv is the path rotated by 90 degrees and scaled by 0.4, the sideways bulge of the arc.
        dv = new Vector3(dv.y, -dv.x) * 0.4f;
        // If a positive delay remains after one frame, both cells hide their real units at once
        // while the copies wait.
        结算延迟 -= Time.deltaTime;
        if (结算延迟 > 0f)
        {
            单位消失表现(BattleState.单位离场表现枚举.瞬间消失, 0f);

            from.单位消失表现(BattleState.单位离场表现枚举.瞬间消失, 0f);

            yield return new WaitForSeconds(结算延迟);
        }
        // Over 0.4 seconds the factor 0.2-|0.2-dt| rises from 0 to 0.2 at the midpoint and back,
        // so the copies curve on opposite sides and end on the exact points.
        float dt = 0.4f;
        while (dt > 0)
        {
            dt -= Time.deltaTime;
            go2.transform.position = Vector3.Lerp(edpos, stpos, dt / 0.4f) + dv * (0.2f - Mathf.Abs(0.2f - dt));
            go1.transform.position = Vector3.Lerp(stpos, edpos, dt / 0.4f) - dv * (0.2f - Mathf.Abs(0.2f - dt));
            yield return 0;
        }
        go2.transform.position = edpos;
        go1.transform.position = stpos;
        yield return 0;
        Destroy(go1);
        Destroy(go2);
        // Afterwards both cells reload their unit from the battle state, which must already
        // reflect the move, and redraw.
        from.已存在单位 = GameCenter.battleSystem.State.当前部署[from.全局X, from.全局Y] != null;
        if (from.已存在单位)
        {
            from.已部署单位 = GameCenter.battleSystem.State.当前部署[from.全局X, from.全局Y].单位模版;
        }
        else
        {
            from.已部署单位 = null;
        }
        已存在单位 = GameCenter.battleSystem.State.当前部署[全局X, 全局Y] != null;
        if (已存在单位)
        {
            已部署单位 = GameCenter.battleSystem.State.当前部署[全局X, 全局Y].单位模版;
        }
        else
        {
            已部署单位 = null;
        }
        from.切换显示已部署单位();
        切换显示已部署单位();
    }

    internal void POPDam(int 攻击, float delay)
    {
        // Damage uses red; the value is shown as passed, so -3 shows "-3".
        StartCoroutine(delayPopDam(攻击,Color.red, delay));
    }
    IEnumerator delayPopDam(int 数值,Color co, float delay = 0f)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay); 
        }

        // No popup for zero or for an empty cell, though a unit carrying 消灭印记 still plays
        // UnitDead.
        战场单位 UD = GameCenter.battleSystem.State.当前部署[全局X, 全局Y];
        if (数值 == 0 || UD == null)
        {
            if (UD != null && UD.消灭印记)
            {
                动作控制器.Play("UnitDead", 2);
            }
            yield break;
            
        }
        GameObject go = Instantiate(GameCenter.battleSystem.uiSys.Damprefab);
        Text t = go.GetComponentInChildren<Text>();
        // Positive values get a plus sign: 4 shows "+4", -4 shows "-4".
        t.text = (数值 > 0 ? "+" : string.Empty) + 数值;
        t.color = co;
        go.transform.SetParent(GameCenter.battleSystem.uiSys.公告位置.parent);
        // The popup sits 55 units above the cell at 1.5 scale.
        go.transform.position = landpoint.transform.parent.position + Vector3.up * 55f;
        go.transform.localScale = Vector3.one * 1.5f;

        更新HP显示();
        // Negative values are hits. Spine mode flashes the model red and tweens it back to white.
        // Sprite mode plays an impact sound and fires HighL, and for a marked unit waits a frame
        // before UnitDead on layer 0.
        if (数值 < 0)
        {
            //伤害

            if (GameCenter.IsSpineAnimation)
            {
                if (spineModel != null)
                {
                    spineModel.SetColor(new Color(1f, 0f, 0f, 1f));
                    spineModel.SetTweenColor(new Color(1f, 1f, 1f, 1f));
                }


            }

            else
            {
                // Integer Random.Range excludes the upper bound, so r is 0 or 1 with even odds.
                int r = UnityEngine.Random.Range(0, 2);
                if (r < 1)
                {
                    AudioPlayer.PlayUI("sound_eff_impact_crush");
                }
                else
                {
                    AudioPlayer.PlayUI("sound_eff_impact_slash");
                }
                动作控制器.SetTrigger("HighL");
                if (UD != null && UD.消灭印记)
                {
                    yield return 1;
                    动作控制器.Play("UnitDead", 0);
                }
            }

        }
        yield break;
    }

    public void SetEffectInfo(Transform tar, Transform caster)
    {
        // Forwards effect targets to the Spine model; does nothing in sprite mode or without a
        // model.
        if (spineModel != null)
        {
            spineModel.SetEffectInfo(tar, caster);
        }
    }
}
