/*
 * Fills a card face from a card id or a CardInfo and exposes hooks for click and drag input.
 * Refresh(int, int) resolves the id through DBtools and UITool, then calls Refresh(CardInfo),
 * which sets the name, description, cost, race and rarity art, attack, life and picture. When
 * GameCenter.IsSpineAnimation is set and the card type is 卡牌类型.亡语, the picture is a Spine model
 * parented under Icon, with its config kept in cardBean. Otherwise Icon shows a sprite and any
 * earlier model is destroyed. The Add methods attach handlers to CardBtn and CardEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using SimpleJSON;

public class UICardCommonForm : CardBase
{
    public Text CostText;
    public Text NameText;

    public Image CardBg;
    public Image RaceBg;
    public Image decorateBg;
    public Image Icon;
    public Image RarityIcon;
    public Image RaceIcon;
    public Image AttackIcon;
    public Image LifeIcon;
    public Image LightImage;

    public Text InfoText;
    public Text ATKNumText;
    public Text HPNumText;

    /// <summary>
    /// Holds the int of cardInfo.dCardInfo.稀有度 and picks the background and cost-frame sprites.
    /// </summary>
    int RaceIndex;

    [SerializeField]
    private Button CardBtn;
    public EventTrigger CardEvent;

    SpineModel spineUnit;
    T_cardactionBean cardBean;


    void Start()
    {
     
    }



    public override void Refresh(int CardId, int ID = 0)
    {
        // Ids of zero or below return at once and leave GUID and the current face unchanged.
        if (CardId <= 0)
        {
            return;
        }
        GUID = ID;
        LightImage.enabled = false;
        Refresh(UITool.GetCardInfo(DBtools.GetCardMod(CardId)));
    }

    public override void Refresh(CardInfo card)
    {
        LightImage.enabled = false;
        cardInfo = card;
        RaceIndex = (int)cardInfo.dCardInfo.稀有度;
        //描述
        InfoText.text = UITool.添加换行符(LanguageTool.GetTextByKey("Desc" + cardInfo.dCardInfo.ID));
        //名称
        NameText.text = LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID);

        //显示的东西的判断
        //图片
        if (GameCenter.IsSpineAnimation)
        {
            if (cardInfo.dCardInfo.类型 == 卡牌类型.亡语)
            {
                Icon.enabled = false;
                // The model is rebuilt only when the card id changes, so refreshing the same card
                // keeps its running animation. The old model is destroyed before the new one is
                // made.
                if (cardBean == null || cardBean.Id != cardInfo.dCardInfo.ID)
                {
                    if (spineUnit != null) Singleton<SpineModelMgr>.Instance.DestoryUnit(spineUnit.OnlyID);
                    cardBean = SrcFactory.t_cardactionContainer.GetBean(cardInfo.dCardInfo.ID);
                    if (cardBean == null)
                    {
                        FLogger.LogErrorFormat("卡牌动画配置缺失 === {0}", cardInfo.dCardInfo.ID);
                        // Returning here, or on a null model below, skips every later field, so
                        // race, cost and stats keep their previous values.
                        return;
                    }
                    spineUnit = Singleton<SpineModelMgr>.Instance.CreateDynamicModel(cardBean.Spine_id, cardInfo.dCardInfo.ID, ModelType.Card);
                    if (spineUnit == null)
                        return;
                    spineUnit.SetParent(Icon.transform);
                    // Offsetpoint is a JSON array [x, y] in hundredths: "[50,-120]" places the
                    // model at (0.5, -1.2, 0). Scaling_interface 80 gives a uniform scale of 0.8.
                    JSONArray offsetPos = JSON.Parse(cardBean.Offsetpoint) as JSONArray;
                    float offsetX = offsetPos[0].AsFloat;
                    float offsetY = offsetPos[1].AsFloat;
                    spineUnit.SetPosition(new Vector3(offsetX / 100, offsetY / 100, 0));
                    spineUnit.SetScale(new Vector3(cardBean.Scaling_interface / 100f, cardBean.Scaling_interface / 100f, cardBean.Scaling_interface / 100f));
                    spineUnit.Play(0, AnimConstDefine.CasualIdle, true);
                }
            }
            else
            {
                // Clearing spineUnit and cardBean forces the Spine branch to rebuild if this view
                // later shows a 亡语 card again.
                if (spineUnit != null && spineUnit.modelType != default(ModelType))
                    Singleton<SpineModelMgr>.Instance.DestoryUnit(spineUnit.OnlyID);
                spineUnit = null;
                cardBean = null;
                Icon.enabled = true;
                Icon.sprite = CustomResources.GetSpriteByName(cardInfo.dCardInfo.图片精灵);
                Icon.SetNativeSize();
                // Converts the sprite's pixel pivot to a normalised pivot so the rect pivots where
                // the art does: pivot (128, 64) in a 256×256 sprite gives (0.5, 0.25).
                Icon.rectTransform.pivot = new Vector2(Icon.sprite.pivot.x / Icon.sprite.rect.size.x, Icon.sprite.pivot.y / Icon.sprite.rect.size.y);
                Icon.rectTransform.anchoredPosition = Vector2.zero;
                T_cardDateRateResolve cardDate = SrcFactory.t_cardDateRateContainer.GetBean(cardInfo.dCardInfo.ID);
                if (cardDate != null)
                {
                    // The optional per-card data adds Card_X and Card_Y to the zeroed position and
                    // sets a uniform scale of Card.
                    Icon.transform.localPosition = new Vector3(Icon.transform.localPosition.x + cardDate.Card_X, Icon.transform.localPosition.y + cardDate.Card_Y, Icon.transform.localPosition.z);
                    Icon.transform.localScale = new Vector3(cardDate.Card, cardDate.Card, cardDate.Card);
                }
            }
        }
        else
        {
            // A model is destroyed only when its modelType is not the enum's default value.
            if (spineUnit != null && spineUnit.modelType != default(ModelType))
                Singleton<SpineModelMgr>.Instance.DestoryUnit(spineUnit.OnlyID);
            Icon.enabled = true;
            Icon.sprite = CustomResources.GetSpriteByName(cardInfo.dCardInfo.图片精灵);
            Icon.SetNativeSize();
            Icon.rectTransform.pivot = new Vector2(Icon.sprite.pivot.x / Icon.sprite.rect.size.x, Icon.sprite.pivot.y / Icon.sprite.rect.size.y);
            Icon.rectTransform.anchoredPosition = Vector2.zero;
            T_cardDateRateResolve cardDate = SrcFactory.t_cardDateRateContainer.GetBean(cardInfo.dCardInfo.ID);
            if (cardDate != null)
            {
                Icon.transform.localPosition = new Vector3(Icon.transform.localPosition.x + cardDate.Card_X, Icon.transform.localPosition.y + cardDate.Card_Y, Icon.transform.localPosition.z);
                Icon.transform.localScale = new Vector3(cardDate.Card, cardDate.Card, cardDate.Card);
            }
        }
        //种族图标
        RaceIcon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + (int)(cardInfo.dCardInfo.种族) + "_L");
        RaceBg.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/HC_BG_0" + ((int)cardInfo.dCardInfo.种族 + 1));
        decorateBg.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/card_icon_" + ((int)cardInfo.dCardInfo.种族 + 1));
        decorateBg.SetNativeSize();


        CostText.text = cardInfo.GetCardCost().ToString();

        // 辅助 cards hide the attack and life text and icons and use the magic frame. All other
        // types re-enable them, since a reused view may have had them hidden.
        if (cardInfo.dCardInfo.类型 == 卡牌类型.辅助)
        {
            //攻击力
            ATKNumText.enabled = false;
            //生命
            HPNumText.enabled = false;

            AttackIcon.enabled = false;

            LifeIcon.enabled = false;

            CardBg.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/Card_magic_role" + RaceIndex);
        }
        else
        {
            CardBg.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/Card_unit_role" + RaceIndex);
            ATKNumText.enabled = true;
            HPNumText.enabled = true;
            AttackIcon.enabled = true;

            LifeIcon.enabled = true;
            //攻击力
            ATKNumText.text = cardInfo.攻击 + "";
            //生命
            HPNumText.text = cardInfo.生命 + "";
        }
        // Rarity values below 2 share Card_CostBg0; 3 gives Card_CostBg3.
        RarityIcon.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/Card_CostBg" + (RaceIndex < 2 ? 0 : RaceIndex));
        RarityIcon.SetNativeSize();
    }

    public void AddOnClick(UnityAction action)
    {
        // Clicks replace earlier listeners, so only the latest action runs.
        CardBtn.onClick.RemoveAllListeners();
        CardBtn.onClick.AddListener(action);
    }

    public void AddOnBeginDrag(UnityAction<BaseEventData> action)
    {
        // Each call appends a new entry, so calling twice makes the handler fire twice per drag
        // start; the same holds for AddDrag and AddOnEndDrag.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.BeginDrag;
        entry.callback.AddListener(action);
        CardEvent.triggers.Add(entry);
    }

    public void AddDrag(UnityAction<BaseEventData> action)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.Drag;
        entry.callback.AddListener(action);
        CardEvent.triggers.Add(entry);
    }

    public void AddOnEndDrag(UnityAction<BaseEventData> action)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.EndDrag;
        entry.callback.AddListener(action);
        CardEvent.triggers.Add(entry);
    }
}
