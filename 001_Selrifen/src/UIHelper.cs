/*
 * Adds an extension that resets a transform's local position, scale and rotation.
 */
using UnityEngine;
using DG.Tweening;
using ProtoBuf;

public static class UIHelper
{
    public static void Default(this Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.localRotation = Quaternion.identity;
    }
}
