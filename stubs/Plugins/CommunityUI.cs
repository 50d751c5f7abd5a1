// Stand-in for two community UI scripts: UGUISpriteAnimation (frame animation on an Image) and BetterOutline
// (a text outline effect, from the UI Extensions collection). Data holders: the frames and colours stay readable.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UGUISpriteAnimation : MonoBehaviour
{
    public List<Sprite> SpriteFrames = new List<Sprite>();

    public void Play()
    {
    }
}

namespace UnityEngine.UI.Extensions
{
    public class BetterOutline : Shadow
    {
    }
}
