/*
 * Keeps an in-memory tree of directory and file nodes built from a path list, so callers can ask
 * whether a path is a file or a directory and list its contents without touching the disk.
 * LoadFromFileList clears the root and passes each '/'-separated entry to GetOrCreateDir, which
 * creates any missing directory nodes and then appends a file node. Queries split paths on both
 * '/' and '\\' and resolve them through Find, returning null, false or an empty list when the path
 * is absent.
 */
using System.Collections.Generic;

/// <summary>
/// 文件树，用于存储目录文件
/// </summary>
public class FileTree
{
    /// <summary>
    /// The root is an unnamed directory node, and every path is resolved from its children, so the
    /// first path segment names a top-level entry rather than the root itself.
    /// </summary>
    private FileTreeNode _root = new FileTreeNode();

    public FileTree()
    {

    }

    /// <summary>
    /// 获取根节点
    /// </summary>
    public FileTreeNode GetRootNode
    {
        get { return _root; }
    }

    /// <summary>
    /// 是否为文件
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public bool IsFile(string filePath)
    {
        // A path with no separator, such as "a.txt", is a single segment and is looked up directly
        // among the root's children.
        FileTreeNode node = Find(filePath.Split(new char[] { '/', '\\' }));
        return node != null && node.IsFile;
    }

    public bool IsDirectory(string dirPath)
    {
        FileTreeNode node = Find(dirPath.Split(new char[] { '/', '\\' }));
        // Find matches the last segment whatever its type, so this IsFile check is what tells a
        // file from a directory.
        return node != null && !node.IsFile;
    }

    /// <summary>
    /// 获取目录中所有文件
    /// </summary>
    /// <param name="dirPath"></param>
    /// <returns></returns>
    public List<string> GetFiles(string dirPath)
    {
        // Lists only direct children, and only by Name rather than full path; a missing path or a
        // path naming a file gives an empty list.
        List<string> ret = new List<string>();
        FileTreeNode node = Find(dirPath.Split(new char[] { '/', '\\' }));
        if (node != null && !node.IsFile)
        {
            if (node.Children != null)
            {
                int count = node.Children.Count;
                for (int i = 0; i < count; i++)
                {
                    FileTreeNode child = node.Children[i];
                    if (child.IsFile)
                    {
                        ret.Add(child.Name);
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 获取目录中所有文件夹
    /// </summary>
    /// <param name="dirPath"></param>
    /// <returns></returns>
    public List<string> GetDirectories(string dirPath)
    {
        // Same as GetFiles but keeps the non-file children, again by bare name and only one level
        // deep.
        List<string> ret = new List<string>();
        FileTreeNode node = Find(dirPath.Split(new char[] { '/', '\\' }));
        if (node != null && !node.IsFile)
        {
            if (node.Children != null)
            {
                int count = node.Children.Count;
                for (int i = 0; i < count; i++)
                {
                    FileTreeNode child = node.Children[i];
                    if (!child.IsFile)
                    {
                        ret.Add(child.Name);
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 从文件列表中加载
    /// </summary>
    /// <param name="fls"></param>
    /// <returns></returns>
    public bool LoadFromFileList(FileListFile fls)
    {
        // Resets the root before loading so a reused tree holds only the new list; the existing
        // Children list is cleared rather than replaced.
        _root.IsFile = false;
        _root.Name = string.Empty;

        if (_root.Children != null)
        {
            _root.Children.Clear();
        }

        int count = fls.Count;
        for (int i = 0; i < count; i++)
        {
            string filePath = fls[i];

            // Entries are split on '/' only, so an entry written with '\\' becomes one node name,
            // which queries cannot reach because they split on both separators.
            string[] pathSeps = filePath.Split(new char[] { '/' });

            GetOrCreateDir(pathSeps);
        }
        return true;
    }

    /// <summary>
    /// 获口文件夹中所有文件
    /// </summary>
    /// <param name="rootPath"></param>
    /// <returns></returns>
    public List<string> GetAllFiles(string rootPath = null)
    {
        FileTreeNode root = _root;
        List<string> ret = new List<string>();
        // A null or empty rootPath means the whole tree; an unknown path makes Find return null,
        // and the result stays empty.
        if (!string.IsNullOrEmpty(rootPath))
        {
            root = Find(rootPath.Split(new char[] { '/', '\\' }));
        }
        if (root != null)
        {
            // The linked list is used as a stack, adding and removing at the end, which gives an
            // iterative depth-first walk: for sibling directories a then b, b's subtree is visited
            // before a's.
            LinkedList<FileTreeNode> list = new LinkedList<FileTreeNode>();
            list.AddLast(root);

            while (list.Count > 0)
            {
                FileTreeNode last = list.Last.Value;
                list.RemoveLast();
                if (last.Children != null)
                {
                    int count = last.Children.Count;
                    for (int i = 0; i < count; i++)
                    {
                        FileTreeNode node = last.Children[i];
                        if (node.IsFile)
                        {
                            ret.Add(last.Children[i].FullPath);
                        }
                        else
                        {
                            list.AddLast(node);
                        }
                    }
                }
            }
        }
        return ret;
    }

    //查找路径
    private FileTreeNode Find(string[] sepPath)
    {
        // Every segment but the last must match an existing directory node; the last segment may
        // match a file or a directory, and the first child with that name wins.
        FileTreeNode node = _root;
        int count = sepPath.Length;
        for (int i = 0; i < count - 1; i++)
        {
            string name = sepPath[i];
            if (node.Children != null)
            {
                int index = node.Children.FindIndex(n => !n.IsFile && n.Name == name);
                if (index != -1)
                {
                    node = node.Children[index];
                    continue;
                }
            }
            // Any missing intermediate directory ends the lookup with null.
            return null;
        }
        string fileName = sepPath[count - 1];

        if (node.Children == null)
        {
            return null;
        }
        return node.Children.Find(n => n.Name == fileName);
    }

    //生成目录所以不存在的父目录，所谓不存在即使目录无文件
    private FileTreeNode GetOrCreateDir(string[] sepPath)
    {
        // Walks the same way as Find but creates each missing directory node and sets its Parent.
        // For "a/b/c.txt" it ensures directories a and a/b exist, then adds file c.txt under b.
        FileTreeNode node = _root;
        int count = sepPath.Length;
        for (int i = 0; i < count - 1; i++)
        {
            string name = sepPath[i];
            if (node.Children == null)
            {
                node.Children = new List<FileTreeNode>();
            }
            int index = node.Children.FindIndex(n => !n.IsFile && n.Name == name);
            if (index == -1)
            {
                FileTreeNode tmpNode = new FileTreeNode();
                tmpNode.Parent = node;
                tmpNode.Name = name;
                tmpNode.IsFile = false;
                node.Children.Add(tmpNode);
                index = node.Children.Count - 1;
            }
            node = node.Children[index];
        }

        // A file node is always appended without checking for an existing name, so an entry listed
        // twice produces two file nodes.
        FileTreeNode fileNode = new FileTreeNode();
        fileNode.Parent = node;
        fileNode.Name = sepPath[count - 1];
        fileNode.IsFile = true;
        if (node.Children == null)
        {
            node.Children = new List<FileTreeNode>();
        }
        node.Children.Add(fileNode);
        // Returns the parent directory node, not the new file node; LoadFromFileList ignores the
        // result.
        return node;
    }
}
