/*
 * Shows a card's sprite and, once fltdelay has run out, moves it in world space from its position
 * at 初始化 to the given end point over destime seconds, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;


public class getcardefc : MonoBehaviour
{
    public float destime;
    public float fltdelay;
    public Image sp;
    public SpriteRenderer sr;
    bool flying;
    float flytime;
    Vector2 stpos;
    Vector2 edpos;

    // Update is called once per frame
    void Update()
    {
        if (flying)
        {
            if (flytime > destime)
            {
                Destroy(gameObject);
                transform.position = edpos;
                return;
            }
            transform.position = Vector2.Lerp(stpos, edpos, flytime / destime);
            // Assigning a Vector2 sets world z to 0, so the local z is forced back to -40 right
            // after.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -40);
            flytime += Time.deltaTime;
        }
        else
        {
            if (fltdelay < 0)
            {
                flying = true;
            }
            fltdelay -= Time.deltaTime;
        }
    }
    internal void 初始化(int iD, Vector2 ed)
    {
        this.edpos = ed;
        // Sprite, scale and offset come from the card data; sr, when set, mirrors the same sprite.
        dCard card = DBtools.GetCardMod(iD);
        sp.sprite = GameDatas.UseSprite(card.图片精灵);
        if (sr)
        {
            sr.sprite = sp.sprite;
        }
        sp.SetNativeSize();
        (sp).transform.localScale = Vector3.one * (1 + card.ICON缩放比例);
        (sp).transform.localPosition = new Vector3(card.ICON偏移X, card.ICON偏移Y, 0);
        // The start point is read here, so the object must already be in place when 初始化 is called.
        stpos = transform.position;
    }
}
