/// <summary>
/// FilleTree管理器
/// </summary>
public static class FileTreeDict
{
    /// <summary>
    /// Appended to the directory name to form the list file path, so "ui" becomes "ui.fls".
    /// </summary>
    private const string ExtensionName = "fls";

    private static Map<string, FileTree> _trees;

    static FileTreeDict()
    {
        _trees = new Map<string, FileTree>();
    }

    /// <summary>
    /// 获取目录Tree
    /// </summary>
    /// <param name="dirName"></param>
    /// <returns></returns>
    public static FileTree GetTree(string dirName)
    {
        // Only reads the cache and never loads, so it returns null until CacheTree has succeeded
        // for this name.
        FileTree tree = null;
        if (_trees.TryGetValue(dirName, out tree))
        {
            return tree;
        }
        return null;
    }

    /// <summary>
    /// 缓存目录Tree
    /// </summary>
    /// <param name="dirName"></param>
    /// <returns></returns>
    public static FileTree CacheTree(string dirName)
    {
        FileTree tree = null;
        if (_trees.TryGetValue(dirName, out tree))
        {
            return tree;
        }

        // A failed load is not cached, so a later call tries to read the list file again.
        FileTree newTree = LoadTree(dirName);
        if (newTree != null)
        {
            _trees.Add(dirName, newTree);
            tree = newTree;
        }

        return tree;
    }

    //搜索FileTree
    private static FileTree LoadTree(string dirName)
    {
        string flsFileName = string.Format("{0}.{1}", dirName, ExtensionName);

        FileListFile fls = new FileListFile();
        // Yields null when the list file cannot be read; LoadFromFileList itself always returns
        // true.
        if (fls.ReadFromFile(flsFileName))
        {
            FileTree tree = new FileTree();
            if (tree.LoadFromFileList(fls))
            {
                return tree;
            }
        }
        return null;
    }
}
