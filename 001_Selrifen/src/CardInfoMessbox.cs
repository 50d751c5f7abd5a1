/*
 * Fills a card detail popup: it redraws the card, decides from the reward type whether it is a
 * piece, then sets the name, title, description and piece icon, and CloseMess destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CardInfoMessbox : MonoBehaviour {
    public UICardCommonForm mCardCommon;
    public Image mCardPiece;
    public Text mTitle, mRewardDes;
    public Text CardInfo;
    public Button closeBtn;
    private bool IsPiece;
    
	public void ShowMessage(int cardId,int cardType, int cardNum, string titleInfo = null, string content = null, UnityAction onOkEvent = null) {

        mCardCommon.Refresh(cardId, 0);
        // Only 卡牌 clears IsPiece, while the three piece types set it, which later adds the 碎片
        // suffix to the name and shows mCardPiece.
        奖励类型 _type = (奖励类型)cardType;
        switch (_type) {
            case 奖励类型.卡牌:
                IsPiece = false;
                break;
            case 奖励类型.固定万能史诗碎片:
            case 奖励类型.固定万能传说碎片:                                
            case 奖励类型.固定卡牌碎片:
                IsPiece = true;
                break;
        }        
        dCard card = DBtools.GetCardMod(cardId);
        CardInfo _CardInfo = UITool.GetCardInfo(card);
        // Returning here leaves the name, title, description and close listener unset.
        if (_CardInfo == null) return;
        this.CardInfo.text = LanguageTool.GetTextByKey("Name" + _CardInfo.dCardInfo.ID) + (IsPiece ? LanguageTool.GetTextByKey("碎片") : string.Empty);

        if (onOkEvent != null) this.closeBtn.onClick.AddListener(onOkEvent);

        this.mCardPiece.gameObject.SetActive(IsPiece);

        // Empty titleInfo or content falls back to a fixed key, and any other value is itself
        // localised as a key.
        mTitle.text = string.IsNullOrEmpty(titleInfo) ? LanguageTool.GetTextByKey("说明") : LanguageTool.GetTextByKey(titleInfo);

        mRewardDes.text = string.IsNullOrEmpty(content) ? LanguageTool.GetTextByKey("卡牌说明") : LanguageTool.GetTextByKey(content);
    }

    public void CloseMess() {
        Destroy(this.gameObject);
    }
}
