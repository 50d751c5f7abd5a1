/*
 * Builds the UI root hierarchy from a prefab and drives each UI window through a queued lifecycle
 * keyed by the hash of its type name. Open and AttachRender take an instance from a per-type pool
 * or create one, and append it to mNeedLoad. OnUpdate moves one queued instance per frame into
 * mLoadingList and starts its entity's creation; NeedInit then files it in mAllUI and, for types
 * at or above UIType.Main, in mMainAndSingletonUIs. Close finds which of these three stages an
 * instance is in and unwinds it from there, and Remove returns finished windows to the pool or
 * destroys them. Opening a Main window hides the other singleton windows, and closing it restores
 * them.
 */
using System.Collections.Generic;
using System;


using UnityEngine;
/// <summary> 
/// 用于管理UI
/// </summary> 
public sealed class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Chosen per entity; ImmediateShow switches a queued window to Block before creating it
    /// directly.
    /// </summary>
    public enum UILoadModeType
    {
        Block,  //阻塞型
        Async, //异步型
    }



    /// <summary>
    /// Stage reported by the entity's Create; End lets Create run NeedInit at once, otherwise
    /// NeedInit is reached only through UILoadHelper.Start.
    /// </summary>
    public enum UICreateProcess
    {
        None,  //无
        InProcess, //加载器加载
        WaitStart, //等待Start执行
        End   //加载完成. 没有挂载的脚本.

    }

    /// <summary>
    /// Completes a window that was still loading; it checks mLoadingList first because Close may
    /// already have removed and destroyed the window, and it drops its mUI reference on both paths.
    /// </summary>
    public class UILoadHelper : MonoBehaviour
    {
        public UIBase mUI;


        void Start()
        {
            if (!UIManager.Instance.IsInLoadingList(mUI))
            {
                mUI = null;
                return;
            }

            mUI.CurrentEntity.IsLoaded = true;
            UIManager.Instance.NeedInit(mUI);
            this.enabled = false;
            mUI = null;
        }
    }

    private float mTimeProcess;

    public GameObject UIRoot { get; private set; }       //UI根节点
    public GameObject UIWindowRoot { get; private set; }   //用于存储打开的 xx UI界面
    public GameObject UICachePoolRoot { get; private set; }
    public GameObject UIOtherRoot { get; private set; }
    public Camera UICamera { get; private set; }       //UI界面专用摄像机

    public GameObject UICameraObject { get; private set; }  //UI界面摄像机的GameObject
    public GameObject UIToastRoot { get; private set; }
    public GameObject UIModelRoot { get; private set; }


    /// <summary>
    /// Fully initialized windows keyed by code; its flat value list is what OnLateUpdate, ShowAll,
    /// HideAll and Sweep walk.
    /// </summary>
    private ArrayDictionary<int, UIBase> mAllUI = new ArrayDictionary<int, UIBase>();
    /// <summary>
    /// Initialized windows whose type is Main or above; the set that HideSingletonUIs and
    /// ShowSingletonUIs act on.
    /// </summary>
    private LinkedList<UIBase> mMainAndSingletonUIs = new LinkedList<UIBase>();
    /// <summary>
    /// Windows whose entity creation has started but that have not yet passed through NeedInit.
    /// </summary>
    private LinkedList<UIBase> mLoadingList = new LinkedList<UIBase>();

    /// <summary>
    /// Windows queued by Render or AttachRender, waiting for OnUpdate to start creating them.
    /// </summary>
    private LinkedList<UIBase> mNeedLoad = new LinkedList<UIBase>();

    /// <summary>
    /// Closed windows kept per code for reuse, bounded by each registration's MaxCacheCount.
    /// </summary>
    private Map<int, LinkedList<UIBase>> mUiPools = new Map<int, LinkedList<UIBase>>();   //缓存池



    /// <summary>
    /// Registrations keyed by the hash of the UI type's short Name, so two types with the same name
    /// in different namespaces share one entry.
    /// </summary>
    private Map<int, UIRegisterBase> mRegisteredUI = new Map<int, UIRegisterBase>();    //注册信息


    protected override void OnInitialize()
    {
        String uiRootPrefabName = "Prefab/UI/pfb_UIRoot";


        UIRoot = UnitySingleton<ResourcesMgr>.Instance.Load<GameObject>(uiRootPrefabName, true);
        UIRoot.SetActive(true);
        UIRoot.name = uiRootPrefabName;

        // Kept across scene loads so the windows and pools under it survive.
        GameObject.DontDestroyOnLoad(UIRoot);

        // These lookups use fixed child names, so the root prefab must contain Camera, WindowRoot,
        // CachePoolRoot, OtherRoot, ToastRoot and ModelRoot, or Find returns null and the chained
        // call throws.
        UICamera = UIRoot.transform.Find("Camera").GetComponent<Camera>();
        UICameraObject = UICamera.gameObject;

        UIWindowRoot = UIRoot.transform.Find("WindowRoot").gameObject;
        UICachePoolRoot = UIRoot.transform.Find("CachePoolRoot").gameObject;
        UIOtherRoot = UIRoot.transform.Find("OtherRoot").gameObject;
        UIToastRoot = UIRoot.transform.Find("ToastRoot").gameObject;
        UIModelRoot = UIRoot.transform.Find("ModelRoot").gameObject;
        

        FLogger.Log("CameraShakeScript.Initialization() ok!");

        // Runs after the roots are found because the registration overloads without a parent use
        // UIOtherRoot.
        UIRegisterManage.RegisterUIs();

        // SweepMain and Sweep are bound as event handlers here and unbound in OnUninitialize.
        EventManager.Instance.RegisterEventHandle(200002, SweepMain);
        EventManager.Instance.RegisterEventHandle(200001, Sweep);
    }


    protected override void OnUninitialize()
    {
        EventManager.Instance.UnRegisterEventHandle(200001, Sweep);
        EventManager.Instance.UnRegisterEventHandle(200002, SweepMain);
    }



    /// <summary>
    /// Only the first queued window is created each frame, which spreads creation over frames;
    /// ImmediateShow bypasses this queue.
    /// </summary>
    protected override void OnUpdate(float delta)
    {
        if(mNeedLoad.Count > 0)
        {
            UIBase ui = mNeedLoad.First.Value;
            mNeedLoad.RemoveFirst();

            Create(ui);
        }
   
    }

    /// <summary>
    /// Walks the live windows by index and skips null entries.
    /// </summary>
    protected override void OnLateUpdate(float delta)
    {
        if(mAllUI.Count > 0)
        {
            for(int i=0;i<mAllUI.Count;i++)
            {
                UIBase ui = mAllUI.Find(i);
                if (ui != null)
                {
                    ui.__LateUpdate(delta);
                }
            }
        }
    }


    #region 注册部分

    /// <summary>
    /// Stores the registration under the hash of T's Name, the same code that Open, Get and Close
    /// compute from a type.
    /// </summary>
    public UIRegisterBase RegisterUI<T>(string prefab, Transform parent, UIType type, int maxCacheCount ) where T : UIBase, new()
    {
        UIRegisterBase uiBase = new UIRegister<T>(prefab, parent, type, maxCacheCount);
        int hashCode = typeof(T).Name.GetHashCode();
        mRegisteredUI.Add(hashCode, uiBase);
        return uiBase;
    }

    /// <summary>
    /// These overloads fill in defaults: UIType.None, a cache count of 0 (which turns pooling off
    /// in Remove), and UIOtherRoot as parent where none is given.
    /// </summary>
    public UIRegisterBase RegisterUI<T>(string prefab, Transform parent, int maxCacheCount ) where T : UIBase, new()
    {
        return RegisterUI<T>(prefab, parent, UIType.None, maxCacheCount);
    }

    public UIRegisterBase RegisterUI<T>(string prefab, Transform parent, UIType type) where T : UIBase, new()
    {
        return RegisterUI<T>(prefab, parent, type, 0);
    }

    public UIRegisterBase RegisterUI<T>(string prefab, Transform parent ) where T : UIBase, new()
    {
        return RegisterUI<T>(prefab, parent, UIType.None, 0);
    }

    public UIRegisterBase RegisterUI<T>(string prefab,  int maxCahceCount ) where T : UIBase, new()
    {
        return RegisterUI<T>(prefab, UIOtherRoot.transform, UIType.None, maxCahceCount );
    }

    public UIRegisterBase RegisterUI<T>(string prefab) where T : UIBase, new()
    {
        return RegisterUI<T>(prefab, UIOtherRoot.transform, UIType.None, 0);
    }

    public UIRegisterBase RegisterUI<T, E>(string prefab,  UIType type ) where T : UIBase, new() where E:UIEntity,new ()
    {
        return RegisterUI<T>(prefab, UIOtherRoot.transform, type, 0 );
    }

    public UIRegisterBase RegisterUI<T, E>(int maxCacheCount) where T : UIBase, new() where E : UIEntity, new()
    {
        // Overloads without a prefab pass an empty name to the registration.
        return RegisterUI<T>(string.Empty, UIOtherRoot.transform, UIType.None, maxCacheCount);
    }

    public UIRegisterBase RegisterUI<T, E>(UIType type, int maxCacheCount) where T : UIBase, new() where E : UIEntity, new()
    {
        return RegisterUI<T>(string.Empty, UIOtherRoot.transform, type, maxCacheCount);
    }

    public UIRegisterBase RegisterUI<T, E>(UIType type) where T : UIBase, new() where E : UIEntity, new()
    {
        return RegisterUI<T>(string.Empty, UIOtherRoot.transform, type, 0);
    }

    public UIRegisterBase RegisterUI<T, E>() where T : UIBase, new() where E : UIEntity, new()
    {
        return RegisterUI<T>(string.Empty, UIOtherRoot.transform, UIType.None, 0);
    }

    #endregion


    #region 打开部分


    public T Open<T>() where T:UIBase,new()
    {
        return (T)Open(typeof(T).Name, UIParam.Normal, null);
    }
    public T Open<T>(UIParam args) where T:UIBase,new()
    {
        return (T)Open(typeof(T).Name, args, null);
    }

    public UIBase Open(string name, UIParam args, Transform parent)
    {
        int code = name.GetHashCode();
        return Open(code, args, parent);
    }

    public UIBase Open(int code, UIParam args, Transform parent)
    {
        UIRegisterBase uiRegister = GetUIRegister(code);

        // Types at Main or above keep one instance: GetALive searches the queue, the loading list
        // and the live windows, so a window still being created is reused instead of being created
        // twice.
        if(uiRegister.UIType >= UIType.Main)  //单例模式
        {
            UIBase ui = GetALive(code);

            if(ui == null)
            {
                if(uiRegister.UIType == UIType.Main)
                {
                    // ui is null here, so every current singleton window is hidden before the new
                    // Main window is queued; the new one joins mMainAndSingletonUIs only in
                    // NeedInit.
                    HideSingletonUIs(ui);
                }   
            }
            else
            {
                ui.SetParam(args);
                ui.Show();
                if (uiRegister.UIType == UIType.Main)
                {
                    HideSingletonUIs(ui);
                }

                return ui;
            }

            
        }

        // Other types get a new or pooled instance on every call.
        return Render(uiRegister, code, parent, args);
    }

    public void ResumeOnRemoveList()
    {
 

    }


    /// <summary>
    /// Acts only on a window still waiting in mNeedLoad; it forces Block mode and creates the
    /// window now instead of on a later OnUpdate.
    /// </summary>
    public void ImmediateShow(UIBase ui)
    {
        if (!mNeedLoad.Contains(ui))
            return;

        mNeedLoad.Remove(ui);
        ui.CurrentEntity.LoadType = UILoadModeType.Block;
        Create(ui);     //直接创建
    }

    /// <summary>
    /// Collects Main windows from all three stages first and closes them afterwards, because Close
    /// removes entries from those same lists. Closing with isWait true lets live windows restore
    /// the other singletons.
    /// </summary>
    public void SweepMain()
    {
        LinkedList<UIBase> listCache = new LinkedList<UIBase>();

        if(mNeedLoad.Count > 0)
        {
            var node = mNeedLoad.First;

            do
            {
                if(node.Value.TypeStatus == UIType.Main)
                {
                    listCache.AddLast(node.Value);
                }

                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }

        if(mLoadingList.Count > 0)
        {
            var node = mLoadingList.First;

            do
            {
                if (node.Value.TypeStatus == UIType.Main)
                {
                    listCache.AddLast(node.Value);
                }
                LinkedListNode<UIBase> next = node.Next;
                node = next;

            } while (node != null);
        }


        if(mMainAndSingletonUIs.Count > 0)
        {
            var node = mMainAndSingletonUIs.First;

            do
            {
                if (node.Value.TypeStatus == UIType.Main)
                {
                    listCache.AddLast(node.Value);
                }

                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }

        if(listCache.Count > 0)
        {
            var node = listCache.First;

            do
            {
                Close(node.Value, true);

                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }
    }

    /// <summary>
    /// 清扫
    /// </summary>
    public void Sweep()
    {
        // Closes every queued, loading and live window with isWait false, so singletons are not
        // restored and each live window goes straight to Remove.
        List<UIBase> listCache = new List<UIBase>();

        if (mNeedLoad.Count > 0)
        {
            var node = mNeedLoad.First;

            do
            {
                listCache.Add(node.Value);
                LinkedListNode<UIBase> next = node.Next;
                node = next;

            } while (node != null);
        }

        if (mLoadingList.Count > 0)
        {
            var node = mLoadingList.First;

            do
            {
                listCache.Add(node.Value);
                LinkedListNode<UIBase> next = node.Next;
                node = next;

            } while (node != null);
        }

        // The live list itself is returned here; its items are copied into listCache before
        // closing because Remove deletes from that list, which would shift indices during the
        // loop.
        List<UIBase> listAll = this.mAllUI.GetListRef();
        if (listAll.Count > 0)
        {
            listCache.AddRange(listAll);
        }


        if (listCache.Count > 0)
        {

            for (int i = 0; i < listCache.Count; i++)
            {
                Close(listCache[i], false);
            }
        }


    }




    /// <summary>
    /// Closes the instance at whatever stage GetALive finds it; nothing happens when none exists.
    /// </summary>
    public void Close<T>() where T:UIBase,new()
    {
        int code = typeof(T).Name.GetHashCode();

        UIBase ui = GetALive(code);

        if(ui != null)
        {
            Close(ui);
        }
    }

    public void Close(UIBase ui, bool isWait = true)
    {
        int code = ui.Code;

        // The window's stage decides the teardown: queued, still loading, or live.
        var item = FindInNeedLoadList(ui);
        //没有加载, 打开过程中，就被销毁了.
        if(item!= null && item.Value != null)
        {
            mNeedLoad.Remove(item);
            ui.SetParam(null);

            // A queued window is destroyed only if its entity reports a creation stage other than
            // None.
            if (ui.CurrentEntity.CreateProcess != UICreateProcess.None)
            {
                ui.__Destroy(false);
            }
        }
        else
        {
            item = FindInLoadingList(ui);
            //加载还未完成,就被关闭了
            if(item!= null && item.Value != null)
            {
                mLoadingList.Remove(item);
                ui.SetParam(null);
                ui.__Destroy(false);
            }
            else
            {
                //等待结束
                if (isWait)
                {
                    //可作为单例
                    if (ui.TypeStatus > 0)
                    {
                        // With isWait, a Main window restores the other singletons before removal;
                        // singleton types other than Main stay open.
                        if (ui.TypeStatus == UIType.Main)
                        {
                            ShowSingletonUIs(ui);
                            Remove(ui);
                        }
                    }
                    //不是单例
                    else
                    {
                        Remove(ui);
                    }
                }
                else
                {
                    // Removes the window without restoring any singletons.
                    Remove(ui);
                }

            }

        }
    }


    #region 关联(Attach)
    /// <summary>
    /// Binds a UI class to an existing GameObject instead of a prefab and queues it like Render;
    /// singleton types are refused with an exception. With isCloneRoot a copy of root is used,
    /// otherwise root itself.
    /// </summary>
    public UIBase AttachRender(string name, GameObject root, bool isCloneRoot,  UIParam args)
    {
        int code = name.GetHashCode();

        if (root == null)
        {
            FLogger.LogError("传入参数错误 {0} GameObject -> root", name);
            return null;
        }

        UIRegisterBase uiRegister = GetUIRegister(code);

        UIBase result = null;
        if(uiRegister.UIType >= UIType.Main)
        {
            throw new Exception(string.Format("不允许单例UI [ {0} ] 被Attach到其他的UI界面", name));
        }

        result = GetOrCreate(uiRegister, code, args, root, isCloneRoot, null);

        mNeedLoad.AddLast(result);

        return result;
    }

    public T AttachRender<T>(GameObject root, bool isCloneRoot, UIParam args) where T:UIBase, new()
    {
        return AttachRender(typeof(T).Name, root, isCloneRoot, args) as T;
    }

    public T AttachRender<T>(GameObject root,   UIParam args) where T : UIBase, new()
    {
        return AttachRender(typeof(T).Name, root, false, args) as T;
    }

    public T AttachRender<T>(GameObject root) where T : UIBase, new()
    {
        return AttachRender<T>(root, UIParam.Normal);
    }
    #endregion

    #endregion


    #region 获取部分

    /// <summary>
    /// Finds only windows that have passed NeedInit; when a code has several instances, the most
    /// recently added one is returned.
    /// </summary>
    public T Get<T>() where T:UIBase, new()
    {
        T t = Get(typeof(T)) as T;
        return t;
    }


    public UIBase Get(Type uiType)
    {
        int code = uiType.Name.GetHashCode();
        return mAllUI.GetValue(code);
    }

    /// <summary>
    /// ShowAll and HideAll change only windows whose visibility differs from the target.
    /// </summary>
    public void ShowAll()
    {
        for(int i=0;i<mAllUI.Count;i++)
        {
            UIBase ui = mAllUI.Find(i);

            if(!ui.IsShow)
            {
                ui.Show();
            }
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < mAllUI.Count; i++)
        {
            UIBase ui = mAllUI.Find(i);

            if (ui.IsShow)
            {
                ui.Hide();
            }
        }
    }


    /// <summary>
    /// Passes 1 to each singleton window except outs; a null outs matches none, so every window is
    /// affected.
    /// </summary>
    public void HideSingletonUIs(UIBase outs)
    {
        if(mMainAndSingletonUIs.Count > 0)
        {
            var node = mMainAndSingletonUIs.First;

            do
            {
                if(outs != node.Value)
                {
                    node.Value.__BeManagerShowStateChange(1);
                }

                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }
    }

    public void HideSingletonUIs()
    {
        if (mMainAndSingletonUIs.Count > 0)
        {
            var node = mMainAndSingletonUIs.First;

            do
            {
               node.Value.__BeManagerShowStateChange(1);
                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }
    }

    /// <summary>
    /// Counterpart of HideSingletonUIs, passing -1 to each singleton window except outs.
    /// </summary>
    public void ShowSingletonUIs(UIBase outs)
    {
        if (mMainAndSingletonUIs.Count > 0)
        {
            var node = mMainAndSingletonUIs.First;

            do
            {
                if (outs != node.Value)
                {
                    node.Value.__BeManagerShowStateChange(-1);
                }

                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }
    }

    public void ShowSingletonUIs()
    {
        if (mMainAndSingletonUIs.Count > 0)
        {
            var node = mMainAndSingletonUIs.First;

            do
            {
                node.Value.__BeManagerShowStateChange(-1);
                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }
    }

    #endregion

    /// <summary>
    /// Takes the window out of mLoadingList; only if IsLoaded is set is it filed in mAllUI (and in
    /// the singleton list for Main and above), started, and then shown or hidden according to
    /// IsShow. Otherwise it ends up in no list at all.
    /// </summary>
    private void NeedInit(UIBase ui)
    {
        mLoadingList.Remove(ui);

        if (ui.CurrentEntity.IsLoaded)
        {
            int code = ui.Code;

            mAllUI.Add(code, ui);
            if(ui.TypeStatus >= UIType.Main)
            {
                mMainAndSingletonUIs.AddLast(ui);
            }

            ui.__Start();

            if (ui.IsShow)
            {
                ui.Show();
            }
            else
            {
                ui.Hide();
            }
        }
    }

    public bool IsInLoadingList(UIBase ui)
    {
        return mLoadingList.Contains(ui);
    }

    private LinkedListNode<UIBase> FindInLoadingList(UIBase ui)
    {
        LinkedListNode<UIBase> uiNode = mLoadingList.Find(ui);
        return uiNode;
    }

    /// <summary>
    /// Matches on the hash of each window's runtime type name, not on its Code.
    /// </summary>
    public UIBase GetByLoadingList(int code)
    {
        if (mLoadingList.Count > 0)
        {
            var node = mLoadingList.First;

            do
            {
                if ((node.Value.GetType().Name).GetHashCode() == code)
                {
                    return node.Value;
                }

                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }
        return null;
    }

    private LinkedListNode<UIBase> FindInNeedLoadList(UIBase ui)
    {
        LinkedListNode<UIBase> uiNode = mNeedLoad.Find(ui);
        return uiNode;
    }

    /// <summary>
    /// Searches the queue, then the loading list, then the live windows; the first match wins, and
    /// null is returned when there is none.
    /// </summary>
    private UIBase GetALive(int code)
    {
        if (mNeedLoad.Count > 0)
        {
            var node = mNeedLoad.First;

            do
            {
                if (node.Value.Code == code)
                {
                    return node.Value;
                }
                LinkedListNode<UIBase> next = node.Next;
                node = next;
            }
            while (node != null);
        }

        UIBase ui = GetByLoadingList(code);

        if (ui != null)
        {
            return ui;
        }
        ui = mAllUI.GetValue(code);
        if(ui != null)
        {
            return ui;
        }

        return null;
    }

    /// <summary>
    /// The window is put in mLoadingList before entity creation so NeedInit and IsInLoadingList can
    /// find it; __Awake always runs before __Start.
    /// </summary>
    private void Create(UIBase ui)
    {
        mLoadingList.AddLast(ui);
        UICreateProcess process = ui.CurrentEntity.Create();
        ui.__Awake();
        if(process == UICreateProcess.End)
        {
            NeedInit(ui);
        }
    }

    private UIBase Render(UIRegisterBase uiRegister, int uicode, Transform parent, UIParam args)
    {
        UIBase result = GetOrCreate(uiRegister, uicode, args, parent:parent);
        mNeedLoad.AddLast(result);
        return result;
    }

    private void Remove(UIBase ui)
    {
        int uicode = ui.Code;

        ui.SetParam(null);

        mAllUI.Remove(uicode, ui);
        if(ui.TypeStatus >= UIType.Main)
        {
            mMainAndSingletonUIs.Remove(ui);
        }


        UIRegisterBase uiRegister = GetUIRegister(uicode);

        // Pooled windows are hidden, destroyed with true and moved under UICachePoolRoot. With
        // MaxCacheCount 2 and two already pooled, a third closed window fails lk.Count < 2 and is
        // destroyed with false.
        if(uiRegister.MaxCacheCount > 0)
        {
            if(!mUiPools.ContainsKey(uicode))
            {
                LinkedList<UIBase> lk = new LinkedList<UIBase>();
                lk.AddLast(ui);
                mUiPools.Add(uicode, lk);
                ui.Hide();
                ui.__Destroy(true);
                ui.CurrentEntity.Root.transform.parent = UICachePoolRoot.transform;
            }
            else
            {
                LinkedList<UIBase> lk = mUiPools[uicode];
                if(lk.Count < uiRegister.MaxCacheCount)
                {
                    lk.AddLast(ui);
                    ui.Hide();
                    ui.__Destroy(true);
                    ui.CurrentEntity.Root.transform.parent = UICachePoolRoot.transform;
                }
                else
                {
                    ui.Hide();
                    ui.__Destroy(false);
                }
            }
        }
        else
        {
            ui.Hide();
            ui.__Destroy(false);
        }
    }





    /// <summary>
    /// Returns null unless the type allows pooling and its pool holds an instance; Remove appends
    /// and this takes the first, so the pool is first-in, first-out.
    /// </summary>
    private UIBase GetPools(int uicode, UIRegisterBase uiRegister)
    {
        UIBase result = null;
        if(uiRegister.MaxCacheCount > 0 && mUiPools.ContainsKey(uicode) && mUiPools[uicode].Count > 0)
        {
            LinkedList<UIBase> lk = mUiPools[uicode];
            result = lk.First.Value;
            lk.RemoveFirst();
        }
        return result;
    }

    /// <summary>
    /// New instances get their parent inside New; pooled ones are reparented here, to root's parent
    /// when attaching, otherwise to parent or the registration default. A null param becomes
    /// UIParam.Normal.
    /// </summary>
    private UIBase GetOrCreate(UIRegisterBase uiRegister, int uicode, UIParam param, GameObject root = null, bool isCloneRoot = false, Transform parent = null)
    {
        UIBase result = GetPools(uicode, uiRegister);
        if(result == null)
        {
            result = uiRegister.New(root, isCloneRoot, parent);
        }
        else if(root != null)
        {
            result.CurrentEntity.ParentTransform = root.transform.parent;
        }
        else
        {
            result.CurrentEntity.ParentTransform = parent == null ? uiRegister.DefaultParentTransform : parent;
        }

        if (param == null)
            param = UIParam.Normal;

        result.SetParam(param);

        return result;
    }






    public UIRegisterBase GetUIRegister(string name)
    {
        int code = name.GetHashCode();
        return GetUIRegister(code);
    }

    public UIRegisterBase GetUIRegister(Type type)
    {
        int code = (type.Name).GetHashCode();
        return GetUIRegister(code);
    }

    public UIRegisterBase GetUIRegister<T>() where T:UIBase
    {
        int code = (typeof(T).Name).GetHashCode();
        return GetUIRegister(code);
    }

    /// <summary>
    /// Unregistered codes log an error and yield null.
    /// </summary>
    public UIRegisterBase GetUIRegister(int code)
    {
        if (!mRegisteredUI.ContainsKey(code))
        {
            FLogger.LogError(string.Format("UI类型 [ {0} ] 未注册！", code));
            return null;
        }

        return mRegisteredUI[code];
    }






}
