using UnityEngine;
using UnityEngine.UI;

public class PackDetail : CardBaseOld
{

    Text isOverStep;
    GameObject OverStepMask;

    private void Awake()
    {
        OnAwake();
        isOverStep = transform.Find("IsOverStep").GetComponent<Text>();
        OverStepMask = transform.Find("Mask").gameObject;

    }

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    void Start () {
	
	}

    public void Refresh(CardInfo card, bool isRepeat)
    {
        cardInfo = card;
        CostText.text = cardInfo.dCardInfo.Cost + "";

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

        InfoText.text = UITool.添加换行符(LanguageTool.GetTextByKey("Desc" + cardInfo.dCardInfo.ID));
        NameText.text = LanguageTool.GetTextByKey("Name" + cardInfo.dCardInfo.ID);
        Icon.sprite = CustomResources.GetSpriteByName(cardInfo.dCardInfo.图片精灵);
        Icon.SetNativeSize();
        Icon.rectTransform.pivot = new Vector2(Icon.sprite.pivot.x / Icon.sprite.rect.size.x, Icon.sprite.pivot.y / Icon.sprite.rect.size.y);
        Icon.rectTransform.anchoredPosition = Vector2.zero;
        RarityIcon.sprite = CustomResources.GetSpriteByName("card_img_rank" + (int)cardInfo.dCardInfo.稀有度);
        RaceBg.sprite = CustomResources.GetSpriteByName("card_bg_0" + (int)cardInfo.dCardInfo.种族);
        RaceDescIcon.sprite = CustomResources.GetSpriteByName("RaceIcons/dm_race_img" + (int)cardInfo.dCardInfo.种族);
        RaceDescIcon.SetNativeSize();

        if (isRepeat)
        {
            isOverStep.text = (LanguageTool.GetTextByKey("超出上限\n转化为") + GameDatas.clientGameData.粉尘转换价格.Get((int)card.dCardInfo.稀有度) + LanguageTool.GetTextByKey("水晶"));
            isOverStep.enabled = true;
            OverStepMask.gameObject.SetActive(true);
        }
        else
        {
            isOverStep.enabled = false;
            OverStepMask.gameObject.SetActive(false);
        }
    }

}
