/*
 * While On is set, swings a color between stColor and edColor over delay seconds, on a UI Graphic
 * if present or otherwise on a SpriteRenderer. 渐变 restarts the cycle from stColor with new colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteColorBlink : MonoBehaviour
{

    Graphic SP;
    SpriteRenderer SR;

    public Color stColor;
    public Color edColor;
    public float delay;
    bool on;
    float d;
    bool isadd = true;
    public bool On
    {
        get
        {
            return on;
        }

        set
        {
            // Turning off clears a Graphic to transparent; a SpriteRenderer keeps its last color.
            if (on == value) return;
            if (SP && !value)
            {
                SP.color = Color.clear;
            }
            on = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        SP = GetComponent<Graphic>();
        if (SP == null)
        {
            SR = GetComponent<SpriteRenderer>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!On) return;
        d += isadd ? Time.deltaTime : -Time.deltaTime;
        // d bounces between 0 and delay. On overshoot the direction flips and d is clamped, so the
        // Lerp fraction stays within 0..1.
        if (d < 0 || d > delay)
        {
            isadd = !isadd;
            d = Mathf.Clamp(d, 0, delay);
        }
        if (SP != null)
            SP.color = Color.Lerp(stColor, edColor, d / delay);
        else
            SR.color = Color.Lerp(stColor, edColor, d / delay);
    }

    internal void 渐变(Color color1, Color color2, float dee = -1f)
    {
        // A non-positive dee keeps the current delay.
        if (dee > 0)
            delay = dee;
        enabled = true;
        isadd = true;
        d = 0;
        On = true;
        stColor = color1;
        edColor = color2;
    }
}
