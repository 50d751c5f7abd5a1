/*
 * Keeps every effect in an ID-keyed registry and, when an effect dies, moves it into a pool keyed
 * by resource name instead of destroying it, so the next request for that resource reuses it.
 * Effects come in through CreateEffect, either directly or through the scene, model and bone
 * variants, which then parent and scale the object. Each frame, the update pass pools dead
 * effects, HandleCache ages pooled ones and queues expired IDs, and HandleDelete destroys those
 * IDs. mDeadEffects is the shared hand-off list between these steps, so they must run in that
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : Singleton<EffectManager>{

    /// <summary>
    /// Always true here, so dead effects are pooled rather than destroyed and CreateEffect checks
    /// the pool first.
    /// </summary>
    bool cacheEffect = true;

    /// <summary>
    /// Registry of effects by mID; pooled effects stay registered while they sit in the pool.
    /// </summary>
    Map<int, Effect> mEffectMap = new Map<int, Effect>();

    /// <summary>
    /// Pool of disabled effects per resource name; GetEffectFromCache takes from the front of each
    /// list.
    /// </summary>
    Map<string, List<Effect>> mCacheEffectMap = new Map<string, List<Effect>>();

    /// <summary>
    /// IDs queued for destruction: OnUpdate clears it, HandleCache appends to it, and HandleDelete
    /// consumes it without clearing it.
    /// </summary>
    public List<int> mDeadEffects = new List<int>();

    public List<Effect> mCacheEffects = new List<Effect>();

    public List<Effect> mCacheDeleteEffects = new List<Effect>();


    protected override void OnInitialize()
    {
    }

    protected override void OnUninitialize()
    {
        DestoryAllEffect();
        HandleDelete();
    }

    
    /// <summary>
    /// Steps live effects. An effect that is dead, or whose GameObject is gone, is collected once;
    /// mIsCached stops an already pooled effect from being collected again.
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        mCacheEffects.Clear();
        mDeadEffects.Clear();
        mEffectMap.Begin();
        while (mEffectMap.Next())
        {
            Effect vfx = mEffectMap.Value;
            if (vfx.IsDead || vfx.GetEffectObj() == null)
            {
                if (cacheEffect)
                {
                    if (!vfx.mIsCached)
                    {
                        // The pool age restarts here, so the 120-second expiry in HandleCache
                        // counts from the moment of pooling.
                        vfx.mCacheTime = 0;
                        mCacheEffects.Add(vfx);
                    }
                }
                else
                {
                    mDeadEffects.Add(vfx.mID);
                }
            }
            else
            {
                vfx.Update(deltaTime);
            }
        }

        // Pooling waits until after the walk because AddEffectToCache can call DestroyEffect,
        // which removes entries from mEffectMap while it is being iterated.
        if (cacheEffect)
        {
            for (int i = 0; i < mCacheEffects.Count; i++)
            {
                Effect vfx = mCacheEffects[i];
                AddEffectToCache(vfx);
            }
        }
    }

    public Effect GetEffect(int id)
    {
        if (mEffectMap.ContainsKey(id))
        {
            return mEffectMap[id];
        }
        return null;
    }

    /// <summary>
    /// An unknown id does nothing; otherwise any remaining GameObject is destroyed and the id
    /// leaves the registry.
    /// </summary>
    public  void DestroyEffect(int id)
    {
        if (mEffectMap.ContainsKey(id))
        {
            Effect vfx = mEffectMap[id];
            if (vfx.GetEffectObj())
            {
                // Object.Destroy is deferred and needs play mode, so in edit mode the object is
                // destroyed with DestroyImmediate.
                if (Application.isPlaying)
                {
                    UnityEngine.Object.Destroy(vfx.GetEffectObj());
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(vfx.GetEffectObj());
                }
            }
            mEffectMap.Remove(id);
            vfx = null;
        }
    }

    public void DestroyEffect(Effect effect)
    {
        if (effect.GetEffectObj())
        {
            if (Application.isPlaying)
            {
                UnityEngine.Object.Destroy(effect.GetEffectObj());
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(effect.GetEffectObj());
            }
        }
        mEffectMap.Remove(effect.mID);
        effect = null;
    }

    /// <summary>
    /// Pooled effects are also in mEffectMap, so their IDs get queued twice; the second
    /// DestroyEffect finds the id already gone and returns.
    /// </summary>
    public void DestoryAllEffect()
    {
        mEffectMap.Begin();
        while (mEffectMap.Next())
        {
            mDeadEffects.Add(mEffectMap.Key);
        }
        mCacheEffectMap.Begin();
        while(mCacheEffectMap.Next())
        {
            List<Effect> list = mCacheEffectMap.Value;
            if (list.Count == 0)
                continue;
            for (int i = 0; i < list.Count; i++ )
            {
                Effect vfx = list[i];
                mDeadEffects.Add(vfx.mID);
            }
        }
        HandleDelete();
        mDeadEffects.Clear();
        mCacheEffectMap.Clear();
    }

    /// <summary>
    /// Ages each pooled effect and queues those pooled for 120 seconds or more, which is about 3600
    /// frames at 0.033 seconds each. They leave their pool list here, but their objects are
    /// destroyed by the following HandleDelete.
    /// </summary>
    public void HandleCache(float deltaTime)
    {
        mCacheEffectMap.Begin();
        while (mCacheEffectMap.Next())
        {
            List<Effect> list = mCacheEffectMap.Value;
            if (list.Count == 0)
                continue;
            mCacheDeleteEffects.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                Effect vfx = list[i];
                if (vfx == null)
                    continue;
                vfx.mCacheTime += deltaTime;

                // A not-usable effect becomes usable and is deactivated once mResetTime passes 1
                // second, which takes about 31 frames at 0.033 seconds each.
                if (!vfx.mCanUse)
                {
                    vfx.mResetTime += deltaTime;
                    if (vfx.mResetTime > 1f)
                    {
                        vfx.mResetTime = 0f;
                        vfx.mCanUse = true;
                        vfx.GetEffectObj().SetActive(false);
                    }
                }

                if (vfx.mCacheTime >= 120)
                {
                    mCacheDeleteEffects.Add(vfx);
                }
            }

            for (int i = 0; i < mCacheDeleteEffects.Count; i++)
            {
                Effect vfx = mCacheDeleteEffects[i];
                list.Remove(vfx);
                mDeadEffects.Add(vfx.mID);
            }
        }
    }

    /// <summary>
    /// If Disable returns false, the effect is destroyed instead of pooled; otherwise it is
    /// appended to the list for its resource name, and the list is created on first use.
    /// </summary>
    public void AddEffectToCache(Effect effect)
    {
        string resName = effect.ResName;
        if (!effect.Disable())
        {
            DestroyEffect(effect.mID);
            return;
        }
        effect.mIsCached = true;
        if (!mCacheEffectMap.ContainsKey(resName))
        {
            List<Effect> list = new List<Effect>();
            list.Add(effect);
            mCacheEffectMap.Add(resName, list);
        }
        else
        {
            mCacheEffectMap[resName].Add(effect);
        }
    }

    /// <summary>
    /// Returns null if nothing is pooled under name. If the first pooled effect lost its
    /// GameObject, it is dropped from the registry and null is returned. Otherwise the effect is
    /// Reset and taken off the list but stays registered.
    /// </summary>
    public Effect GetEffectFromCache(string name)
    {
        if (!mCacheEffectMap.ContainsKey(name))
            return null;
        List<Effect> list = mCacheEffectMap[name];
        if (list.Count == 0)
            return null;
        Effect vfx = list[0];
        if (vfx.GetEffectObj() == null)
        {
            DestroyEffect(vfx);
            list.RemoveAt(0);
            return null;
        }
        vfx.Reset();

        list.RemoveAt(0);
        return vfx;
    }

    /// <summary>
    /// Destroys each queued id; the next OnUpdate or DestoryAllEffect clears the list.
    /// </summary>
    public void HandleDelete()
    {
        for (int i = 0; i < mDeadEffects.Count; i++)
        {
            int id = mDeadEffects[i];
            DestroyEffect(id);
        }
    }

    /// <summary>
    /// Parents the effect to SpineUnitRoot.gameEffectNode, so SpineUnitRoot must be initialized
    /// first; pos, rot and scale are local and are also stored as offsets.
    /// </summary>
    public Effect CreateEffectToScene(string resName, Vector3 pos, Quaternion rot, Vector3 scale, float playSpeed)
    {
        Effect vfx = CreateEffect(resName);
        if (vfx == null)
            return null;
        GameObject psOb = vfx.GetEffectObj();
        if (!psOb)
        {
            FLogger.LogError("psOb is null");
            return null;
        }
        vfx.mOffPos = pos;
        vfx.mOffRot = rot;
        vfx.mOffScale = scale;
        psOb.transform.parent = SpineUnitRoot.gameEffectNode.transform;
        psOb.transform.localPosition = pos;
        psOb.transform.localRotation = rot;
        psOb.transform.localScale = scale;
        vfx.ChangeSpeed(playSpeed);
        return vfx;
    }

    /// <summary>
    /// Returns null for a null gameObj or when no GameObject is produced; the effect's local
    /// rotation is copied from gameObj's local rotation.
    /// </summary>
    public Effect CreateEffectToModel(string resName, GameObject gameObj, bool inheriteScale, float scale = 1.0f, Vector3? pos = null, float playSpeed = 1)
    {
        if (!gameObj)
        {
            FLogger.LogError("fail game obj");
            return null;
        }
        Effect vfx = CreateEffect(resName);
        if (vfx == null)
            return null;

        GameObject psOb = vfx.GetEffectObj();
        if (!psOb)
        {
            FLogger.LogError("psOb is null");
            return null;
        }
        if (pos != null)
        {
            vfx.mOffPos = pos.Value;
        }
        vfx.mOffScale = Vector3.one * scale;
        vfx.ChangeSpeed(playSpeed);
        psOb.transform.parent = gameObj.transform;
        if (pos != null)
        {
            psOb.transform.localPosition = pos.Value;
        }
        else{
            psOb.transform.localPosition = Vector3.zero;
        }
        psOb.transform.localRotation = gameObj.transform.localRotation;
        // Without inherited scale, the effect's scale is divided by the parent's local x scale:
        // scale 1 on a parent of x scale 2 gives 0.5. A parent x scale of 0 gives an infinite
        // scale.
        if (!inheriteScale)
        {
            float gameObjScale = gameObj.transform.localScale.x;
            psOb.transform.localScale = Vector3.one * scale * 1f / gameObjScale;
        }
        else
        {
            psOb.transform.localScale = Vector3.one * scale;
        }
        return vfx;
    }

    /// <summary>
    /// Does no parenting; if the effect has an mEffectToTarget, it passes tar and caster to
    /// 记录Target with 0.
    /// </summary>
    public Effect CreateEffectToModel(string resName, Transform tar, Transform caster)
    {
        Effect effect = CreateEffect(resName);
        if (effect == null)
            return null;
        GameObject go = effect.GetEffectObj();
        if (!go)
        {
            FLogger.LogError("psOb is null");
            return null;
        }
        if (effect.mEffectToTarget != null)
        {
            effect.mEffectToTarget.记录Target(tar, caster, 0f);
        }
        return effect;
    }

    /// <summary>
    /// Returns null for the resource name "0" or an empty name; a null bone falls back to
    /// gameEffectNode.
    /// </summary>
    public Effect CreateEffectToBone(string resName, Transform boneTransform, float scale = 1.0f,
        Vector3? pos = null, float playSpeed = 1)
    {
        if (resName == "0" || string.IsNullOrEmpty(resName))
            return null;
        Effect vfx = CreateEffect(resName,pos);
        if (vfx == null)
            return null;
        GameObject psOb = vfx.GetEffectObj();
        if (!psOb)
        {
            FLogger.LogError("psOb is null");
            return null;
        }
        if (boneTransform == null)
        {
            boneTransform = SpineUnitRoot.gameEffectNode.transform;
        }
        psOb.transform.parent = boneTransform;
        UnityUtils.Reset(psOb.transform);
        if (pos != null)
        {
            vfx.mOffPos = pos.Value;
        }
        vfx.mOffScale = Vector3.one * scale;
        vfx.ChangeSpeed(playSpeed);
        if (pos != null)
        {
            psOb.transform.localPosition = pos.Value;
        }
        // Local scale is the inverse of the bone's world x scale, so a lossy scale of 0.01 gives
        // 100; the scale argument is only recorded in mOffScale.
        psOb.transform.localScale = Vector3.one / boneTransform.lossyScale.x;
        return vfx;
    }

    /// <summary>
    /// Reuses a pooled instance first; a new effect is registered only if its GameObject was
    /// produced, otherwise null is returned.
    /// </summary>
    public Effect CreateEffect(string name, Vector3? pos = null)
    {
        Effect vfx = null;

        if (cacheEffect)
        {
            vfx = GetEffectFromCache(name);
            if (vfx != null)
            {
                return vfx;
            }
        }
        vfx = new Effect(name);
        if (pos != null)
        {
            vfx.Create(pos.Value);
        }
        else
        {
            vfx.Create(null);
        }

        if (vfx.GetEffectObj() == null)
            return null;
        mEffectMap.Add(vfx.mID, vfx);
        return vfx;
    }

    /// <summary>
    /// For each name with no pooled instance, creates, registers, marks dead and pools one
    /// instance, so a name repeated in the list is normally built only once.
    /// </summary>
    public void PreLoadEffects(List<string> names)
    {
        if (!cacheEffect)
            return;
        for (int i = 0; i < names.Count; i++)
        {
            string name = names[i];
            if (!mCacheEffectMap.ContainsKey(name) || mCacheEffectMap[name].Count == 0)
            {
                Effect vfx = new Effect(name);
                vfx.Create(null);
                mEffectMap.Add(vfx.mID, vfx);
                vfx.SetDead();
                AddEffectToCache(vfx);
            }

        }
    }

    /// <summary>
    /// Lists the transform path of the parent of each effect that is not dead, one per line.
    /// </summary>
    public string Infomation()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.AppendLine("VFXManager:");
        if (mEffectMap.Count > 0)
        {
            mEffectMap.Begin();
            while (mEffectMap.Next())
            {
                Effect vfx = mEffectMap.Value;
                if (vfx.IsDead)
                    continue;
                builder.AppendFormat("{0}", UnityUtils.GetTransPath(vfx.GetTransform().parent));
                builder.AppendLine();
            }
        }

        return builder.ToString();
    }
}
