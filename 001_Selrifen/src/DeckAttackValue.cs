/*
 * Pop-up that shows how far one attack value is from another, with an up or down icon, and
 * destroys itself 1.5 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckAttackValue : MonoBehaviour {
    public Text attackValueText;
    public Image Icon;

	void Start () {
        Destroy(gameObject, 1.5f);
	}
	
    public void Init(int mAttackValue,int attackValue) {
        // Example: Init(5, 8) shows "3" with the up icon; equal values hide the icon.
        attackValueText.text = Mathf.Abs(mAttackValue - attackValue) + "";
        if (mAttackValue < attackValue) {
            Icon.sprite = CustomResources.GetSpriteByName("UI/battle_img_up");
            Icon.gameObject.SetActive(true);
        }
        else if (mAttackValue > attackValue) {
            Icon.sprite = CustomResources.GetSpriteByName("UI/battle_img_down");
            Icon.gameObject.SetActive(true);
        } else {
            Icon.gameObject.SetActive(false);
        }
    }
}
