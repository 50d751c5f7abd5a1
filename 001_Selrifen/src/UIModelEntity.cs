/*
 * Entity for a UI that shows a model. Its __Init replaces the base setup: it marks the entity
 * loaded, shows the root and notifies OnLoadedDelegateListener. Destruction hides the root before
 * the base teardown runs.
 */
using System;
using UnityEngine;

/// <summary>
///   带有显示模型实例
/// </summary>
public class UIModelEntity : UIEntity
{

    #region 初始化销毁

    /// <summary>
    /// 加载完成
    /// </summary>
    protected override  void __Init()
    {
        // The base __Init is not called, so no UILoadHelper is attached here and the root is shown
        // through Render instead.
        OnInit();
        IsLoaded = true;
        Render();
        if (OnLoadedDelegateListener != null)
        {
            OnLoadedDelegateListener(this);
        }
    }

    public override void __Destroy(bool isCache)
    {
        // Hiding runs while Root still exists, before a non-cached base destroy clears it.
        UnRender();
        base.__Destroy(isCache);
    }

    #endregion
    #region 负载生命周期
 
    #endregion

    #region 显示关闭控制

    /// <summary>
    /// 显示配置
    /// </summary>
    public void Render()
    {
        // mIsModelRender turns repeated Render or UnRender calls into no-ops until the state
        // flips.
        if (!mIsModelRender)
        {
            if(!Root.activeInHierarchy)
            {
                Root.SetActive(true);
            }
            if (IsAutoHideOrShowMainObjects)
            {
            }
            mIsModelRender = true;
        }
    }

    /// <summary>
    /// 取消显示配置
    /// </summary>
    public void UnRender()
    {
        if (mIsModelRender)
        {
            if (Root.activeInHierarchy)
            {
                Root.SetActive(false);
            }
            if (IsAutoHideOrShowMainObjects)
            {
            }
            mIsModelRender = false;
        }
    }

    private bool mIsModelRender = false;

    #endregion

    #region 模型设定

    /// <summary>
    /// 是否自动隐藏 主UI Object
    ///  - 默认为显示
    /// </summary>
    public bool IsAutoHideOrShowMainObjects { get; set; }

    #endregion
    #region 回调函数

    public Action<UIModelEntity> OnLoadedDelegateListener;


    #endregion
}
