/*
 * Outline effect built on Shadow: ModifyMesh adds eight effectColor copies of the graphic's
 * vertices, offset by effectDistance in four diagonal and four axis directions.
 */
using UnityEngine;
using UnityEngine.UI;
public class OutlineCircle : Shadow
{
    protected OutlineCircle()
    { }


    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive())
            return;

        var verts = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(verts);

        int start = 0, end = 0;
        // start and end track the block the previous pass appended, so each of the eight passes
        // works on the newest copy and the list grows to nine times its size: a 6-vertex quad ends
        // with 54.
        for (var x = -1; x <= 1; x++)
        {
            for (var y = -1; y <= 1; y++)
            {
                if (x == 0 || y == 0)
                    continue;
                start = end;
                end = verts.Count;
                // 0.707 is about 1/√2, so with equal distances a diagonal offset matches the axis
                // ones: effectDistance (2, 2) gives (±1.41, ±1.41), length 2.
                ApplyShadow(verts, effectColor, start, verts.Count, x*effectDistance.x*0.707f, y*effectDistance.y*0.707f);
            }
        }

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x, 0);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x, 0);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, 0, -effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, 0, effectDistance.y);

        vh.Clear();

        vh.AddUIVertexTriangleStream(verts);
        ListPool<UIVertex>.Release(verts);
    }


}
