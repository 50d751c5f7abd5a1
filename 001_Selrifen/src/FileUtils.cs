/*
 * Supplies file-system helpers for a Unity project: properties that build config, texture and
 * writable paths through PathUtils, readers that fall back from a disk file to a Resources asset,
 * and a directory walker. WalkTree drives an ITreeWalker depth-first through a directory tree,
 * calling DoFile and DoDirectory for each entry. The nested walkers either collect paths
 * (FileScanner, DirectoryScanner) or record them and delete them on Dispose (TreeDeleter), and
 * GetFileList, GetDirectoryList and RemoveTree wrap these walkers. The path properties are
 * computed on every access, so they follow any later PathUtils.Initialize call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class FileUtils
{
    public const string ROOT_NAME = "FileRoot";

    private static string _persistentDataPath;
    private static string _streamingAssetsPath;
    private static string _dataPath;
    /// <summary>
    /// The Resources folder prefix used by the fallback loads in ReadFileBytes and ReadFileText.
    /// </summary>
    private static string _configPath;

    static FileUtils()
    {
        _persistentDataPath = Application.persistentDataPath;
        _streamingAssetsPath = Application.streamingAssetsPath;
        _dataPath = Application.dataPath;
        _configPath = "Config/";
    }

    /// <summary>
    /// Assets路径 or streaming_assets
    /// </summary>
    public static string AssetsPath
    {
        get
        {
            return PathUtils.GetResourcePath(string.Empty);
        }
    }

    /// <summary>
    /// 资源（文件）根路径
    /// </summary>
    public static string ROOT
    {
        get
        {
            // Built from the config root, so on each platform it lies under whatever folder
            // PathUtils.Initialize chose for config files.
            return PathUtils.GetConfigFilePath("/FileRoot");
        }
    }

    /// <summary>
    /// 资源（LUA）根路径LUAFILE_LUA_ROOT
    /// </summary>
    public static string LUAFILE_LUA_ROOT
    {
        get
        {
            return PathUtils.GetConfigFilePath("/LuaRoot");
        }
    }

    public static string LocalVersionPath
    {
        get
        {
            return PathUtils.GetConfigFilePath("cfg_LocalVersion.xml");
        }
    }

    public static string ClassesResourcesFLSPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_ClassesResources.fls"); }
    }

    public static string PoolSettingsPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_PoolSettings.xml"); }
    }

    public static string SoundConfigPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_Sound.xml"); }
    }
    public static string VFXTextrueConfigPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_VFXTextureInfo.xml"); }
    }

    /// <summary>
    ///  技能配置表相对路径
    /// </summary>
    public static string SkillConfigPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_SkillCfg.xml"); }
    }

    /// <summary>
    ///  技能配置表相对路径
    /// </summary>
    public static string SkillConfigBinaryPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_SkillCfgBinary.bytes"); }
    }

    // 飞行配置

    public static string FlyTeleportConfigBinaryPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_FlyTeleportCfg.bytes"); }
    }
    /// <summary>
    ///  场景测试角色列表
    /// </summary>
    public static string AllCharConfigPath
    {
        // The returned path still contains the {0} placeholder.
        get { return PathUtils.GetConfigFilePath("cfg_AllChar_{0}.bytes"); }
    }

    public static string Config_GlobalConfigPath
    {
        get { return PathUtils.GetConfigFilePath("cfg_Config"); }
    }

    /// <summary>
    /// 图片配置路径
    /// </summary>
    public static string ImageConfigPath
    {
        get { return PathUtils.GetConfigFilePath("/ImageConfig.bin"); }
    }

    public static string MapInfoDirPath
    {
        get
        {
            // Resolved against the resource root rather than the config root, and the two differ
            // in the editor.
            return PathUtils.GetResourcePath("/Config/");
        }
    }


    /// <summary>
    /// 小地图texture路径
    /// </summary>
    public static string MiniMapTexturePath
    {
        get
        {
            return PathUtils.GetConfigFilePath("/Texture/Map");
        }
    }

    /// <summary>
    /// 处理Texture名
    /// </summary>
    public static string CheckTextureName(string oldName)
    {
        // Normalises a texture name to the "Texture/tex_" form: "Texture/tex_a" is kept as it is,
        // "tex_a" becomes "Texture/tex_a", and "a" also becomes "Texture/tex_a".
        string newName = oldName;
        if (!newName.StartsWith("Texture/tex_"))
        {
            if (newName.StartsWith("tex_"))
            {
                newName = "Texture/" + newName;
            }
            else
            {
                newName = "Texture/tex_" + newName;
            }
        }

        return newName;
    }

    /// <summary>
    /// 处理UIPrefab名
    /// </summary>
    public static string CheckUIPrefabName(string oldName)
    {
        // The prefix is added unconditionally, so passing a name that already has it doubles the
        // prefix.
        return "Prefab/UI/" + oldName;
    }

    public static string UnityLogFile_ROOT
    {
        get
        {
            // Writable paths sit under Application.persistentDataPath on every platform that
            // PathUtils handles.
            return PathUtils.GetWritePath("/Log");
        }
    }

    public static string UpdateTMPPath
    {
        get
        {
            return PathUtils.GetWritePath("/UpdateTMP/StreamingAssets");
        }
    }

    public static string WritableAssetsPath
    {
        get { return PathUtils.GetWritePath("/StreamingAssets"); }
    }

    public static string WritablePath
    {
        get { return PathUtils.GetWritePath("/Documents/"); }
    }

    /// <summary>
    /// 从路径读取文件
    /// </summary>
    /// <param name="fullPath"></param>
    /// <returns></returns>
    public static byte[] ReadFileBytes(string fullPath)
    {
        // Reads from disk when the file exists. Otherwise it loads a TextAsset from Resources,
        // named by the config prefix plus the bare file name, so ".../cfg_Sound.xml" becomes
        // "Config/cfg_Sound" and any subdirectories in fullPath are dropped.
        if (File.Exists(fullPath))
        {
            return File.ReadAllBytes(fullPath);
        }
        TextAsset asset = UnitySingleton<ResourcesMgr>.Instance.Load<TextAsset>(_configPath + Path.GetFileNameWithoutExtension(fullPath), true);
        if (asset != null)
        {
            return asset.bytes;
        }
        // When both sources fail, the error is logged and null is returned, so callers must handle
        // null.
        FLogger.LogError(string.Format("FileUtils:ReadFileBytes,Resources.Load<TextAsset>(({0}) Fail!", fullPath));
        return null;
    }

    public static string ReadFileText(string fullPath)
    {
        // Uses the same lookup order as ReadFileBytes, returning text instead of bytes.
        if (File.Exists(fullPath))
        {
            return File.ReadAllText(fullPath);
        }

        TextAsset asset = UnitySingleton<ResourcesMgr>.Instance.Load<TextAsset>(_configPath + Path.GetFileNameWithoutExtension(fullPath), true);
        if (asset != null)
        {
            return asset.text;
        }
        FLogger.LogError(string.Format("FileUtils:ReadFileText,Resources.Load<TextAsset>(({0}) Fail!", fullPath));
        return null;
    }

    /// <summary>
    /// 逐级创建目录
    /// </summary>
    /// <param name="dirName"></param>
    /// <returns></returns>
    public static bool CreateDirectory(string dirName)
    {
        // Rebuilds the path one segment at a time and creates each level that does not exist, so
        // "a/b/c" checks "a", then "a/b", then "a/b/c". Empty segments from doubled slashes are
        // skipped.
        StringBuilder checkPath = new StringBuilder();
        string[] list = dirName.Split(new char[] { '/' });

        if (list.Length > 0 && dirName[0] == '/')
        {
            list[0] = "/" + list[0];
        }

        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].Length == 0)
            {
                continue;
            }
            if (checkPath.Length != 0)
            {
                checkPath.Append('/');
            }
            checkPath.Append(list[i]);

            string checkName = checkPath.ToString();
            if (string.IsNullOrEmpty(checkName))
            {
                continue;
            }
            if(!Directory.Exists(checkName))
            {
                DirectoryInfo newDir = Directory.CreateDirectory(checkName);
                // Errors from Directory.CreateDirectory, such as denied access, arrive as
                // exceptions and are not caught here.
                if (newDir == null)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <param name="dirName"></param>
    /// <param name="delSelf"></param>
    /// <returns>return whether anything was deleted</returns>
    public static bool RemoveTree(string dirName, bool delSelf = false)
    {
        // Contents are only recorded during the walk; TreeDeleter deletes them in Dispose when the
        // using block ends, so nothing is removed while directories are still being listed. The
        // count is read before Dispose runs and reflects what was found.
        int count = 0;
        using (TreeDeleter tree = new TreeDeleter())
        {
            WalkTree(dirName, tree);
            count = tree.DirList.Count + tree.FileList.Count;
        }

        // Directory.Delete is called without the recursive flag, so the root goes only if it is
        // already empty; otherwise Directory.Delete throws.
        if (delSelf && Directory.Exists(dirName))
        {
            Directory.Delete(dirName);
        }
        return count != 0;
    }

    public static bool CopyTree(string from, string to)
    {
        int count = 0;
        return count != 0;
    }

    /// <summary>
    /// Travel tree
    /// </summary>
    public static void WalkTree(string dirName, ITreeWalker walker)
    {
        dirName = StringUtils.StandardisePath(dirName);
        // The linked list works as a stack, so the walk is depth-first and iterative, with no
        // recursion involved.
        LinkedList<string> dirList = new LinkedList<string>();
        dirList.AddLast(dirName);

        while (dirList.Count > 0)
        {
            string head = dirList.Last.Value;
            dirList.RemoveLast();

            DirectoryInfo dir = new DirectoryInfo(head);
            // Missing or hidden directories are skipped here, including hidden subdirectories that
            // were pushed further down.
            if (!dir.Exists || (dir.Attributes & FileAttributes.Hidden) != 0)
            {
                continue;
            }

            foreach (var file in dir.GetFiles(walker.FileSearchPattern()))
            {
                string fileName = head;
                // Joins paths with '/' and avoids a doubled separator when the current directory
                // already ends with one, so "a/" plus "x.txt" gives "a/x.txt".
                if (fileName[fileName.Length - 1] == '/')
                {
                    fileName += file.Name;
                }
                else
                {
                    fileName += "/" + file.Name;
                }

                // A false return from the walker aborts the whole walk at once, leaving every
                // later entry unvisited.
                if (!walker.DoFile(fileName))
                {
                    return;
                }
            }

            // All files of a directory are reported before its subdirectories are listed; when the
            // walker is not recursive, no subdirectory is listed or visited.
            if (walker.IsRecursive())
            {
                var dirs = dir.GetDirectories(walker.DirectorySearchPattern());
                foreach (var d in dirs)
                {
                    string fileName = head;
                    if (fileName[fileName.Length - 1] == '/')
                    {
                        fileName += d.Name;
                    }
                    else
                    {
                        fileName += "/" + d.Name;
                    }
                    // Every subdirectory is pushed, but DoDirectory runs only for non-hidden ones;
                    // a directory is always reported before anything inside it, which TreeDeleter
                    // relies on.
                    dirList.AddLast(fileName);

                    FileAttributes attr = File.GetAttributes(fileName);
                    if ((attr & FileAttributes.Hidden) == 0)
                    {
                        if (!walker.DoDirectory(fileName))
                        {
                            return;
                        }
                    }
                }
            }
        }
    }

    #region helper Class

    /// <summary>
    /// Records every visited file and non-hidden directory, and deletes them only when disposed.
    /// </summary>
    private class TreeDeleter : BaseTreeWalker, IDisposable
    {
        public List<string> FileList = new List<string>();
        public List<string> DirList = new List<string>();

        public override bool IsRecursive()
        {
            return true;
        }

        public override bool DoFile(string name)
        {
            FileList.Add(name);
            return true;
        }

        public override bool DoDirectory(string name)
        {
            DirList.Add(name);
            return true;
        }

        public void Dispose()
        {
            // Files go first, so a directory's listed files are gone before Directory.Delete,
            // which is not recursive, reaches that directory.
            for (int i = 0; i < FileList.Count; i++)
            {
                File.Delete(FileList[i]);
            }

            // Reverse order removes children before their parents, because WalkTree reports a
            // directory before anything inside it.
            for (int i = DirList.Count - 1; i >= 0; i--)
            {
                Directory.Delete(DirList[i]);
            }
        }
    }

    /// <summary>
    /// The default walker is recursive, matches every name with "*" and never stops the walk, so
    /// subclasses override only the members they need.
    /// </summary>
    public class BaseTreeWalker : ITreeWalker
    {
        public BaseTreeWalker()
        {
        }

        public virtual bool IsRecursive()
        {
            return true;
        }

        public virtual bool DoFile(string name)
        {
            return true;
        }

        public virtual bool DoDirectory(string name)
        {
            return true;
        }

        public virtual string FileSearchPattern()
        {
            return "*";
        }

        public virtual string DirectorySearchPattern()
        {
            return "*";
        }
    }

    /// <summary>
    /// The contract WalkTree follows: the search patterns go to DirectoryInfo.GetFiles and
    /// GetDirectories, and DoFile or DoDirectory returning false stops the walk.
    /// </summary>
    public interface ITreeWalker
    {
        bool IsRecursive();

        bool DoFile(string name);

        bool DoDirectory(string name);

        string FileSearchPattern();

        string DirectorySearchPattern();
    }

    // scan file list
    private class FileScanner : BaseTreeWalker
    {
        private List<string> _allFiles;
        private CallbackOut<string, bool> _filter;
        private bool _recursive;

        public FileScanner(List<string> fs, CallbackOut<string, bool> aFilter, bool aRecursive)
        {
            // Adds into the caller's list rather than a copy, which is how GetFileList receives
            // its result.
            _allFiles = fs;
            _filter = aFilter;
            _recursive = aRecursive;
        }

        public override bool IsRecursive()
        {
            return _recursive;
        }

        /// <summary>
        /// A filter that returns true excludes the path, and a null filter keeps every file; this
        /// walker never stops the walk.
        /// </summary>
        public override bool DoFile(string name)
        {
            if (_filter == null || !_filter(name))
            {
                _allFiles.Add(name);
            }
            return true;
        }
    }

    private class DirectoryScanner : BaseTreeWalker
    {
        private List<string> _allDirs;
        private CallbackOut<string, bool> _filter;
        private bool _recursive;

        public DirectoryScanner(List<string> fs, CallbackOut<string, bool> theFilter, bool theRecursive)
        {
            _allDirs = fs;
            _filter = theFilter;
            _recursive = theRecursive;
        }

        public override bool IsRecursive()
        {
            return _recursive;
        }

        /// <summary>
        /// Uses the same filter rule as FileScanner; hidden directories never arrive here because
        /// WalkTree skips DoDirectory for them.
        /// </summary>
        public override bool DoDirectory(string name)
        {
            if (_filter == null || !_filter(name))
            {
                _allDirs.Add(name);
            }
            return true;
        }
    }

    /// <summary>
    /// 获取指定目录下文件列表
    /// </summary>
    public static List<string> GetFileList(string path, CallbackOut<string, bool> filter, bool recursive = true)
    {
        // Paths come back in walk order, each beginning with what StringUtils.StandardisePath
        // returned for path.
        List<string> fileList = new List<string>();
        FileScanner fileScanner = new FileScanner(fileList, filter, recursive);
        WalkTree(path, fileScanner);

        return fileList;

    }

    /// <summary>
    /// 获取指定目录下子目录列表
    /// </summary>
    public static List<string> GetDirectoryList(string path, CallbackOut<string, bool> filter, bool recursive = true)
    {
        // Directories come back in discovery order, with parents before their children.
        List<string> dirList = new List<string>();
        DirectoryScanner dirScanner = new DirectoryScanner(dirList, filter, recursive);
        WalkTree(path, dirScanner);

        return dirList;
    }

    #endregion
}
