using UnityEngine;

/// <summary>
/// A Spine unit model made by SpineModelMgr (only while GameCenter.IsSpineAnimation): a GameObject under
/// SpineUnitRoot.cachUnitNode that keeps its animation, colour and effect targets readable.
/// </summary>
public class SpineModel
{
    public int OnlyID;
    public ModelType modelType;
    public string SpineID;
    public int CardID;
    public GameObject gameObject;
    public string 当前动画;
    public Color color = Color.white;
    public Color tweenColor = Color.white;
    public Transform effectTarget;
    public Transform effectCaster;

    public void SetParent(Transform parent)
    {
        gameObject.transform.SetParent(parent, false);
    }

    public void SetPosition(Vector3 pos)
    {
        gameObject.transform.localPosition = pos;
    }

    public void SetRotation(Quaternion rot)
    {
        gameObject.transform.localRotation = rot;
    }

    public void SetScale(Vector3 scale)
    {
        gameObject.transform.localScale = scale;
    }

    public void SetColor(Color c)
    {
        color = c;
    }

    public void SetTweenColor(Color c)
    {
        tweenColor = c;
    }

    public void SetAlpha(float a)
    {
        color.a = a;
    }

    public void Play(int track, string anim, bool loop, float speed = 1f)
    {
        当前动画 = anim;
    }

    // Plays anim once, then next (looped when nextLoop).
    public void UnionPlay(int track, string anim, bool loop, string next, bool nextLoop, float speed, float delay)
    {
        当前动画 = next;
    }

    public void SetEffectInfo(Transform tar, Transform caster)
    {
        effectTarget = tar;
        effectCaster = caster;
    }
}
