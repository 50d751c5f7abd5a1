/*
 * Runs one hand card in the battle UI: it wires pointer events on the card and on its deploy
 * marker, shows the card tip on press, and lets the local player drag the card during the deploy
 * phase. Update calls dragmove every frame, which moves Body, the unit sprite or the marker
 * according to pointer height. A release passes the card to GameCenter.battleSystem.uiSys through
 * 拖拽部署卡牌 and then 使用卡牌(null), and CancelDrag restores the card's look. 更新卡牌 fills the visuals from
 * a 手牌. 显示出卡牌 and 隐藏卡牌 animate the card in and out with coroutines that change the LayoutElement
 * width and Body's local position. 初始化 must run before those animations, because it records the
 * player index and the full card width.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BattleUI_HandCard : MonoBehaviour
{
    /// <summary>
    /// Drag state of the card: 拖动中 is set by 拖动卡牌 and is the only state dragmove, up and EndDrag
    /// act on; 突出卡牌 sets 使用中; 更新卡牌 and 取消使用 reset it to 正常.
    /// </summary>
    public enum 卡牌UI状态
    {
        正常,
        使用中,
        拖动中
    }

    public Image pic;
    public Text Cost;
    public Text CardName;
    public Image boarder;

    public Image RaceBg;

    public EventTrigger et;
    public GameObject Body;
    public LayoutElement le;

    [HideInInspector]
    public dCard Cardmod;

    [HideInInspector]
    public Vector3 stpos;

    public EventTrigger 部署标记et;
    private Color 底色;
    private Color 边色;
    /// <summary>
    /// Full preferred width captured in 初始化; the show and hide animations grow the layout width to
    /// this value or shrink it from it.
    /// </summary>
    private float cardwidth;
    private bool 悬停;
    private float DragTime;
    public GameObject 取消提示;

    public SpriteRenderer 单位精灵;

    /// <summary>
    /// Static, so one flag is shared by all hand cards: it is set when any card starts a drag and
    /// cleared in CancelDrag.
    /// </summary>
    public static bool carddraging;

    private Vector3 和触摸点差距;
    private float Ysc = 240;

    private int playerIndex;

    public Animator 弃牌动画;

    private bool 悬停于格子;
    public GameObject ShowEffect;
    /// <summary>
    /// Backing field of 已部署; it also decides in CancelDrag whether the deploy marker is pulled back
    /// under this card.
    /// </summary>
    private BattleCell isused;

    [HideInInspector]
    public 卡牌UI状态 状态;
    public GameObject 部署标记UI;
    public Image 部署标记Icon;

    public Color 普通卡框;
    public Color 稀有卡框;
    public Color 史诗卡框;
    public Color 传说卡框;
    public Color 普通卡框边;
    public Color 稀有卡框边;
    public Color 史诗卡框边;
    public Color 传说卡框边;

    internal BattleCell 部署格;
    public int CARDGUID;
    public Image bg;

    public 手牌 Card;

    public GameObject[] 被洞察后显示物体;
    public bool 洞察;

    internal bool 烧卡悬停中;
    // Use this for initialization
    private void Start()
    {
        // Each event type gets its own TriggerEvent, but that same instance goes into both the
        // card's trigger and the marker's trigger, so a press on either runs the same handler.
        EventTrigger.TriggerEvent cevent;

        cevent = new EventTrigger.TriggerEvent();
        cevent.AddListener(click);
        et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerClick, callback = cevent });

        cevent = new EventTrigger.TriggerEvent();
        cevent.AddListener(Down);
        et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown, callback = cevent });
        if (部署标记et != null)
        {
            部署标记et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown, callback = cevent });
        }

        cevent = new EventTrigger.TriggerEvent();
        cevent.AddListener(up);
        et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerUp, callback = cevent });
        if (部署标记et != null)
        {
            部署标记et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerUp, callback = cevent });
        }

        cevent = new EventTrigger.TriggerEvent();
        cevent.AddListener(BeginDragIcon);
        et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.BeginDrag, callback = cevent });
        if (部署标记et != null)
        {
            部署标记et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.BeginDrag, callback = cevent });
        }

        cevent = new EventTrigger.TriggerEvent();
        cevent.AddListener(Drag);
        et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Drag, callback = cevent });
        if (部署标记et != null)
        {
            部署标记et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Drag, callback = cevent });
        }

        cevent = new EventTrigger.TriggerEvent();
        cevent.AddListener(EndDrag);
        et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.EndDrag, callback = cevent });
        if (部署标记et != null)
        {
            部署标记et.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.EndDrag, callback = cevent });
        }

        if (部署标记UI != null)
        {
            // The marker's base scale is 1.2; dragmove uses this size again when it shows the
            // marker over the board.
            部署标记UI.transform.localScale = Vector3.one * 1.2f;
        }
        stpos = Vector3.zero;
    }

    private void up(BaseEventData arg0)
    {
        // up and EndDrag finish a drag in the same way: the card is offered for deployment, the
        // active card is cleared, and the visuals are restored.
        if (状态 == 卡牌UI状态.拖动中)
        {
            GameCenter.battleSystem.uiSys.拖拽部署卡牌(this);
            GameCenter.battleSystem.uiSys.使用卡牌(null);
            CancelDrag();
        }
        // The tip is closed on every release, dragged or not, because Down opens it on press.
        取消查看卡牌();
    }

    private void 取消查看卡牌()
    {
        if (悬停)
        {
            悬停 = false;
            GameCenter.battleSystem.uiSys.CloseCardTip();
        }
    }

    private void Down(BaseEventData arg0)
    {
        // The tip can open in two phases, 部署阶段 and 己方结束部署等待对手阶段, but 拖动卡牌 starts a drag only in
        // 部署阶段.
        if (GameCenter.battleSystem.State.当前阶段 != 游戏阶段.部署阶段 && GameCenter.battleSystem.State.当前阶段 != 游戏阶段.己方结束部署等待对手阶段)
        {
            return;
        }
        // In live play, an opponent's card shows its tip only after 发现 or 延迟暴露 has set 洞察; in
        // replays, any card shows it.
        if (GameCenter.battleSystem.State.录像回放 == false && !洞察 && GameCenter.battleSystem.本机玩家编号 != playerIndex)
        {
            return;
        }

        GameCenter.battleSystem.uiSys.ShowCardTip(Cardmod, Vector3.zero);
        悬停 = true;
    }

    private void EndDrag(BaseEventData arg0)
    {
        if (状态 != 卡牌UI状态.拖动中) { return; }
        GameCenter.battleSystem.uiSys.拖拽部署卡牌(this);
        GameCenter.battleSystem.uiSys.使用卡牌(null);
        CancelDrag();
    }

    private void CancelDrag()
    {
        carddraging = false;
        GameCenter.battleSystem.uiSys.提示燃烧卡牌(false);
        Body.transform.localPosition = stpos;
        Body.transform.localScale = Vector3.one;
        // UnityEngine.Object converts to bool, so the marker icon receives raycasts only while the
        // card is deployed on a cell.
        部署标记Icon.raycastTarget = isused;
        切换悬停格子状态(false);
        单位精灵.enabled = false;
        烧卡悬停中 = false;
        取消提示.SetActive(false);
        // An undeployed card takes its marker back as a child and hides it; a deployed card leaves
        // the marker where it is.
        if (!已部署)
        {
            部署标记UI.transform.SetParent(transform);
            部署标记UI.transform.localScale = Vector3.zero;
        }
    }

    private void Drag(BaseEventData arg0)
    {
    }

    private void dragmove()
    {
        // This method is called from Update each frame, so the card follows the pointer even when
        // no Drag event arrives.
        if (状态 != 卡牌UI状态.拖动中) return;

        // && binds tighter than ||: the drag visuals hide when a mobile device has no touches, or
        // when another platform has the left mouse button up.
        if (UnityEngine.Application.isMobilePlatform && Input.touchCount == 0 || !Application.isMobilePlatform && !Input.GetMouseButton(0))
        {
            单位精灵.enabled = false;
            部署标记UI.transform.localScale = Vector3.zero;
            return;
        }


        // For a unit card, the burn hover parks the sprite far below the view and shows Body at
        // half size.
        if (Cardmod.类型 == 卡牌类型.单位)
        {
            if (烧卡悬停中)
            {
                单位精灵.transform.position = Vector3.down * 99999;
                Body.transform.localScale = Vector3.one * 0.5F;
                return;
            }
            // Input.mousePosition has z 0, so ScreenToWorldPoint returns a point at the camera's
            // depth; adding 50 along world forward places it ahead of the camera.
            var fix = Vector3.forward * 50;
            var posw = GameCenter.battleSystem.uiSys.Cam.ScreenToWorldPoint(Input.mousePosition) + fix;
            // The pointer height picks the visuals: above 30% of the screen height (324 px on a
            // 1080 px screen), the world sprite shows and the card body hides; below it, the card
            // body follows the pointer.
            if (Input.mousePosition.y > Screen.height * 0.3F)
            {
                单位精灵.transform.position = posw;
                // The unit sprite also stays hidden while a cell hover is flagged through
                // 切换悬停格子状态.
                单位精灵.enabled = !烧卡悬停中 && !悬停于格子;
                Body.transform.localScale = Vector3.zero;
                取消查看卡牌();
            }
            else
            {
                Body.transform.position = posw;
                Body.transform.localScale = Vector3.one;
                单位精灵.enabled = false;
            }

        }
        else
        {
            // A non-unit card uses the deploy marker instead of the unit sprite as its world
            // preview, with the same 30% split.
            if (烧卡悬停中)
            {
                部署标记UI.transform.localScale = Vector3.zero;
                Body.transform.localScale = Vector3.one * 0.5F;
                return;
            }
            Body.transform.localScale = Vector3.zero;
            if (!悬停于格子)
            {
                var fix = Vector3.forward * 50;
                var posw = GameCenter.battleSystem.uiSys.Cam.ScreenToWorldPoint(Input.mousePosition) + fix;
                if (Input.mousePosition.y > Screen.height * 0.3F)
                {
                    取消查看卡牌();
                    Body.transform.localScale = Vector3.zero;
                    部署标记UI.transform.localScale = Vector3.one * 1.2f;
                    部署标记UI.transform.position = GameCenter.battleSystem.uiSys.Cam.ScreenToWorldPoint(Input.mousePosition) + fix;

                }
                else
                {
                    部署标记UI.transform.localScale = Vector3.zero;
                    Body.transform.localScale = Vector3.one;
                    Body.transform.position = posw;
                }
            }
            else
            {
                Body.transform.localScale = Vector3.zero;
            }
            // The cancel hint appears only when an already deployed card is dragged off every
            // cell.
            取消提示.SetActive(已部署 && !悬停于格子);
        }
    }

    private void BeginDragIcon(BaseEventData arg0)
    {
        if (Cardmod == null) return;
        拖动卡牌();
    }

    private void BeginDrag(BaseEventData arg0)
    {
        if (Cardmod == null) return;
        拖动卡牌();
    }

    public void 拖动卡牌()
    {
        // Dragging needs the exact 部署阶段, live play and this card belonging to the local player;
        // the tip in Down is less strict.
        if (GameCenter.battleSystem.State.当前阶段 != 游戏阶段.部署阶段) { return; }
        if (GameCenter.battleSystem.State.录像回放 == true || GameCenter.battleSystem.本机玩家编号 != playerIndex) { return; }
        carddraging = true;
        GameCenter.battleSystem.uiSys.提示燃烧卡牌(true);
        DragTime = 0;
        GameCenter.battleSystem.uiSys.使用卡牌(this);
        状态 = 卡牌UI状态.拖动中;
        // The marker icon stops catching raycasts during the drag; CancelDrag or the 已部署 setter
        // turns it back on.
        部署标记Icon.raycastTarget = false;
        切换拖拽图片();
        切换悬停格子状态(false);
    }

    public void 初始化(BattleUI_Sys sys, int pindex)
    {
        playerIndex = pindex;
        // Must run before 显示出卡牌 and 隐藏卡牌, because their width animations use cardwidth.
        cardwidth = le.preferredWidth;
    }

    public void 隐藏卡牌(BattleState.失去卡牌表现枚举 表现方式 = BattleState.失去卡牌表现枚举.瞬间, float 延迟 = 0)
    {
        // 瞬间 destroys the card at once. 正常 slides Body down (down and right for a card seen from
        // the other side) and shrinks the width to 5. 被弃掉 reveals the card and plays the discard
        // animator.
        switch (表现方式)
        {
            case BattleState.失去卡牌表现枚举.瞬间:
                Destroy(this.gameObject);
                break;
            case BattleState.失去卡牌表现枚举.正常:
                if (部署标记UI != null)
                {
                    部署标记UI.transform.localScale = Vector3.zero;
                }
                if (GameCenter.battleSystem.本机玩家编号 == playerIndex || GameCenter.battleSystem.State.录像回放)
                {
                    StartCoroutine(MoveCard(Vector3.down * 300, stpos, 0.4F, 延迟));
                }
                else
                {
                    StartCoroutine(MoveCard(Vector3.down * 300 + Vector3.right * 400, stpos, 0.4F, 延迟));
                }
                StartCoroutine(SCCard(5, cardwidth, 0.4F, 延迟));
                // The destroy at 0.5 s plus the delay lands just after both 0.4 s animations end,
                // so each one reaches its final value first.
                Destroy(this.gameObject, 0.5f + 延迟);
                break;
            case BattleState.失去卡牌表现枚举.被弃掉:
                if (部署标记UI != null)
                {
                    部署标记UI.transform.localScale = Vector3.zero;
                }
                StartCoroutine(延迟暴露());
                StartCoroutine(DesCard(延迟));
                break;
        }


    }

    /// <summary>
    /// Waits for the caller's delay, enables the animator, then destroys the card 0.8 s later to
    /// give the animation time to play.
    /// </summary>
    private IEnumerator DesCard(float 延迟)
    {
        yield return new WaitForSeconds(延迟);
        弃牌动画.enabled = true;
        yield return new WaitForSeconds(0.8f);
        Destroy(this.gameObject);
    }



    internal void 切换悬停格子状态(bool v)
    {
        悬停于格子 = v;
    }

    /// <summary>
    /// The width is set to STpos at once, even before the delay, then goes from STpos to edpos,
    /// since time/tottime falls from 1 to 0. For example, hiding from width 200 to 5 gives about
    /// 102.5 halfway through.
    /// </summary>
    IEnumerator SCCard(float edpos, float STpos, float time, float delay = 0)
    {
        le.preferredWidth = STpos;
        if (delay > 0) yield return new WaitForSeconds(delay);
        float tottime = time;
        while (time > 0)
        {
            time -= Time.deltaTime;
            le.preferredWidth = Mathf.Lerp(edpos, STpos, time / tottime);
            yield return 0;
        }
        le.preferredWidth = edpos;
    }

    /// <summary>
    /// Body jumps to STpos at once and stays there through the delay; the first argument is the
    /// destination. Slerp then runs from STpos to edpos, and the last line snaps Body exactly onto
    /// edpos.
    /// </summary>
    IEnumerator MoveCard(Vector3 edpos, Vector3 STpos, float time , float delay = 0)
    {
        Body.transform.localPosition = STpos;
        yield return new WaitForSeconds(delay);
        float tottime = time;
        while (time > 0)
        {
            time -= Time.deltaTime;
            Body.transform.localPosition = Vector3.Slerp(edpos, STpos, time / tottime);
            yield return 0;
        }
        Body.transform.localPosition = edpos;
    }

    internal void 显示出卡牌(BattleState.获得卡牌表现枚举 表现方式, float 延迟)
    {
        // A negative delay or 不显示 skips the animation and snaps the width and position to their
        // final layout.
        if (延迟 < 0 || 表现方式 == BattleState.获得卡牌表现枚举.不显示)
        {
            le.preferredWidth = cardwidth;
            Body.transform.localPosition = stpos;
            return;
        }
        // Every animated case grows the width from 0 to cardwidth; for 复制对手手牌, this growth is the
        // only motion.
        StartCoroutine(SCCard(cardwidth,0, 0.4f, 延迟));
        switch (表现方式)
        {
            case BattleState.获得卡牌表现枚举.从牌库获得:
                // The local player, or any replay, sees the card rise from lower left; otherwise
                // it comes down from the upper right.
                if (GameCenter.battleSystem.本机玩家编号 == playerIndex || GameCenter.battleSystem.State.录像回放)
                {
                    StartCoroutine(MoveCard(stpos, Vector3.down * 300 + Vector3.left * 500, 0.5f, 延迟));
                }
                else
                {
                    StartCoroutine(MoveCard(stpos, Vector3.up * 300 + Vector3.right * 400, 0.5f, 延迟));
                }
                break;
            case BattleState.获得卡牌表现枚举.从场上获得:
                StartCoroutine(showCard(延迟));
                break;
            case BattleState.获得卡牌表现枚举.复制对手手牌:
                break;
        }
    }

    private IEnumerator showCard(float 延迟)
    {
        // Body is parked far away during the delay, so the card does not show at its slot before
        // the effect.
        Body.transform.position = Vector3.one * 99999;
        if (延迟 > 0)
        {
            yield return new WaitForSeconds(延迟);
        }
        // The card info box's world position is turned into Body's local coordinates, so MoveCard
        // can slide back to stpos after another 0.2 s.
        Body.transform.position = GameCenter.battleSystem.uiSys.CardInfobox.transform.position;
        var center = Body.transform.localPosition;
        ShowEffect.SetActive(true);
        StartCoroutine(MoveCard(stpos, center, 0.5F, 0.2f));
    }

    public BattleCell 已部署
    {
        get
        {
            return isused;
        }

        set
        {
            // An unchanged value returns early, so the greying cross-fade does not restart.
            if (isused == value)
            {
                return;
            }
            isused = value;
            // A deployed card is greyed out, and its border shows at half its rarity colour;
            // clearing 已部署 fades both back to white.
            pic.CrossFadeColor(isused != null ? Color.gray : Color.white, 0.2f, true, false);
            if (boarder != null)
            {
                boarder.CrossFadeColor(isused != null ? 边色 * 0.5F : Color.white, 0.2f, true, false);
            }
            部署标记Icon.raycastTarget = isused;
        }
    }

    public void 更新卡牌(手牌 card)
    {
        this.Card = card;
        Cardmod = card.模板;
        CARDGUID = card.GUID;
        // A card that arrives already exposed shows its reveal objects without waiting for 发现.
        if (card.暴露 && 被洞察后显示物体 != null)
        {
            StartCoroutine(延迟暴露());
        }
        if (Cardmod != null)
        {
            if (Cardmod.类型 == 卡牌类型.单位)
            {
                pic.sprite = GameDatas.UseSprite(Cardmod.图片精灵);
                pic.SetNativeSize();
                // The cast assumes every card of type 单位 is a dCard_Unit; with a unit sprite, the
                // card-scale entry keyed by Card.ID overrides the scale only when it exists.
                var unicard = Cardmod as dCard_Unit;
                if (单位精灵 == null)
                {
                    pic.transform.localScale = Vector3.one * (1 + (unicard.ICON缩放比例));
                }
                else
                {
                    pic.transform.localPosition = new Vector3(unicard.战场卡牌中偏移X, unicard.战场卡牌中偏移Y, 0);
                    var rate = SrcFactory.t_cardDateRateContainer.GetBean(this.Card.ID);
                    if (rate !=null)
                    {
                        pic.transform.localScale = new Vector3(rate.Card, rate.Card, rate.Card);
                    }
                    
                }

            }
            else
            {
                pic.sprite = GameDatas.UseSprite(Cardmod.图片精灵);
                pic.SetNativeSize();
                var othercard = Cardmod as dCard_Other;
                if (单位精灵 == null)
                {
                    pic.transform.localScale = Vector3.one * (1 + othercard.ICON缩放比例);
                    pic.transform.localPosition = new Vector3(othercard.ICON偏移X, othercard.ICON偏移Y, 0);
                }
                else
                {
                    pic.transform.localPosition = Vector3.zero;
                }

            }

            if (部署标记Icon != null)
            {
                部署标记Icon.sprite = GameDatas.UseSprite(Cardmod.图片精灵);
                部署标记Icon.SetNativeSize();
                部署标记Icon.transform.localScale = Vector3.one * (1 + Cardmod.ICON缩放比例);
                部署标记Icon.transform.localPosition = new Vector3(Cardmod.ICON偏移X, Cardmod.ICON偏移Y, 0);
            }

            Cost.text = this.Card.实际费用.ToString();
            if (CardName != null)
            {

                // The name key is "Name" plus the template ID; names of 6 or more characters get
                // tighter spacing on the curved text (0.73 instead of 1.13).
                CardName.text = LanguageTool.GetTextByKey("Name" + Cardmod.ID);
                var textTool = CardName.gameObject.GetComponent<TextCircle>();
                if (textTool != null)
                {
                    textTool.spaceCoff = CardName.text.Length >= 6 ? 0.73f : 1.13f;
                }

            }
            Body.transform.localPosition = stpos;
            状态 = 卡牌UI状态.正常;
            // The card resets to undeployed and 正常 before the rarity colours are set; the setter
            // reads 边色 only when the cell is non-null, so the order is harmless.
            已部署 = null;
            if (部署标记UI != null)
            {
                部署标记UI.transform.localScale = Vector3.zero;
            }
            // An unknown rarity keeps whatever colours the previous card left.
            switch (Cardmod.稀有度)
            {
                case 卡牌稀有度.普通:
                    边色 = 普通卡框边;
                    底色 = 普通卡框;
                    break;
                case 卡牌稀有度.稀有:
                    边色 = 稀有卡框边;
                    底色 = 稀有卡框;
                    break;
                case 卡牌稀有度.史诗:
                    边色 = 史诗卡框边;
                    底色 = 史诗卡框;
                    break;
                case 卡牌稀有度.传说:
                    边色 = 传说卡框边;
                    底色 = 传说卡框;
                    break;
                default:
                    break;
            }

            bg.sprite = UITool.获取战斗卡牌背景(Cardmod);
            bg.SetNativeSize();

            if (RaceBg != null)
            {
                RaceBg.sprite = UITool.获取战斗卡牌种族背景(Cardmod);
            }


            if (Cardmod.类型 == 卡牌类型.单位 && 单位精灵 != null)
            {
                var unicard = Cardmod as dCard_Unit;
                单位精灵.sprite = GameDatas.UseSprite(unicard.图片精灵);
                单位精灵.transform.localScale = Vector3.one * 140;
            }
        }
        else
        {
            // With no template, Body is moved far below the view rather than destroyed.
            Body.transform.localPosition = Vector3.down * 99999;
        }
    }

    internal void 更新法力(手牌 item)
    {
        Cost.text = item.实际费用.ToString();
        // The pulse plays only for cards with a deploy marker and a visible cost text, and only
        // when the actual cost differs from the template cost.
        if (部署标记UI != null && Cost.gameObject.activeInHierarchy && item.实际费用 != item.模板.Cost)
        {
            StartCoroutine(闪动COST());
        }
    }

    private IEnumerator 闪动COST()
    {
        float dt = 0.2f;
        while (dt > 0)
        {
            // dt runs from 0.2 to 0, so dt*5 runs from 1 to 0 and the scale falls from 2 to 1. At
            // dt 0.1 it is 1.5.
            Cost.transform.localScale = Vector3.one * (Mathf.Lerp(1, 2, dt * 5));
            dt -= Time.deltaTime;
            yield return 0;
        }
        Cost.transform.localScale = Vector3.one;
    }

    internal void 突出卡牌()
    {
        状态 = 卡牌UI状态.使用中;
        切换拖拽图片();
        // The card is raised 35 units above its resting position while it is in use.
        Body.transform.localPosition = stpos + Vector3.up * 35;
    }

    private void 切换拖拽图片()
    {
        // Needs 单位精灵 and 部署标记UI to be assigned, since both are used without a null check. A
        // deployed unit gets a red-tinted, half-transparent drag sprite; an undeployed one gets a
        // white, half-transparent one.
        if (Cardmod.类型 == 卡牌类型.单位)
        {
            单位精灵.enabled = true;
            if (已部署)
            {
                单位精灵.color = new Color(1, 0.2f, 0.2f, 0.5f);
            }
            else
            {
                单位精灵.color = new Color(1, 1, 1, 0.5f);
            }
            部署标记UI.transform.localScale = Vector3.zero;
        }
        else
        {
            单位精灵.enabled = false;
        }
    }

    public void click(BaseEventData arg0)
    {
        if (Card == null)
        {
            return;
        }
        // Clicks count only for the local player's own cards, in live play, during 部署阶段; a click
        // on an undeployed card does nothing.
        if (GameCenter.battleSystem.State.录像回放 == true || GameCenter.battleSystem.本机玩家编号 != playerIndex) { return; }
        if (GameCenter.battleSystem.State.当前阶段 != 游戏阶段.部署阶段)
        {
            return;
        }
        if (已部署 != null)
        {

            if (UIGuideManagerForm.Instance != null && Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
            {
                //教学对战提示不让点击取消部署
            }
            else
            {
                // A deployed card is passed back to 申请部署卡牌 with both extra arguments -1.
                GameCenter.battleSystem.uiSys.申请部署卡牌(this, -1, -1);
            }
            return;
        }

    }

    public void 取消使用()
    {
        if (this.Card == null)
        {
            return;
        }
        // The drag, tip and preview cleanup always runs, even for a card already in 正常; only the
        // state reset below is skipped.
        CancelDrag();
        取消查看卡牌();
        取消部署预览();
        if (状态 == 卡牌UI状态.正常)
        {
            return;
        }
        if (已部署 != null)
        {
            // A deployed card also clears the cell's 重部署该格单位中 flag when it leaves use.
            已部署.重部署该格单位中 = false;
        }
        状态 = 卡牌UI状态.正常;
        Body.transform.localPosition = stpos;

    }

    private void 取消部署预览()
    {
        // A deployed card keeps its marker visible.
        if (已部署)
        {
            return;
        }
        部署标记UI.transform.localScale = Vector3.zero;
    }

    private void Update()
    {
        if (Card == null) return;

        dragmove();
        if (已部署 == null)
        {
            // The cost colour is red when the actual cost is above this player's remaining mana.
            // Otherwise it is green when below the template cost, and white when neither holds.
            // For example, cost 3 with 2 mana is red, and cost 2 against template 4 with 5 mana is
            // green.
            bool 费用不足 = Card.实际费用 > GameCenter.battleSystem.State.玩家状态[playerIndex].剩余法力;
            Cost.color = 费用不足 ? Color.red : Card.实际费用 < Card.模板.Cost ? Color.green : Color.white;
        }
        else
        {
            // Deployed cards show a grey cost whatever the mana.
            Cost.color = Color.gray;
        }
    }

    public void 发现(float delay)
    {
        // Without a reveal list, 洞察 stays unset, so an opponent's card keeps refusing its tip in
        // Down.
        if (被洞察后显示物体 == null)
        {
            return;
        }
        StartCoroutine(延迟暴露(delay));
    }

    private IEnumerator 延迟暴露(float delay =0)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        // Setting 洞察 is what lets Down show this card's tip to a player who does not own it; null
        // entries in the list are skipped.
        洞察 = true;
        foreach (var item in 被洞察后显示物体)
        {
            if (item != null)
            {
                item.SetActive(true);
            }
        }
    }

    private void OnDestroy()
    {
        // The marker can be a child of some other object, so it is destroyed explicitly and does
        // not outlive the card.
        Destroy(部署标记UI);
    }
}
