/*
 * Shows one card's sprite at native size and opens the card detail view at this icon's position
 * when clicked; RefreshCard sets the id that the click uses.
 */
using UnityEngine;
using UnityEngine.UI;


public class TourIcon : MonoBehaviour
{
    public Image imageIcon;
    public int card_id;

	void Start ()
    {
	
	}

    public void IconOnClick()
    {
        GameMain.Instance.ShowCardDetail(card_id,this.transform.position);
    }

    public void RefreshCard(int Card) 
    {
        card_id = Card;
        imageIcon.sprite = CustomResources.GetSpriteByName(Card.ToString());
        imageIcon.SetNativeSize();
    }
}
