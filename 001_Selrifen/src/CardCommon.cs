/*
 * Card view that fills its inherited UI fields from the card data for an id. It looks up the card
 * model, turns it into card info, then sets cost, attack and life, the localized name and
 * description, and sprites picked by image name, rarity and race. Refresh reruns OnAwake first,
 * and if no card info comes back it stops there, leaving the earlier texts in place.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class CardCommon : CardBaseOld
{
    // Use this for initialization
    void Awake()
    {
        OnAwake();
    }

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    void Start()
    {

    }

    /// <summary>
    /// 刷新卡牌
    /// </summary>
    /// <param name="card_id"></param>
    public void Refresh(int card_id)
    {
        OnAwake();
        var dcard = DBtools.GetCardMod(card_id);
        cardInfo = UITool.GetCardInfo(dcard);
        if (cardInfo == null)
        {
            return;
        }
        CostText.text = cardInfo.dCardInfo.Cost + "";
        // Support cards hide both stat numbers and their icons. The else branch turns them back on
        // because a reused view may have hidden them for an earlier card.
        if (cardInfo.dCardInfo.类型 == 卡牌类型.辅助)
        {
            ATKNumText.enabled = false;
            HPNumText.enabled = false;
            AttackIcon.enabled = false;
            LifeIcon.enabled = false;
        }
        else
        {
            ATKNumText.enabled = true;
            HPNumText.enabled = true;
            AttackIcon.enabled = true;
            LifeIcon.enabled = true;
            ATKNumText.text = cardInfo.攻击 + "";
            HPNumText.text = cardInfo.生命 + "";
        }
        // Regex.Unescape turns escape sequences in the stored text, such as \n, into real
        // characters.
        InfoText.text = Regex.Unescape(LanguageTool.GetTextByKey("Desc" + cardInfo.dCardInfo.ID));
        NameText.text = LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID);
        Icon.sprite = CustomResources.GetSpriteByName(cardInfo.dCardInfo.图片精灵);
        Icon.SetNativeSize();
        // The pivot is the sprite's own pivot as a fraction of its rect. For example, pivot
        // (50,100) in a 100x200 rect gives (0.5,0.5), so with zero anchored position the sprite's
        // pivot sits on the anchor.
        Icon.rectTransform.pivot = new Vector2(Icon.sprite.pivot.x / Icon.sprite.rect.size.x, Icon.sprite.pivot.y / Icon.sprite.rect.size.y);
        Icon.rectTransform.anchoredPosition = Vector2.zero;
        RarityIcon.sprite = CustomResources.GetSpriteByName("card_img_rank" + (int)cardInfo.dCardInfo.稀有度);
        RaceBg.sprite = CustomResources.GetSpriteByName("Env/card_bg_0" + (int)cardInfo.dCardInfo.种族);
        RaceIcon.sprite = CustomResources.GetSpriteByName("RaceIcons/btn_race_img" + (int)cardInfo.dCardInfo.种族 + "_L");
        RaceDescIcon.sprite = CustomResources.GetSpriteByName("RaceIcons/dm_race_img" + (int)cardInfo.dCardInfo.种族);
        RaceDescIcon.SetNativeSize();
    }
}
