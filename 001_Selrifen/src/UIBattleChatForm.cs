/*
 * Builds a battle quick-chat panel: on Awake it makes one button for each battle expression sprite
 * and one for each quick-chat text key. A button sends its name through SendBattleChat and then
 * hides the panel. Against a human opponent the name goes out as a PVP chat message; against an AI
 * it is broadcast locally as if the local player had said it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBattleChatForm : MonoBehaviour {

    Transform m_transform;
    public Transform m_expressionScrollView;
    public Transform m_textScrollView;
    public GameObject m_textItem;
    GameObject m_expressionItem;
	// Use this for initialization
	void Awake () 
    {
        m_transform = transform;
        m_expressionItem = CustomResources.GetPrefabByName("UI/Social/ExpressionItem");
        LoadAllSprite();
        LoadAllText();
	}
    void Start()
    {
    }
    // Update is called once per frame
	void Update () 
    {
	
	}
    /// <summary>
    /// 查找表情
    /// </summary>
    private void LoadAllSprite()
    {
        // Indices 1 to 4 load paths such as "Sprites/BattleExpression/&01_1".
        for (int index = 1; index <= 4; ++index)
        {
            string path = string.Format("Sprites/BattleExpression/&0{0}_1", index);
            Sprite expressionSprite = UnitySingleton<ResourcesMgr>.Instance.Load<Sprite>(path, false);
            // Sprites whose name does not start with "&" are skipped.
            string pre = expressionSprite.name.Substring(0, 1);
            if (pre != "&")
            {
                continue;
            }
            int number = System.Convert.ToInt32(expressionSprite.name.Substring(1, 2));
            int moveIndex = System.Convert.ToInt32(expressionSprite.name.Substring(4, 1));
            // A sprite named "&02_1" gives the item name "&02"; an existing child with that name
            // is reused, so each frame of one expression goes into a single animation.
            string expressionName = expressionSprite.name.Substring(0, 3);
            Transform item = m_expressionScrollView.Find(expressionName);
            if (item == null)
            {
                item = Instantiate(m_expressionItem).transform;
                item.name = expressionName;
                item.parent = m_expressionScrollView;
                item.localScale = Vector3.one;
                item.localPosition = Vector3.zero;
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SendBattleChat(expressionName);
                });
            }
            UGUISpriteAnimation anim = item.GetComponent<UGUISpriteAnimation>();
            anim.SpriteFrames.Add(expressionSprite);
        }
    }
    private void LoadAllText()
    {
        for (int index = 1; index <= 4; ++index)
        {
            // Keys run from "快捷聊天1" to "快捷聊天4", and the loop stops at the first missing key, so
            // later keys are never shown.
            string textName = string.Format("快捷聊天" + index);
            if (!LanguageTool.isHaveKey(textName))
            {
                break;
            }
            Transform item = Instantiate(m_textItem).transform;
            item.name = textName;
            item.parent = m_textScrollView;
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
            item.gameObject.SetActive(true);
            item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // The key name is sent, not the translated text shown on the button.
                    SendBattleChat(textName);
                });
            item.Find("text").GetComponent<Text>().text = LanguageTool.GetTextByKey(textName);
        }
    }
    private void SendBattleChat(string chatText)
    {
        // An AI opponent gets no network message; the text is broadcast to the local UI under the
        // local player's id.
        if (!(GameCenter.battleSystem.敌对玩家数据.是AI))
        {
            GameCenter.socialSystem.SendChatMsg(SocialSystem.ChatTypeEnum.ChatType_PVP,
                GameCenter.battleSystem.敌对玩家数据.playerID, chatText);
        }
        else
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UISocialReceivePVPMsg, GameCenter.battleSystem.本地玩家数据.playerID, chatText);
        }
        gameObject .SetActive(false);
    }
}
