/*
 * Owns one UI prefab instance for a UIBase. Create loads it through ResourcesMgr, synchronously or
 * asynchronously according to LoadType, or reuses a Root that is already assigned. It then parents
 * the instance under ParentTransform with its default local transform and binds a UILoadHelper to
 * UIClazz before calling the OnInit hook. __Destroy either keeps the instance for reuse or
 * releases it. The mIsDestroy flag lets a late asynchronous load discard its result when
 * destruction was already requested.
 */
using UnityEngine;

public class UIEntity : Ref {
    #region 属性
    /// <summary>
    /// 前台操控类
    /// </summary>
    public UIBase UIClazz {
        get;
        set;
    }
    string prefabName;
    public string PrefabName {
        get {
            return prefabName;
        }
        set {
            // Stores the result of FileUtils.CheckUIPrefabName rather than the raw assigned value.
            prefabName = FileUtils.CheckUIPrefabName(value);
        }
    }

    private GameObject mRoot;
    /// <summary>
    /// 父类Transform列表
    /// </summary>
    public Transform ParentTransform {
        get;
        set;
    }
    /// <summary>
    /// 根节点
    /// </summary>
    public GameObject Root {
        get {
            return mRoot;
        }
        set {
            mRoot = value;
        }
    }
   
    /// <summary>
    /// 加载方式
    /// </summary>
    public UIManager.UILoadModeType LoadType = UIManager.UILoadModeType.Async;

    /// <summary>
    /// 是否已加载
    /// </summary>
    public bool IsLoaded;

    #endregion

    #region 生命周期


    public UIManager.UICreateProcess CreateProcess;

    /// <summary>
    /// 创建UI，
    /// 步骤1 判断是否已缓冲，否则加载，
    ///       是则使用，
    /// 步骤2 预先设定父类Transform，
    /// 步骤3 异步加载则返回
    /// </summary>
    public UIManager.UICreateProcess Create() {
        // An async load returns InProcess and finishes later in OnLoadFinish. A sync load and an
        // already assigned Root both return WaitStart after __Init, the assigned Root without
        // being reparented. An entity marked IsLoaded returns End after being reparented with its
        // saved default transform.
        if (IsLoaded == false) {
            if (mRoot == null) {
                if (LoadType == UIManager.UILoadModeType.Async) {
                    LoadAsync();
                    CreateProcess = UIManager.UICreateProcess.InProcess;
                    return CreateProcess;
                } else {
                    Load();
                    CreateProcess = UIManager.UICreateProcess.WaitStart;
                    return CreateProcess;
                }
            } else {
                __Init();
                CreateProcess = UIManager.UICreateProcess.WaitStart;
                return CreateProcess;
            }
        } else {
            // Clears the flag set by a cached __Destroy so the reused instance counts as live
            // again.
            mIsDestroy = false;
            SetParentTransform(true);
            CreateProcess = UIManager.UICreateProcess.End;
            return CreateProcess;
        }
    }

    /// <summary>
    /// 非缓存销毁
    /// </summary>
    public virtual void __Destroy(bool isCache) {
        // With isCache true the instance, UIClazz and IsLoaded are kept for the next Create; only
        // the destroyed flag and the parent are cleared below.
        if (!isCache) {
            ResourcesMgr.Instance.Release<GameObject>(PrefabName, OnLoadFinish);
            if (mRoot != null) {
                // When IsNeedDestroy is false the root GameObject survives and only its
                // UILoadHelper is removed.
                if (IsNeedDestroy) {
                    Object.Destroy(mRoot);
                } else {
                    var helper = mRoot.GetComponent<UIManager.UILoadHelper>();
                    Object.Destroy(helper);
                }
                UIClazz = null;
                mRoot = null;
            }
        }
        mIsDestroy = true;
        ParentTransform = null;
    }

    #endregion

    #region 负载生命周期

    /// <summary>
    /// 初始化，
    /// 步骤1 设置显示状态，
    /// 步骤2 加载完成回调
    /// </summary>
    protected virtual void __Init() {
        mRoot.SetActive(true);
        // Any existing helper is removed first so the root is bound to the current UIClazz rather
        // than a previous one.
        UIManager.UILoadHelper helper = mRoot.GetComponent<UIManager.UILoadHelper>();
        if (helper != null) {
            Object.Destroy(helper);
        }
        helper = mRoot.AddComponent<UIManager.UILoadHelper>();
        helper.mUI = this.UIClazz;
        OnInit();
    }

    #endregion

    #region 加载

    /// <summary>
    /// 加载资源
    ///    1. 步骤1 创建gameobject
    ///    2. 设置默认Transform
    /// </summary>
    void Load() {
        var obj = ResourcesMgr.Instance.Load<GameObject>(PrefabName, true);
        Load(obj);
    }

    /// <summary>
    ///  异步加载
    /// </summary>
    void LoadAsync() {
        ResourcesMgr.Instance.LoadAsync<GameObject>(PrefabName, OnLoadFinish, ResourcesMgr.LoadPriority.AA);
    }

    /// <summary>
    /// 当资源加载完成回调
    ///  1. 步骤1 加载资源
    ///  2. 设置默认Transform ，添加CS脚本
    ///  3. 设置状态
    ///  
    /// </summary>
    void OnLoadFinish(GameObject obj) {
        // On failure nothing else changes and CreateProcess stays InProcess.
        if (obj == null) {
            LogError("异步加载失败");
            return;
        }
        // The entity was destroyed while the load was pending, so the loaded object is destroyed
        // instead of being attached.
        if (mIsDestroy) {
            Log("异步加载资源完成，但是此时该资源已被请求销毁，[ {0} ]", this.GetType().Name);
            Object.Destroy(obj);
            return;
        }
        Load(obj);
    }

    #endregion

    #region 构造方法

    public UIEntity() {
        // Identity defaults, used until Load captures the loaded object's own transform.
        mDefaultLocalPosition = Vector3.zero;
        mDefaultLocalRotation = Quaternion.identity;
        mDefaultLocalScale = Vector3.one;
    }

    /// <summary>
    /// 加载资源实体
    /// </summary>
    /// <param name="original">资源</param>
    void Load(GameObject original) {
        // The loaded object itself becomes the root and is renamed after this entity's runtime
        // type.
        mRoot = original;
        mRoot.SetActive(true);
        mRoot.name = this.GetType().Name;
        // Its current local transform is saved as the defaults before reparenting, so later cached
        // Create calls restore the same placement.
        SetParentTransform(original);
        __Init();
    }

    #endregion

    #region 过渡变量

    /// <summary>
    /// 默认的Transform属性
    /// </summary>
    Vector3 mDefaultLocalPosition;
    Vector3 mDefaultLocalScale;
    Quaternion mDefaultLocalRotation;

    #endregion

    #region 设置Parent Transform

    /// <summary>
    /// 设置父类Transform
    /// </summary>
    void SetParentTransform(bool isNormal) {
        // Assigning Transform.parent keeps the world position, so the local values are rewritten
        // afterwards to place the UI relative to its new parent.
        mRoot.transform.parent = ParentTransform;

        if (isNormal) {
            mRoot.transform.localPosition = mDefaultLocalPosition;
            mRoot.transform.localRotation = mDefaultLocalRotation;
            mRoot.transform.localScale = mDefaultLocalScale;
        }
    }

    /// <summary>
    /// 设置父类Transform
    /// </summary>
    void SetParentTransform(GameObject original) {
        mDefaultLocalPosition = original.transform.localPosition;
        mDefaultLocalRotation = original.transform.localRotation;
        mDefaultLocalScale = original.transform.localScale;
        SetParentTransform(true);
    }

    #endregion
    #region 延伸方法

    protected virtual void OnInit() {
    }

    #endregion

    #region 销毁周期控制器



    /// <summary>
    /// Set by __Destroy and checked by OnLoadFinish; only Create's cached path resets it.
    /// </summary>
    private bool mIsDestroy = false;

    #endregion
 
    #region 通用设定

    /// <summary>
    /// 资源销毁方式
    /// -- 为True时,调用Object.Destroy()销毁加载的所有资源
    /// -- 为False时，调用UIClazz.Destroy()只允许系统销毁加载的所有资源
    /// </summary>
    public bool IsNeedDestroy = true;

    #endregion

}
