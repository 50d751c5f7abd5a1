/*
 * Shows a spell's icon from card data at native size, scaled by one plus the card's scale ratio
 * and moved by its offsets; a null card destroys the whole tip object.
 */
using UnityEngine;
using UnityEngine.UI;

public class spellTip : MonoBehaviour
{
    public Image Icon;

    public void 初始化法术提示(dCard_Other card)
    {
        if (card == null)
        {
            Destroy(this.gameObject);
            return;
        }
        Icon.sprite = GameDatas.UseSprite(card.图片精灵);
        Icon.SetNativeSize();
        Icon.transform.localScale = Vector3.one * (1 + card.ICON缩放比例);
        Icon.transform.localPosition = new Vector3(card.ICON偏移X, card.ICON偏移Y, 0);
    }
}
