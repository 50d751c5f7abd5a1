/*
 * Chooses, on each Initialize call, the root folders the game reads resources and config from and
 * writes to, based on the running platform and, on iOS, the AssetsTransed PlayerPrefs flag. The
 * roots live in static fields, so each Get...Path helper reflects the latest Initialize call, and
 * the static constructor runs it once with streaming off. The helpers add a leading '/' when
 * needed and append the relative path to a root. The class also stores the AssetsTransed flag in
 * PlayerPrefs and keeps two in-memory update switches.
 */
using UnityEngine;

public class PathUtils
{

    /// <summary>
    /// PlayerPrefs key whose non-zero value makes Initialize pick the folders under
    /// persistentDataPath on iOS.
    /// </summary>
    public const string AssetsTransed_TAG = "AssetsTransed";
    public const string EnabelUpdate_TAG = "EnabelUpdate";
    public const string CanUpdateTo_TAG = "CanUpdateTo";

    static bool _isStreaming;
    /// <summary>
    /// Holds Application.platform as read at the last Initialize call.
    /// </summary>
    static RuntimePlatform _isBuildType;
    static string _resourceRootFilePath;    // 资源文件资源（保存项目资源存放的文件的根目录）
    static string _configRootFilePath; // 读取配置文件的根目录
    static string _writeRootFilePath;   // 通过读取写入文件的根目录（工程文件或者ASSET的相对目录或绝对目录
    static string _streamingRootPath; //当前使用时的目录,用于存储辅助信息
    static string _releaseResRootPath;  // 最终存放文件目录
    static string _packageRootPath;  // 读取打包信息的根目录

    /// <summary>
    /// Once set, it makes iOS use the persistentDataPath folders regardless of the PlayerPrefs
    /// flag; nothing in this class clears it.
    /// </summary>
    static bool _forceTrans = false;    //强制使用Streaming中的文件
    static bool _enableUpdateBaseRes = false;  //开启BaseRes更新
    static bool _canUpdateToNextBaseRes = false;   //可以更新到BaseRes的下一个版本

    static PathUtils()
    {
        // Runs before the first use of a static field or method, so the roots are set even if
        // Initialize is never called elsewhere.
        Initialize(false, RuntimePlatform.WindowsEditor);
    }

    public static bool IsStreaming()
    {
        return _isStreaming;
    }

    public static RuntimePlatform GetBuildType()
    {
        return _isBuildType;
    }

    public static void Initialize(bool isStream, RuntimePlatform flatform = RuntimePlatform.WindowsEditor)
    {
        _isStreaming = isStream;
        _isBuildType = Application.platform;
        // Platforms not listed here leave every root unchanged, which on the first call means
        // null.
        switch (_isBuildType)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
                _resourceRootFilePath = Application.dataPath + "/StreamingAssets/Resources";
                _configRootFilePath = "Assets/Resources/Config";
                _writeRootFilePath = Application.persistentDataPath;
                _streamingRootPath = Application.streamingAssetsPath;
                _packageRootPath = "../..";
                // Only the editor reads this flag: with streaming off, resources come from
                // Assets/Resources, and with it on, from Assets/StreamingAssets/Resources.
                if (!_isStreaming)
                {
                    _resourceRootFilePath = Application.dataPath + "/Resources";
                }
                _releaseResRootPath = Application.dataPath + "/StreamingAssets/Resources";
                break;
            case RuntimePlatform.WindowsPlayer:
                _resourceRootFilePath = Application.streamingAssetsPath + "/Resources/Config/";
                // On a Windows player, resources and config share one root.
                _configRootFilePath = _resourceRootFilePath;
                _writeRootFilePath = Application.persistentDataPath;
                _streamingRootPath = Application.streamingAssetsPath;
                _packageRootPath = "../..";
                _releaseResRootPath = Application.dataPath + "/StreamingAssets/Resources";
                break;
            case RuntimePlatform.IPhonePlayer:
                int isTransed = PlayerPrefs.GetInt(AssetsTransed_TAG, 0);
                // The AssetsTransed flag or the forced switch moves both the resource and
                // streaming roots from streamingAssetsPath to the StreamingAssets folder under
                // persistentDataPath.
                if (isTransed != 0 || _forceTrans)
                {
                    _resourceRootFilePath = Application.persistentDataPath + "/StreamingAssets/Resources";
                    _streamingRootPath = Application.persistentDataPath + "/StreamingAssets";
                }
                else
                {
                    _resourceRootFilePath = Application.streamingAssetsPath + "/Resources";
                    _streamingRootPath = Application.streamingAssetsPath;
                }
                _configRootFilePath = _resourceRootFilePath;
                _writeRootFilePath = Application.persistentDataPath;
                _releaseResRootPath = Application.persistentDataPath + "/StreamingAssets";
                _packageRootPath = Application.persistentDataPath + "/";
                break;
            case RuntimePlatform.Android:
                {
                    // Android always reads from the StreamingAssets folder under
                    // persistentDataPath, with no streamingAssetsPath alternative here.
                    _resourceRootFilePath = Application.persistentDataPath + "/StreamingAssets/Resources";
                    _configRootFilePath = _resourceRootFilePath;
                    _writeRootFilePath = Application.persistentDataPath;
                    _streamingRootPath = Application.persistentDataPath + "/StreamingAssets";
                    _releaseResRootPath = Application.persistentDataPath + "/StreamingAssets";
                    _packageRootPath = Application.persistentDataPath;
                    //如果在 包内，包路径需要特殊处理
                    if (_packageRootPath.Contains("Android"))
                    {
                        _packageRootPath = _packageRootPath.Substring(0, _packageRootPath.IndexOf("Android"));
                    }
                    else
                    {
                        _packageRootPath += "/../";
                    }
                    break;
                }
        }
    }

    public static string GetStreamingRootPath(string relativePath)
    {
        // Adds a leading '/' when missing, so "x" and "/x" give the same path, and an empty string
        // returns the root itself.
        if (relativePath != string.Empty && relativePath[0] != '/')
        {
            relativePath = "/" + relativePath;
        }
        return _streamingRootPath + relativePath;
    }

    public static string GetResourcePath(string relativePath)
    {
        if (relativePath != string.Empty && relativePath[0] != '/')
        {
            relativePath = "/" + relativePath;
        }

        return _resourceRootFilePath + relativePath;
    }

    public static string GetConfigFilePath(string relativePath)
    {
        string filePath = string.Empty;
        if (relativePath != string.Empty && relativePath[0] != '/')
        {
            relativePath = "/" + relativePath;
        }
        // Each listed platform uses the config root; any other platform gets an empty string
        // rather than a path.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsPlayer:
                filePath = _configRootFilePath + relativePath;
                break;
            case RuntimePlatform.IPhonePlayer:
                filePath = _configRootFilePath + relativePath;
                break;
            case RuntimePlatform.Android:
                filePath = _configRootFilePath + relativePath;
                break;
        }
        return filePath;
    }

    /// <summary>
    /// 参数如：/Assets/Resources/Config/cfg_Equip/cfg_Equip.bytes
    /// 转化为：cfg_Equip/cfg_Equip
    /// </summary>
    public static string GetConfigResouceFilePath(string fullPath)
    {
        // Strips every occurrence of the config root followed by '/'; a path outside that root
        // comes back unchanged.
        return fullPath.Replace(_configRootFilePath + "/", string.Empty);
    }

    public static string GetWritePath(string relativePath)
    {
        if (relativePath != string.Empty && relativePath[0] != '/')
        {
            relativePath = "/" + relativePath;
        }

        return _writeRootFilePath + relativePath;
    }

    public static string GetPackageRootPath(string relativePath)
    {
        if (relativePath != string.Empty && relativePath[0] != '/')
        {
            relativePath = "/" + relativePath;
        }

        return _packageRootPath + relativePath;
    }

    public static string GetReleaseResRootPath()
    {
        return _releaseResRootPath;
    }

    /// <summary>
    /// 资源是否混打进包了
    /// </summary>
    public static bool IsTransedResource()
    {
        int isTransed = PlayerPrefs.GetInt(AssetsTransed_TAG, 0);
        // Only the value 1, which SetTransedResource writes, counts as set here.
        return (isTransed == 1);
    }
    /// <summary>
    /// 记录资源已混打进包了哪些
    /// </summary>
    public static void SetTransedResource()
    {
        // Only writes the flag; the roots change once Initialize runs again.
        PlayerPrefs.SetInt(AssetsTransed_TAG, 1);
    }

    /// <summary>
    /// 开启程序更新能力（应用商店使用）
    /// </summary>
    public static bool EnabelUpdateRes()
    {
        // Both update switches live only in memory and start false on every launch, and Initialize
        // does not read them.
        return _enableUpdateBaseRes;
    }

    /// <summary>
    /// 设置是否开启程序更新能力
    /// </summary>
    /// <param name="enabel"></param>
    public static void SetEnabelUpdateRes(bool enabel)
    {
        _enableUpdateBaseRes = enabel;
    }


    /// <summary>
    /// 是否可以更新到下一个Base版本
    /// </summary>
    public static bool CanUpdateToNextRes()
    {
        return _canUpdateToNextBaseRes;
    }

    /// <summary>
    /// 设置是否可以更新到下一个Base版本
    /// </summary>
    /// <param name="can"></param>
    public static void SetCanUpdateTo(bool can)
    {
        _canUpdateToNextBaseRes = can;
    }

    public static void ForceUseTransPath()
    {
        // Setting the flag before re-initialising makes iOS pick the persistentDataPath folders,
        // and passing true also moves the editor resource root to StreamingAssets.
        _forceTrans = true;
        Initialize(true, RuntimePlatform.IPhonePlayer);
    }
}
