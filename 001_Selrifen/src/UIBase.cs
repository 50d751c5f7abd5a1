/*
 * Base class for screens run by UIManager: the manager calls the double-underscore methods in
 * place of Unity's own callbacks, and subclasses implement the On* hooks. Visibility combines the
 * screen's own show flag with a counter the manager raises and lowers. Hooks fire only after
 * CurrentEntity has finished loading. Parameters are reference-counted UIParam objects that
 * SetParam retains and releases.
 */
using UnityEngine;

public abstract class UIBase : MonoBehaviour
{
    // 当前页面的 资源构建类
    public UIEntity CurrentEntity { get; set; }
    // 当前页面类型
    public UIType TypeStatus { get; set; }
    // 参数
    protected UIParam mParams;
    public UIParam Params
    {
        get
        {
            return mParams;
        }
    }
    // 判断当前页面是否显示
    private bool mShowStatus = true;
    // UIManager 对此UI的管理状态 显示 / 隐藏, 由UIManager管理
    private short mManagerShowStatus = 0;

    /// <summary>
    /// Same value for every instance of one class, since only the type name is hashed.
    /// </summary>
    public int Code
    {
        get
        {
            return this.GetType().Name.GetHashCode();
        }
    }

    public bool IsShow
    {
        get
        {
            return (CurrentEntity.IsLoaded && mShowStatus && mManagerShowStatus == 0);
        }
    }

    #region Parent API
    protected abstract void OnAwake();
    protected abstract void OnStart();
    protected abstract void OnModelLoaded(UIModelEntity entity);
    protected abstract void OnDestroy();
    protected abstract void OnShow();
    /// <summary>
    /// 显示动画
    /// </summary>
    /// <returns> TRUE:开启动画, FALSE: 使用默认显示动画</returns>
    protected abstract bool OnShowAnimate();
    protected abstract void OnHide();
    /// <summary>
    /// 隐藏动画
    /// </summary>
    /// <returns> TRUE:开启动画, FALSE: 使用默认隐藏动画</returns>
    protected abstract bool OnHideAnimate();
    protected abstract void OnUpdate(float delta);
    #endregion

    #region Internal Call
    // 创建对象
    public void Create(UIEntity entity)
    {
        CurrentEntity = entity;
    }

    // 调用模拟的 Awake方法 ,由 UIManager执行
    public void __Awake()
    {
        OnAwake();
    }

    // 调用模拟的 Start方法 ,由 UIManager执行
    public void __Start()
    {
        OnStart();
    }

    // 调用模拟的 Destroy方法 ,由 UIManager执行
    public void __Destroy(bool isCache)
    {
        OnDestroy();
        // 释放资源
        __Reset();
        // With isCache true, CurrentEntity stays set after its own __Destroy. Otherwise it is
        // cleared, and a later IsShow or Show would throw on the null entity.
        CurrentEntity.__Destroy(isCache);
        // 如果不进行缓存, 请对当前对象置空
        if (!isCache)
        {
            CurrentEntity = null;
        }
    }

    public virtual void Close()
    {
        Singleton<UIManager>.Instance.Close(this, true);
    }

    // 调用模拟的 Show 方法
    public void Show()
    {
        mShowStatus = true;
        if (CurrentEntity.IsLoaded)
        {
            // Show clears the manager counter and ignores OnShowAnimate's result, unlike Hide.
            mManagerShowStatus = 0;
            OnShow();
            OnShowAnimate();
        }
    }

    // 初始化状态
    public void __Reset()
    {
        mShowStatus = true;
        mManagerShowStatus = 0;
    }

    // 被管理器显示状态变化, 由 UIManager执行
    public void __BeManagerShowStateChange(sbyte stateNumber)
    {
        // The counter adds stateNumber and never drops below zero. For example, +1, +1, -1 calls
        // OnHide on each of those three changes, and the next -1 reaches 0 and calls OnShow.
        mManagerShowStatus += stateNumber;
        if (mManagerShowStatus < 0)
        {
            mManagerShowStatus = 0;
        }

        // 根据组合显示操作执行相关功能
        if (CurrentEntity.IsLoaded && mManagerShowStatus == 0 && mShowStatus)
        {
            OnShow();
        }
        else if (CurrentEntity.IsLoaded && mManagerShowStatus > 0 && mShowStatus)
        {
            OnHide();
        }
    }

    // 调用模拟的 Hide方法
    public void Hide()
    {
        bool wasShow = mShowStatus;
        mShowStatus = false;
        if (CurrentEntity.IsLoaded)
        {
            // OnHideAnimate is asked only if the screen was shown. When it returns false, or the
            // screen was already hidden, OnHide runs directly.
            bool haveAnimate = false;
            if (wasShow)
                haveAnimate = OnHideAnimate();
            if (!haveAnimate)
            {
                OnHide();
            }
        }
    }

    // 调用模拟的 Update 方法, 由 UIManager 执行
    public void __LateUpdate(float delta)
    {
        OnUpdate(delta);
    }

    // 模拟更新
    public void UpdateParams()
    {
        OnUpdateParams();
    }
    #endregion

    #region Other API
    // 设置参数
    public UIBase SetParam(UIParam param)
    {
        // Releases the previous parameter before retaining the new one, so each UIParam's count
        // tracks the screens holding it; a param whose count reaches zero goes back to the pool.
        if (mParams != null)
        {
            mParams.Release();
        }
        mParams = param;
        if (mParams != null)
        {
            mParams.Retain();
        }

        return this;
    }

    // 获取参数
    public UIParam GetParam()
    {
        return mParams;
    }

    // 加载完成提供给外部调用, 为了加载完成后显示制作的
    public UIBase ImmediateLoad()
    {
        Singleton<UIManager>.Instance.ImmediateShow(this);
        return this;
    }
    #endregion

    protected virtual void OnUpdateParams()
    {

    }
}
