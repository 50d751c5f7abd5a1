/*
 * Loads Unity assets by lowercased name, either from Resources or, when isUseAssetBundle is set,
 * from AssetBundles read into memory, and caches each result in loadedResources. In bundle mode
 * Init must run first, reading resource_info.xml into resourceInfos and the manifest that supplies
 * dependencies. Synchronous loads fetch dependencies depth-first. Asynchronous loads run
 * coroutines that register names in loadingResources, so a repeat request joins the pending
 * callback chain and operation. FinishedLoad fires the chained ActionBase callbacks once the asset
 * is cached, and the typed interface bypasses all of this through Resources.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml;
using System.Collections;
using System;

/// <summary>
/// 资源加载管理器
/// <remarks>增加分级加载的功能</remarks>
/// </summary>
public class ResourcesMgr : UnitySingleton<ResourcesMgr>
{
    #region Property

    /// <summary>
    /// 是否使用资源管理器AssetBundle功能，在内存受限环境下建议开启，内存不受限环境建议关闭
    /// </summary>
    public bool isUseAssetBundle;

    /// <summary>
    /// AssetBundle清单文件，用于加载依赖信息
    /// </summary>
    AssetBundleManifest manifest;

    /// <summary>
    /// 加载资源信息管理器
    /// <remarks>
    /// 向服务器请求到的资源信息存储于该管理器中，其中master信息为必须下载信息
    /// </remarks>
    /// </summary>
    Map<string, ResourceInfo> resourceInfos;

    /// <summary>
    /// 已加载资源管理器
    /// </summary>
    Map<string, Resource> loadedResources = new Map<string, Resource>();

    /// <summary>
    /// 记录正在加载的资源，主要用于异步加载时，通知回调计数
    /// </summary>
    Map<string, LoadingInfo> loadingResources = new Map<string, LoadingInfo>();

    #endregion

    #region Public Interface

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // resourceInfos is created only by LoadAssetBundleInfo, so every bundle-mode lookup
        // depends on Init having run; in Resources mode neither table is needed.
        if (isUseAssetBundle)
        {
            LoadAssetBundleInfo();
            LoadAssetBundleManifest();
        }
    }

    /// <summary>
    /// 加载一个资源，支持加载一个AssetBundle中的单个资源
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <returns>加载到的资源</returns>
    public UnityEngine.Object Load(string resName)
    {
        // All three tables are keyed by the lowercased name, so "UI/Main" and "ui/main" share one
        // entry; names in resource_info.xml must already be lowercase to match.
        resName = resName.ToLower();
        if (isUseAssetBundle)
        {
            // An unknown bundle-mode name is logged and yields null before any cache or bundle
            // access.
            if (!resourceInfos.ContainsKey(resName))
            {
                FLogger.LogError("------资源 {0} 不存在！ in ResourcesMgr.Load" , resName);
                return null;
            }
        }

        // A cached entry is reused, so repeated calls return the same asset object until UnLoad
        // removes it.
        if (!IsLoaded(resName))
        {
            if (isUseAssetBundle)
            {
                // Loads each missing dependency first, then this bundle, and adds the entry
                // itself, so the indexer at the end finds it.
                LoadRecursive(resName);
            }
            else
            {
                //====================================关闭assetbundle方式加载方式====================================
                UnityEngine.Object asset = UnityEngine.Resources.Load(resName);
                // A failed Resources load is only reported; the entry is still added, so later
                // calls find it cached and do not call Resources.Load again.
                FLogger.Assert(asset != null, "load Resources {0} in Resources.Load failed", resName);
                Resource res = new Resource(resName, asset);
                loadedResources.Add(resName, res);
            }
        }
        return loadedResources[resName].Asset;
    }


    /// <summary>
    /// 异步加载一个资源，支持加载一个AssetBundle中的单个资源，支持带参数的加载回调
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <param name="handler">加载完成回调</param>
    /// <returns></returns>
    public ResourceAsyncOperation LoadAsync(string resName, OnLoadedFinish handler = null)
    {
        // Each public overload wraps its callback and user data in an ActionBase, so the shared
        // private overload can queue callbacks of any shape on one LoadingInfo.
        ActionHandler action = new ActionHandler(handler);
        return LoadAsync(resName, action);
    }
    public ResourceAsyncOperation LoadAsync<T>(string resName, OnLoadedFinish_p1<T> handler, T userData)
    {
        ActionHandler_P1<T> action = new ActionHandler_P1<T>(handler, userData);
        return LoadAsync(resName, action);
    }
    public ResourceAsyncOperation LoadAsync<T1, T2>(string resName, OnLoadedFinish_p2<T1, T2> handler, T1 userData1, T2 userData2)
    {
        ActionHandler_P2<T1,T2> action = new ActionHandler_P2<T1,T2>(handler, userData1, userData2);
        return LoadAsync(resName, action);
    }
    ResourceAsyncOperation LoadAsync(string resName, ActionBase action)
    {
        if (resName.Contains("pfb_fx_public_007_1") || resName.Contains("yulan_text"))
        {
            Debug.LogError(resName);
        }
        resName = resName.ToLower();
        if (isUseAssetBundle)
        {
            // An unknown name invokes the callback at once with null and returns null instead of
            // an operation, so callers must check the return value.
            if (!resourceInfos.ContainsKey(resName))
            {
                FLogger.LogError("------资源 {0} 不存在！ in ResourcesMgr.LoadAsync" , resName);
                if (action.IsAction())
                {
                    action.Invoke(null);
                }
                return null;
            }
        }

        ResourceAsyncOperation resAsyncOpt;
        // Already cached: the returned operation is already completed, with loadedSize equal to
        // fullSize in bundle mode, and the callback runs before this method returns.
        if (IsLoaded(resName))
        {
            resAsyncOpt = new ResourceAsyncOperation();
            if (isUseAssetBundle)
            {
                resAsyncOpt.fullSize = FullSize(resName);
                resAsyncOpt.loadedSize = resAsyncOpt.fullSize;
            }
            resAsyncOpt.completed = true;

            if (action.IsAction())
            {
                action.Invoke(loadedResources[resName].Asset);
            }
        }
        else if (IsLoading(resName))//不支持重复加载
        {
            // A load is already running, so no second coroutine starts. Entries created by
            // LoadRecursiveAsync for dependencies carry no operation, so one is made and stored
            // here for FinishedLoad to complete. The callback is appended and fires after earlier
            // ones.
            LoadingInfo loadingInfo = loadingResources[resName];
            resAsyncOpt = loadingInfo.asyncOperation;
            if (resAsyncOpt == null)
            {
                resAsyncOpt = new ResourceAsyncOperation();
                if (isUseAssetBundle)
                {
                    resAsyncOpt.fullSize = FullSize(resName);
                }
                loadingInfo.asyncOperation = resAsyncOpt;
            }
            loadingInfo.action += action;
        }
        else
        {
            // StartCoroutine runs BeginLoadAsync up to its first yield before returning, and every
            // path reaches FinishedLoad only after a yield, so the entry added below is in
            // loadingResources by the time FinishedLoad looks it up.
            resAsyncOpt = new ResourceAsyncOperation();
            LoadingInfo loadingInfo = new LoadingInfo();
            loadingInfo.asyncOperation = resAsyncOpt;
            loadingInfo.coroutine = StartCoroutine(BeginLoadAsync(resName, resAsyncOpt));
            loadingInfo.action += action;
            loadingResources.Add(resName, loadingInfo);
        }
        return resAsyncOpt;
    }

    /// <summary>
    /// 异步加载场景资源，支持异步加载场景
    /// </summary>
    /// <param name="sceneName">场景资源名称</param>
    /// <param name="handler">加载完成回调</param>
    /// <returns></returns>
    public ResourceAsyncOperation LoadSceneAsync(string sceneName, System.Action handler = null)
    {
        // Returns at once; the caller polls the operation or waits for handler, which runs after
        // the scene itself has loaded.
        sceneName = sceneName.ToLower();
        ResourceAsyncOperation resAsyncOpt = new ResourceAsyncOperation();
        StartCoroutine(LoadSceneAsync(sceneName, resAsyncOpt, handler));

        return resAsyncOpt;
    }

    /// <summary>
    /// 打开和读取一个文本资源
    /// </summary>
    /// <param name="resName">文本资源</param>
    /// <param name="handler">处理委托</param>
    public void OpenText(string resName, OpenTextHandler handler)
    {
        // The direct cast throws for a non-text asset, and a null asset fails at asset.bytes.
        TextAsset asset = (TextAsset)Load(resName);
        System.IO.MemoryStream ms = new System.IO.MemoryStream(asset.bytes);
        System.IO.StreamReader sr = new System.IO.StreamReader(ms);

        // The reader is closed as soon as handler returns, so the handler must read everything
        // synchronously and keep no reference to sr.
        handler(sr);
        sr.Close();
        ms.Close();
    }

    /// <summary>
    /// 打开和读取一个文本资源
    /// </summary>
    /// <param name="resName">文本资源</param>
    /// <param name="handler">处理委托</param>
    public void OpenText(string resName, OpenTextHandlerToString handler)
    {
        // Unlike the StreamReader overload this uses as, so a non-text asset becomes null and
        // fails at asset.text.
        TextAsset asset = Load(resName) as TextAsset;

        handler(asset.text);
    }
    /// <summary>
    /// 卸载一个AssetBundle资源
    /// <remarks>请使用AssetBundle配套的UnLoadRecursive使用</remarks>
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    public void UnLoad(string resName)
    {
        resName = resName.ToLower();
        // Only this name's entry is removed and disposed; its dependency bundles stay cached and
        // must be unloaded by their own names.
        FLogger.Assert(loadedResources.ContainsKey(resName) , "resource {0} is not loaded!" , resName);
        Resource res = loadedResources[resName];
        loadedResources.Remove(resName);
        res.Dispose();
    }

    /// <summary>
    /// 加载一个AssetBundle及其全部依赖
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    void LoadRecursive(string resName)
    {
        // Depth-first: each uncached direct dependency is loaded recursively before this bundle,
        // so everything it references is in memory when LoadFromMemory runs. A dependency shared
        // by several bundles is loaded once, since cached names are skipped.
        ResourceInfo resInfo = GetResourceInfo(resName);
        string[] dependences = manifest.GetDirectDependencies(resInfo.path);
        foreach (string dep in dependences)
        {
            string depResName = ResourceUtils.PathToResourceName(dep);
            if (!IsLoaded(depResName))
            {
                LoadRecursive(depResName);
            }
        }
        // The whole bundle file is read into memory, and its byte length is stored with the
        // Resource.
        byte[] assetBundleBytes = ResourceUtils.GetAssetBundleBytes(resInfo.path);

        AssetBundle assetBundle = AssetBundle.LoadFromMemory(assetBundleBytes);

        FLogger.Assert(assetBundle != null, "load assetbundle {0} failed", resInfo.path);
        // The asset inside the bundle is looked up by the name ResourceToAssetName derives from
        // resName.
        UnityEngine.Object asset = assetBundle.LoadAsset(ResourceUtils.ResourceToAssetName(resName));
        FLogger.Assert(asset != null, "load asset {0} failed", resInfo.path);

        Resource res = new Resource(resName, asset, assetBundle, assetBundleBytes.Length);
        loadedResources.Add(resName, res);
    }

    /// <summary>
    /// 异步加载一个AssetBundle及其全部依赖
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <param name="operation">异步操作实体</param>
    /// <returns></returns>
    IEnumerator BeginLoadAsync(string resName, ResourceAsyncOperation operation)
    {
        // fullSize is set before loading starts, so loadedSize can be compared with it from the
        // first frame. LoadRecursiveAsync calls FinishedLoad itself for non-scene bundles.
        if (isUseAssetBundle)
        {
            operation.fullSize = FullSize(resName);
            yield return StartCoroutine(LoadRecursiveAsync(resName, operation));
        }
        else
        {
            //====================================关闭assetbundle方式加载方式====================================
            ResourceRequest loadRequest = UnityEngine.Resources.LoadAsync(resName);

            // Stored on the operation so a caller holding it can reach Unity's request while it
            // runs.
            operation.AsyncOperation = loadRequest;

            yield return loadRequest;
            if (loadRequest.asset == null)
            {
                FLogger.LogError("load Resources {0} in Resources.Load failed" , resName);
            }
            // A synchronous Load of the same name may have cached it meanwhile, so the existing
            // entry is kept and FinishedLoad delivers whichever asset is cached.
            if (!IsLoaded(resName))
            {
                Resource res = new Resource(resName, loadRequest.asset);
                loadedResources.Add(resName, res);
            }
            FinishedLoad(resName);
        }
    }

    /// <summary>
    /// 异步加载一个场景资源及其全部依赖
    /// </summary>
    /// <param name="sceneName">场景资源名称</param>
    /// <param name="operation">异步操作实体</param>
    /// <param name="handler">加载完成回调</param>
    /// <returns></returns>
    IEnumerator LoadSceneAsync(string sceneName, ResourceAsyncOperation operation, System.Action handler)
    {
        // In bundle mode the scene bundle and its dependencies must be in memory before
        // SceneManager loads the scene by name; an already cached bundle counts as fully loaded.
        if (isUseAssetBundle)
        {
            operation.fullSize = FullSize(sceneName);
            if (IsLoaded(sceneName))
            {
                operation.loadedSize = operation.fullSize;
            }
            else
            {
                // Runs without a loadingResources entry for the scene, which is why the
                // streamed-scene branch of LoadRecursiveAsync skips FinishedLoad.
                yield return StartCoroutine(LoadRecursiveAsync(sceneName, operation));
            }
        }
        AsyncOperation loadRequest = SceneManager.LoadSceneAsync(sceneName);
        operation.AsyncOperation = loadRequest;
        yield return loadRequest;
        // completed is set only once Unity reports the scene loaded, and handler runs after that.
        operation.completed = true;

        if (handler != null)
        {
            handler();
        }
    }

    /// <summary>
    /// 异步加载一个AssetBundle及其全部依赖
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <param name="operation">异步操作实体</param>
    /// <returns></returns>
    IEnumerator LoadRecursiveAsync(string resName, ResourceAsyncOperation operation)
    {
        // Walks direct dependencies in manifest order, adding to the shared operation's loadedSize
        // as each becomes available.
        ResourceInfo resInfo = GetResourceInfo(resName);
        string[] dependences = manifest.GetDirectDependencies(resInfo.path);
        foreach (string dep in dependences)
        {
            string depResName = ResourceUtils.PathToResourceName(dep);
            // Example: a bundle of size 100 has direct dependency A (30, cached) and B (20,
            // uncached, with no dependencies). fullSize is 150. A adds 30 here, B's nested run
            // adds 20 when it ends, and this bundle adds 100 last, giving 150.
            if (IsLoaded(depResName))
            {
                operation.loadedSize += Size(depResName);
            }
            else if (IsLoading(depResName))
            {
                // Another coroutine owns this dependency; it is polled once per frame until
                // FinishedLoad removes its loadingResources entry.
                do
                {
                    yield return null;
                } while (IsLoading(depResName));
                operation.loadedSize += Size(depResName);
            }
            else
            {
                // Registered before waiting, so other loads sharing this dependency wait for it
                // instead of starting their own. It has no action or operation unless a later
                // LoadAsync adds them. The nested run adds its own size to operation, so nothing
                // is added here.
                LoadingInfo loadingInfo = new LoadingInfo();
                loadingInfo.coroutine = StartCoroutine(LoadRecursiveAsync(depResName, operation));
                loadingResources.Add(depResName, loadingInfo);
                yield return loadingInfo.coroutine;
            }
        }
        byte[] assetBundleBytes = ResourceUtils.GetAssetBundleBytes(resInfo.path);

        // Each yield waits for Unity to finish, so a LoadAsync for this name can join the entry in
        // the meantime.
        AssetBundleCreateRequest createRequest = AssetBundle.LoadFromMemoryAsync(assetBundleBytes);
        yield return createRequest;
        AssetBundle assetBundle = createRequest.assetBundle;

        FLogger.Assert(assetBundle != null, "load assetbundle {0} failed", resInfo.path);
        // A streamed-scene bundle has no loadable asset, so only the bundle is cached, with a null
        // asset, for SceneManager to use.
        if(assetBundle.isStreamedSceneAssetBundle)
        {
            Resource res = new Resource(resName, null, assetBundle, assetBundleBytes.Length);
            loadedResources.Add(resName, res);
        }
        else
        {
            AssetBundleRequest loadRequest = assetBundle.LoadAssetAsync(ResourceUtils.ResourceToAssetName(resName));
            yield return loadRequest;
            FLogger.Assert(loadRequest.asset != null, "load asset {0} failed", resInfo.path);
            // The name may already be cached by a synchronous Load. FinishedLoad then fires the
            // queued callbacks and clears the loading entry.
            if (!IsLoaded(resName))
            {
                Resource res = new Resource(resName, loadRequest.asset, assetBundle, assetBundleBytes.Length);
                loadedResources.Add(resName, res);
            }
            FinishedLoad(resName);
        }
        // Counted only after the bundle is ready, so loadedSize reaches fullSize at the very end.
        operation.loadedSize += Size(resName);
    }

    /// <summary>
    /// 获取一个资源的信息
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <returns>资源的信息</returns>
    ResourceInfo GetResourceInfo(string resName)
    {
        // Reports an unknown name; the next line still indexes the map directly.
        FLogger.Assert(resourceInfos.ContainsKey(resName), "no resource info {0}", resName);
        return resourceInfos[resName];
    }

    /// <summary>
    /// 查询一个资源是否已经被加载
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <returns>true-已加载，false-未加载</returns>
    bool IsLoaded(string resName)
    {
        // A name counts as loaded once it is in loadedResources, even if its asset is null.
        return loadedResources.ContainsKey(resName);
    }

    /// <summary>
    /// 查询一个资源是否正在加载
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <returns>true-正在加载，false-非加载中</returns>
    bool IsLoading(string resName)
    {
        return loadingResources.ContainsKey(resName);
    }

    /// <summary>
    /// 完成一个资源的加载回调
    /// </summary>
    /// <param name="resName">resName">AssetBundle中的资源名称</param>
    void FinishedLoad(string resName)
    {
        // Expects an entry for the name. A callback that requests the same name again is served
        // from the cache, because LoadAsync checks IsLoaded before IsLoading.
        LoadingInfo loadingInfo = loadingResources[resName];
        if (loadingInfo.asyncOperation != null)
        {
            loadingInfo.asyncOperation.completed = true;
        }
        if (loadingInfo.action != null && loadingInfo.action.IsAction())
        {
            loadingInfo.action.Invoke(loadedResources[resName].Asset);
        }
        loadingResources.Remove(resName);
    }

    /// <summary>
    /// 获取一个资源所有依赖的总和，用于异步加载回调中进行加载数量的估计
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <returns>依赖总和</returns>
    int FullSize(string resName)
    {
        ResourceInfo resInfo = GetResourceInfo(resName);
        // Own size plus the sizes of direct dependencies only, e.g. 100 + 30 + 20 = 150;
        // dependencies of dependencies are not added.
        int fullSize = resInfo.size;
        string[] dependences = manifest.GetDirectDependencies(resInfo.path);
        for (int i = 0; i < dependences.Length; i++)
        {
            fullSize += Size(ResourceUtils.PathToResourceName(dependences[i]));
        }
        return fullSize;
    }

    /// <summary>
    /// 获取一个资源的大小
    /// </summary>
    /// <param name="resName">AssetBundle中的资源名称</param>
    /// <returns>依赖依赖标明的大小数据</returns>
    int Size(string resName)
    {
        // No presence check is made here, unlike GetResourceInfo.
        return resourceInfos[resName].size;
    }

    /// <summary>
    /// 加载资源信息文件
    /// <remarks>资源信息文件是进入服务器下载完成后写入的，需要在下载loading界面检测完成</remarks>
    /// </summary>
    void LoadAssetBundleInfo()
    {
        // Reads the file written after download; XmlResolver is null, so the parser fetches no
        // external resources the document references.
        string resourceInfoPath = ResourceUtils.GetLocalPath("resource_info.xml");
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmldoc.Load(resourceInfoPath);
        XmlElement xmlRoot = xmldoc.DocumentElement;

        // Rebuilt on every call, so calling Init again replaces earlier entries.
        resourceInfos = new Map<string, ResourceInfo>();
        // Only Resource elements directly under the root element are read.
        XmlNodeList resourceList = xmlRoot.SelectNodes("Resource");
        for (int i = 0; i < resourceList.Count; ++i)
        {
            XmlElement node = resourceList[i] as XmlElement;
            ResourceInfo resourceInfo = new ResourceInfo();
            resourceInfo.name = node.GetAttribute("name");
            resourceInfo.path = node.GetAttribute("path");
            resourceInfo.hash = node.GetAttribute("hash");
            // A size attribute that isn't a valid integer makes Convert.ToInt32 throw, ending Init
            // here.
            resourceInfo.size = Convert.ToInt32(node.GetAttribute("size"));

            // The first entry for a name wins; later duplicates are logged and skipped.
            if (resourceInfos.ContainsKey(resourceInfo.name))
            {
                FLogger.LogError("resource {0} name repeat!" , resourceInfo.name);
                continue;
            }
            resourceInfos.Add(resourceInfo.name, resourceInfo);
        }
    }

    /// <summary>
    /// 加载资源包清单文件
    /// <remarks>清单文件资源信息文件是进入服务器下载完成后写入的，需要在下载loading界面检测完成</remarks>
    /// </summary>
    void LoadAssetBundleManifest()
    {
        string manifestPath = ResourceUtils.GetLocalPath("assetbundlemanifest.bytes".ToLower());

        AssetBundle assetBundle = AssetBundle.LoadFromFile(manifestPath);
        manifest = assetBundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
        // Unload(false) frees the manifest bundle but keeps the AssetBundleManifest already loaded
        // from it, which the dependency lookups go on using.
        assetBundle.Unload(false);
    }

    #endregion
    #region Typed interface

    public enum LoadPriority
    {
        AA
    }

    /// <summary>
    /// 类型化加载，instantiate为true时返回实例
    /// </summary>
    public T Load<T>(string resName, bool instantiate = false) where T : UnityEngine.Object
    {
        // Always loads through Resources, whatever isUseAssetBundle is, and neither lowercases the
        // name nor caches it. With instantiate, each call returns a new copy.
        T asset = UnityEngine.Resources.Load<T>(resName);
        if (asset == null)
        {
            FLogger.LogError("load Resources {0} in Resources.Load failed", resName);
            return null;
        }
        return instantiate ? UnityEngine.Object.Instantiate(asset) : asset;
    }

    /// <summary>
    /// 异步加载并实例化，完成前可用Release取消回调
    /// </summary>
    public void LoadAsync<T>(string resName, Action<T> handler, LoadPriority priority) where T : UnityEngine.Object
    {
        // The (name, handler) pair is recorded before the coroutine starts. On completion the
        // handler is called only if the pair is still present.
        typedLoading.Add(new System.Collections.Generic.KeyValuePair<string, Delegate>(resName, handler));
        StartCoroutine(BeginLoadAsync(resName, handler));
    }

    public void Release<T>(string resName, Action<T> handler) where T : UnityEngine.Object
    {
        // Removes one matching pair; delegates match when target and method match. The coroutine
        // still finishes loading but then skips the callback.
        typedLoading.Remove(new System.Collections.Generic.KeyValuePair<string, Delegate>(resName, handler));
    }

    /// <summary>
    /// Pending typed requests. The same name and handler requested twice give two pairs, and each
    /// completion consumes one.
    /// </summary>
    System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Delegate>> typedLoading = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Delegate>>();

    IEnumerator BeginLoadAsync<T>(string resName, Action<T> handler) where T : UnityEngine.Object
    {
        ResourceRequest loadRequest = UnityEngine.Resources.LoadAsync<T>(resName);
        yield return loadRequest;
        // The removal doubles as the check that Release was not called. The handler gets a fresh
        // instance, or null if the asset is missing or not a T.
        if (typedLoading.Remove(new System.Collections.Generic.KeyValuePair<string, Delegate>(resName, handler)))
        {
            T asset = loadRequest.asset as T;
            handler(asset == null ? null : UnityEngine.Object.Instantiate(asset));
        }
    }

    #endregion
    #region resource info

    /// <summary>
    /// One Resource row from resource_info.xml, keyed by name. path is the bundle path used for
    /// manifest lookups and byte reads, and size feeds the progress totals.
    /// </summary>
    class ResourceInfo
    {
        public string name;
        public string path;
        public string hash;
        public int size;
    }
    #endregion
    #region Delegate

    /// <summary>
    /// Callback shapes for LoadAsync; cur is null when the name is unknown or the load failed.
    /// </summary>
    public delegate void OnLoadedFinish(UnityEngine.Object cur);
    public delegate void OnLoadedFinish_p1<T>(UnityEngine.Object cur, T userData);
    public delegate void OnLoadedFinish_p2<T1, T2>(UnityEngine.Object cur, T1 userData1, T2 userData2);

    public delegate void OpenTextHandler(StreamReader sr);
    public delegate void OpenTextHandlerToBytes(byte[] sr);
    public delegate void OpenTextHandlerToString(string sr);

    #endregion

    #region Action Handler

    /// <summary>
    /// Holds one callback as an untyped Delegate so callbacks with different user data can queue
    /// together; subclasses cast it back in Invoke.
    /// </summary>
    abstract class ActionBase
    {
        protected Delegate handler;
        public ActionBase(Delegate action)
        {
            handler = action;
        }
        public virtual bool IsAction()
        {
            return handler != null;
        }
        public static ActionBase operator +(ActionBase a1, ActionBase a2)
        {
            // + builds a left-nested chain: null + a gives a, and each further + wraps the chain
            // so far in an ActionPair, so callbacks run in the order they were added.
            if (a1 == null)
            {
                return a2;
            }
            else
            {
                return new ActionPair(a1, a2);
            }
        }
        public static ActionBase operator -(ActionBase a1, ActionBase a2)
        {
            // Removes a2's delegate only from a1's own handler field, then returns a1.
            a1.handler = Delegate.Remove(a1.handler, a2.handler);
            return a1;
        }

        public abstract void Invoke(UnityEngine.Object current);
    }

    /// <summary>
    /// Its own handler is null; IsAction and Invoke consult both halves and skip a half with no
    /// delegate.
    /// </summary>
    class ActionPair : ActionBase
    {
        ActionBase first;
        ActionBase second;
        public ActionPair(ActionBase a1, ActionBase a2) : base(null)
        {
            first = a1;
            second = a2;
        }
        public override bool IsAction()
        {
            return first.IsAction() || second.IsAction();
        }
        public override void Invoke(UnityEngine.Object current)
        {
            if (first.IsAction())
            {
                first.Invoke(current);
            }
            if (second.IsAction())
            {
                second.Invoke(current);
            }
        }
    }

    class ActionHandler : ActionBase
    {
        /// <summary>
        /// The stored Delegate must be an OnLoadedFinish for the cast in Invoke. If LoadAsync got
        /// no handler, IsAction is false and Invoke is never reached.
        /// </summary>
        public ActionHandler(Delegate action) : base(action)
        {

        }
        public override void Invoke(UnityEngine.Object current)
        {
            ((OnLoadedFinish)handler).Invoke(current);
        }
    }
    class ActionHandler_P1<T> : ActionBase
    {
        T userData;
        /// <summary>
        /// User data is captured when the request is made and passed back unchanged with the asset.
        /// </summary>
        public ActionHandler_P1(Delegate action, T t) : base(action)
        {
            userData = t;
        }
        public override void Invoke(UnityEngine.Object current)
        {
            ((OnLoadedFinish_p1<T>)handler).Invoke(current, userData);
        }
    }
    class ActionHandler_P2<T1, T2> : ActionBase
    {
        T1 userData1;
        T2 userData2;
        public ActionHandler_P2(Delegate action, T1 t1, T2 t2) : base(action)
        {
            userData1 = t1;
            userData2 = t2;
        }
        public override void Invoke(UnityEngine.Object current)
        {
            ((OnLoadedFinish_p2<T1, T2>)handler).Invoke(current, userData1, userData2);
        }
    }

    #endregion

    #region LoadingInfo

    /// <summary>
    /// One per name being loaded: action collects every waiting callback, and coroutine is the
    /// running load. asyncOperation stays null for entries started as dependencies until a
    /// LoadAsync for that name supplies one.
    /// </summary>
    class LoadingInfo
    {
        public ActionBase action;
        public Coroutine coroutine;
        public ResourceAsyncOperation asyncOperation;
    }

    #endregion
}
