using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One floating tip of MessageTipControl: its text and the tween that carries it away.
/// </summary>
public class MessageTip : MonoBehaviour
{
    public Text tipText;
    public TweenPosition messageTweenPos;
}
