/*
 * Shows one card revealed from an opened pack. Awake creates the shared card view under "cardNode"
 * and finds child objects by fixed names, so the prefab must contain newCard, quality,
 * fenchen/text and qualityImage. RefreshCard then sets the card, the new-card marker, a rarity
 * label and frame styled per rarity, and, when dust is above zero, the dust text plus a newly
 * spawned particle effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInPack : MonoBehaviour {

    private Transform m_transform;
    private UICardCommonForm m_card;
    private GameObject m_newCard;
    private Text m_quality;
    private Text m_fenChen;
    private Image m_qualityImage;
    private GameObject m_fenchenParticle;
    GameObject particle;


    void Awake () {
        m_transform = base.transform;
        GameObject prefab = CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm");
        GameObject obj = GameObject.Instantiate(prefab);
        obj.name = "card";
        // Setting transform.parent keeps the world position, so local position and scale are reset
        // right after to sit on the node.
        obj.transform.parent = m_transform.Find("cardNode");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        m_card = obj.GetComponent<UICardCommonForm>();

        m_newCard = m_transform.Find("newCard").gameObject;
        m_quality = m_transform.Find("quality").GetComponent<Text>();
        m_fenChen = m_transform.Find("fenchen/text").GetComponent<Text>();
        m_qualityImage = m_transform.Find("qualityImage").GetComponent<Image>();

        // Only the effect prefab is loaded here; RefreshCard instantiates a copy each time dust is
        // shown.
        m_fenchenParticle = CustomResources.GetPrefabByName("Effect/eff_card_fc");
       
    }

	void Start () {
	
	}

	void Update () {
	
	}

    public void RefreshCard(int card_id, bool newcard, int dust, int num)
    {
        m_newCard.gameObject.SetActive(newcard);
        m_card.Refresh(card_id, 0);
        dCard mod = DBtools.GetCardMod(card_id);
        // Rarity values at or below zero hide both the label and the frame; every other value
        // shows them.
        if ((int)mod.稀有度 > 0)
        {
            m_quality.gameObject.SetActive(true);
            m_qualityImage.gameObject.SetActive(true);
            // Sets a localized label first, so a rarity missing from the switch still shows text.
            // The 普通 case keeps that plain text and leaves the frame sprite and outline colour
            // from earlier.
            m_quality.text = LanguageTool.GetTextByKey(mod.稀有度.ToString());
            switch (mod.稀有度)
            {
                case 卡牌稀有度.普通:
                    m_quality.text = LanguageTool.GetTextByKey(mod.稀有度.ToString());
                    break;
                case 卡牌稀有度.稀有:
                    m_quality.text = UITool.添加颜色("12B5E8FF", LanguageTool.GetTextByKey(mod.稀有度.ToString()));
                    m_qualityImage.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/open_pack_board1");
                    // Requires an OutlineCircle component on the quality object; the outline
                    // colour is set per rarity.
                    m_quality.GetComponent<OutlineCircle>().effectColor = new Color(0f,0f,0f);
                    break;
                case 卡牌稀有度.史诗:
                    m_quality.text = UITool.添加颜色("A64BDFFF", LanguageTool.GetTextByKey(mod.稀有度.ToString()));
                    m_qualityImage.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/open_pack_board2");
                    // Outline colour components are written as 0–255 values divided by 255 to fit
                    // Color's 0–1 range.
                    m_quality.GetComponent<OutlineCircle>().effectColor = new Color(65.0f / 255f, 26.0f / 255f, 13.0f / 255f);
                    break;
                case 卡牌稀有度.传说:
                    m_quality.text = UITool.添加颜色("F98B00FF", LanguageTool.GetTextByKey(mod.稀有度.ToString()));
                    m_qualityImage.sprite = CustomResources.GetSpriteByName("UI/NewCardBase/open_pack_board3");
                    m_quality.GetComponent<OutlineCircle>().effectColor = new Color(62.0f / 255f, 15.0f / 255f, 0f);
                    break;
            }
        }
        else
        {
            m_quality.gameObject.SetActive(false);
            m_qualityImage.gameObject.SetActive(false);
        }

        // Dust is shown only for a positive amount; num is passed with it to Player.显示粉尘文本 to
        // build the text.
        if (dust > 0)
        {
            m_fenChen.text = Player.显示粉尘文本(dust, num);
            m_fenChen.transform.parent.gameObject.SetActive(true);
            // The particle field holds only the most recently spawned instance.
            particle = GameObject.Instantiate(m_fenchenParticle);
            // SetParent keeps the world position by default, so local position, scale and rotation
            // are reset to centre the effect on this card.
            particle.transform.SetParent(transform);
            particle.transform.localPosition = Vector3.zero;
            particle.transform.localScale = Vector3.one;
            particle.transform.localRotation = Quaternion.Euler(0, 0, 0);
            particle.name = "particlefenchen";
            particle.SetActive(true);
        }
        else
        {
            m_fenChen.transform.parent.gameObject.SetActive(false);
        }
    }
}
