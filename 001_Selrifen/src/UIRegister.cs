/*
 * Holds each UI type's registration: prefab name, default parent, pool size and UIType, plus
 * optional event bindings that open, close, show, hide or update that type through UIManager. Each
 * Set method stores an event id, registers the matching handler with EventManager and returns the
 * same object, so calls can be chained after RegisterUI. UIRegister<T> creates T instances, each
 * with a fresh UIEntity, either from the prefab or from a given GameObject.
 */
using DG.Tweening;
using System;
using UnityEngine;

public abstract class UIRegisterBase
{
    protected UIEventDefine mOpenMessage;
    protected UIEventDefine mCloseMessage;

    protected UIEventDefine mShowMessage;
    protected UIEventDefine mHideMessage;
    protected UIEventDefine mParamUpdateMessage;

    /// <summary>
    /// Set by SetImmediateLoad; makes the open handlers call ImmediateLoad on the window they
    /// opened.
    /// </summary>
    protected bool mImmediateLoad = false;

    public abstract UIBase New(GameObject root, bool isCloneRoot, Transform parent);


    protected abstract void OnOpenMessage(UIParam param);
    protected abstract void OnOpenSingletonMessage(UIParam param);

    protected abstract void OnCloseMessage();
    protected abstract void OnShowMessage();
    protected abstract void OnHideMessage();
    protected abstract void OnParamUpdateMessage(UIParam param);

    public string PrefabName { get; protected set; }
    public Type ModelObjectType { get; protected set; }
    public int MaxCacheCount { get; protected set; }
    public Transform DefaultParentTransform { get; protected set; }

    public UIType UIType { get; protected set; }



    /// <summary>
    /// The UIParam carried by the event is passed on to OnOpenMessage, which opens T through
    /// UIManager.
    /// </summary>
    public UIRegisterBase SetOpenMessage(UIEventDefine message)
    {
        mOpenMessage = message;
        EventManager.Instance.RegisterEventHandle<UIParam>((int)mOpenMessage, OnOpenMessage);
        return this;
    }

    public UIRegisterBase SetCloseMessage(UIEventDefine message)
    {
        mCloseMessage = message;
        EventManager.Instance.RegisterEventHandle((int)mCloseMessage, OnCloseMessage);
        return this;
    }

    public UIRegisterBase SetShowMessage(UIEventDefine message)
    {
        mShowMessage = message;
        EventManager.Instance.RegisterEventHandle((int)mShowMessage, OnShowMessage);
        return this;
    }

    public UIRegisterBase SetHideMessage(UIEventDefine message)
    {
        mHideMessage = message;
        EventManager.Instance.RegisterEventHandle((int)mHideMessage, OnHideMessage);
        return this;
    }

    public UIRegisterBase SetDataUpdateMessage(UIEventDefine message)
    {
        mParamUpdateMessage = message;
        EventManager.Instance.RegisterEventHandle<UIParam>((int)mParamUpdateMessage, OnParamUpdateMessage);
        return this;
    }

    public UIRegisterBase SetImmediateLoad()
    {
        mImmediateLoad = true;
        return this;
    }

    public UIRegisterBase SetModelType<E>() where E:UIModelEntity
    {
        this.ModelObjectType = typeof(E);
        return this;
    }


}

public class UIRegister<T> : UIRegisterBase where T : UIBase, new()
{
    public UIRegister(string prefab, Transform parent, UIType type, int max)
    {
        // The prefab name passes through FileUtils.CheckUIPrefabName before it is stored.
        prefab = FileUtils.CheckUIPrefabName(prefab);

        PrefabName = prefab;
        DefaultParentTransform = parent;
        MaxCacheCount = max;
        UIType = type;
    }



    /// <summary>
    /// Without root the entity takes PrefabName and IsNeedDestroy is true. With isCloneRoot it gets
    /// a copy of root under the same parent, with the same local position and scale, which it also
    /// owns. Otherwise root is used as is and is not destroyed. Parent is the given one or the
    /// registration default.
    /// </summary>
    public override UIBase New(GameObject root, bool isCloneRoot, Transform parent)
    {
        T t = new T();

        // Window and entity reference each other through CurrentEntity and UIClazz.
        t.CurrentEntity = new UIEntity();

        t.CurrentEntity.UIClazz = t;

        t.TypeStatus = this.UIType;

        if (root == null)
        {
            t.CurrentEntity.PrefabName = PrefabName;          
            t.CurrentEntity.ParentTransform = parent == null ? DefaultParentTransform : parent;
            t.CurrentEntity.IsNeedDestroy = true;

        }
        else
        {
            t.CurrentEntity.PrefabName = string.Empty;

            t.CurrentEntity.ParentTransform = parent == null ? DefaultParentTransform : parent;

            if (isCloneRoot)
            {
                t.CurrentEntity.IsNeedDestroy = true;
                t.CurrentEntity.Root = UnityEngine.GameObject.Instantiate(root);
                t.CurrentEntity.Root.transform.parent = root.transform.parent;
                t.CurrentEntity.Root.transform.localPosition = root.transform.localPosition;
                t.CurrentEntity.Root.transform.localScale = root.transform.localScale;
            }
            else
            {
                t.CurrentEntity.IsNeedDestroy = false;

                t.CurrentEntity.Root = root;
            }
        }

        return t;
    }

 

    protected override void OnCloseMessage()
    {
        // Closes T at whatever stage it is in.
        UIManager.Instance.Close<T>();
    }

    protected override void OnOpenMessage(UIParam param)
    {
        T t = UIManager.Instance.Open<T>(param);
        if(mImmediateLoad)
        {
            t.ImmediateLoad();
        }
    }

    protected override void OnOpenSingletonMessage(UIParam param)
    {
        T t = UIManager.Instance.Open<T>(param);
        if (mImmediateLoad)
        {
            t.ImmediateLoad();
        }
    }

    /// <summary>
    /// The show and hide handlers act only on an instance Get finds, and only when its visibility
    /// differs.
    /// </summary>
    protected override void OnShowMessage()
    {
        T t = UIManager.Instance.Get<T>();
        if(t != null && !t.IsShow)
        {
            t.Show();
        }
    }

    protected override void OnHideMessage()
    {
        T t = UIManager.Instance.Get<T>();
        if (t != null && t.IsShow)
        {
            t.Hide();
        }
    }

    /// <summary>
    /// Replaces the parameters of the instance Get finds, then asks it to apply them.
    /// </summary>
    protected override void OnParamUpdateMessage(UIParam param)
    {
        T t = UIManager.Instance.Get<T>();
        if (t != null)
        {
            t.SetParam(param);
            t.UpdateParams();
        }
    }
}
