using UnityEngine;

public static class UnityUtils
{
    // Puts a transform at its parent's origin with no rotation and unit scale.
    public static void Reset(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    // The transform's path from its root, e.g. "[GameEffectNode]/fx".
    public static string GetTransPath(Transform t)
    {
        if (t == null)
        {
            return string.Empty;
        }
        string path = t.name;
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            path = p.name + "/" + path;
        }
        return path;
    }
}
