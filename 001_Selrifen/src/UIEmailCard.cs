using UnityEngine;
using UnityEngine.UI;

public class UIEmailCard : MonoBehaviour {

    public Text cardNum;

    public Image cardPiece;
    public UICardCommonForm UICardCommonForm;
   

    public void ShowCard(int type , int num, int cardId) {

        if ( num == 0) {
            cardNum.gameObject.SetActive(false);
        } else {
            cardNum.text = "X" + num.ToString();
        }
        cardPiece.gameObject.SetActive(false);
        UICardCommonForm.Refresh(cardId,0);
    }

}
