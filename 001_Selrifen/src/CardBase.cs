/*
 * Abstract card component: Init resolves a card id through DBtools.GetCardMod and
 * UITool.GetCardInfo into cardInfo, and subclasses override the empty Refresh overloads.
 */
using UnityEngine;

public abstract class CardBase : MonoBehaviour {

    [HideInInspector]
    public int GUID = -1;
    protected CardInfo cardInfo;

    public void Init(int Card) {
        this.cardInfo = UITool.GetCardInfo(DBtools.GetCardMod(Card));
    }

    public virtual void Refresh(int CardId,int ID=0){

    }
    public virtual void Refresh(CardInfo card)
    {
        
    }
}
