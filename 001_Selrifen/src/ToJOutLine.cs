/*
 * UI mesh effect that outlines a graphic. It adds four copies of its vertices, offset diagonally
 * by ±effectDistance and tinted with the effect color, drawn before the original so they sit
 * behind it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/ToJ Effects/ToJ Outline", 15)]
public class ToJOutline : Shadow
{
    protected ToJOutline() { }

    // Override the desired modifier from BaseMeshEffect
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        List<UIVertex> streams = new List<UIVertex>();

        vh.GetUIVertexStream(streams);

        int originalCount = streams.Count;
        // Four passes each add one copy of the n vertices, so the list ends at 5n entries;
        // reserving that up front avoids regrowth.
        int neededCapacity = streams.Count * 5;
        if (streams.Capacity < neededCapacity)
            streams.Capacity = neededCapacity;

        int start = 0;
        int end = streams.Count;
        // Each pass copies its range to the end and shifts the range itself, so the next pass
        // works on [end, Count), the still-unshifted vertices.
        ApplyShadowZeroAlloc(streams, effectColor, start, streams.Count, effectDistance.x, effectDistance.y);
        start = end;
        end = streams.Count;
        ApplyShadowZeroAlloc(streams, effectColor, start, streams.Count, effectDistance.x, -effectDistance.y);
        start = end;
        end = streams.Count;
        ApplyShadowZeroAlloc(streams, effectColor, start, streams.Count, -effectDistance.x, effectDistance.y);
        start = end;
        end = streams.Count;
        ApplyShadowZeroAlloc(streams, effectColor, start, streams.Count, -effectDistance.x, -effectDistance.y);

        Text text = this.GetComponent<Text>();

        if (text != null && text.material.shader == Shader.Find("Text Effects/Fancy Text"))
        {
            // After four passes the first 4n entries are the outline copies. Only their uv1 is
            // zeroed for the Fancy Text shader, while the originals, now last, keep theirs.
            for (int i = 0; i < streams.Count - originalCount; i++)
            {
                UIVertex val = streams[i];
                val.uv1 = new Vector2(0, 0);
                streams[i] = val;
            }
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(streams);
    }
}
