/*
 * Holds a Graphic's colour for STtime seconds, then blends it to edcolor over dtime seconds and
 * removes this component once the blend is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAnim : MonoBehaviour
{
    public Graphic Graphic;
    public Color edcolor;
    public float STtime;
    public float dtime;
    public bool justAlpha;

    Color stcolor;
    float t = 0, dt = 0;
    void Start()
    {
        stcolor = Graphic.color;
        // In alpha-only mode the target keeps the start RGB, so only transparency changes.
        if (justAlpha)
        {
            edcolor.r = stcolor.r;
            edcolor.g = stcolor.g;
            edcolor.b = stcolor.b;
        }
    }

    void Update()
    {
        t += Time.deltaTime;
        if (t > STtime)
        {
            dt += Time.deltaTime;
            Graphic.color = Color.Lerp(stcolor, edcolor, dt / dtime);
            // Lerp clamps at 1, so the last frame lands exactly on edcolor before the component is
            // removed.
            if (dt > dtime)
                Destroy(this);
        }
    }
}
