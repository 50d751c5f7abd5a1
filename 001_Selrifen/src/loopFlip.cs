using UnityEngine;

public class loopFlip : MonoBehaviour
{
    public SpriteRenderer sp;
    // Update is called once per frame
    void Update()
    {
        sp.flipY = !sp.flipY;
    }
}
