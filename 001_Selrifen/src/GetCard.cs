using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得卡牌展示
/// </summary>
public class GetCard : MonoBehaviour
{
    public Image PackImage;
    public NewCardAward[] Cards;
    public Button OK;
    [HideInInspector]
    public bool 动画中 = false;

    public void 初始化(Sprite pack, dCard card, bool newcard, int dust)
    {
        PackImage.sprite = pack;
        Cards[0].初始化(card, newcard, dust);
        OK.gameObject.SetActive(false);
    }

    public void ShowBtn()
    {
        for (int i = 0; i < Cards.Length; i++)
        {
            if (!Cards[i].isGot)
            {
                return;
            }
        }
        OK.gameObject.SetActive(true);
    }
}
