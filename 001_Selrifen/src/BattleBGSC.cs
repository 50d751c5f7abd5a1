/*
 * Scales the attached sprite uniformly by comparing the screen's aspect ratio with the sprite's.
 * It runs once at Start, and again whenever Strength is called.
 */
using UnityEngine;

public class BattleBGSC : MonoBehaviour
{
    private void Start()
    {
        Strength();
    }

    public void Strength()
    {
        // 获取SpriteRenderer组件
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        // Without a SpriteRenderer the transform is left untouched.
        if (spriteRenderer == null)
        {
            return;
        }

        // 获取精灵的宽度和高度
        float spriteWidth = spriteRenderer.sprite.bounds.size.x;
        float spriteHeight = spriteRenderer.sprite.bounds.size.y;
        
        Debug.Log("Sprite width: " + spriteWidth);
        Debug.Log("Sprite height: " + spriteHeight);

        // 如果屏幕的宽高比大于精灵的宽高比，就以精灵的宽度为准
        if ((float)Screen.width / Screen.height > spriteWidth / spriteHeight)
        {
            float ratio = ((float)Screen.width / Screen.height) / (spriteWidth / spriteHeight);
           
            Debug.Log("Sprite scale: " + ratio);
            transform.localScale = new Vector3(ratio, ratio, 1);
        }
        else // 否则，以精灵的高度为准
        {
            // This is the sprite's aspect over the screen's. For example, a 4:3 screen with a 16:9
            // sprite gives 0.75 / 0.5625 = 1.333.
            float ratio = ((float)Screen.height / Screen.width) / (spriteHeight / spriteWidth);
            
            Debug.Log("Sprite scale: " + ratio);
            transform.localScale = new Vector3(ratio, ratio, 1);
        }
    }
}
