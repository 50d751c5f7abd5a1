/*
 * Builds an in-memory directory tree from a file list and answers path queries against it.
 * LoadFromFileList clears the root and passes each '/'-separated entry to GetOrCreateDir, which
 * creates any missing directory nodes and appends a file node. The query methods split their
 * argument on '/' or '\\' and resolve it with Find, which walks directory children one component
 * at a time. Node builds and caches its slash-joined path from its parent chain, and GetAllFiles
 * reports files by that path.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class Node
    {
        /// <summary>
        /// Null only for the root; fullPath stops at the node whose parent is null and leaves that
        /// node's name out.
        /// </summary>
        public Node parent;
        public string name = string.Empty;
        public bool isFile = true;
        /// <summary>
        /// Stays null until the first child is added, so readers check for null and childCount
        /// reports 0 in that case.
        /// </summary>
        public List<Node> children;
        private string _fullPath;

        public int childCount
        {
            get
            {
                return children == null ? 0 : children.Count;
            }
        }

        //获取路径，路径分隔符为'/'
        public string fullPath
        {
            get
            {
                // Built on first read and then reused, so it reflects the parent chain and name as
                // they were at that moment.
                if (_fullPath == null)
                {
                    List<string> pathComps = new List<string>();
                    pathComps.Add(name);
                    for (Node p = parent; p != null; p = p.parent)
                    {
                        if (p.parent != null)
                            pathComps.Add(p.name);
                    }

                    var stringBuilder = StringUtils.newStringBuilder;

                    // Index 0 is the node itself and is appended after the loop; for file b.txt
                    // under directory a, pathComps is [b.txt, a] and the result is a/b.txt.
                    for (int i = pathComps.Count - 1; i >= 1; --i)
                    {
                        stringBuilder.Append(pathComps[i]);
                        stringBuilder.Append('/');
                    }
                    stringBuilder.Append(name);
                    _fullPath = stringBuilder.ToString();
                }
                return _fullPath;
            }
        }
    }

    public class FileTree
    {
        private Node m_root = new Node();

        public FileTree()
        {

        }

        public Node GetRootNode
        {
            get { return m_root; }
        }

        public bool IsFile(string filePath)
        {
            // A trailing separator yields an empty last component, so IsFile("a/") and
            // IsDirectory("a/") are false unless some child has an empty name.
            Node node = Find(filePath.Split(new char[] { '/', '\\' }));
            return node != null && node.isFile == true;
        }

        public bool IsDirectory(string dirPath)
        {
            Node node = Find(dirPath.Split(new char[] { '/', '\\' }));
            return node != null && node.isFile == false;
        }

        public List<string> GetFiles(string dirPath)
        {
            List<string> result = new List<string>();

            Node dirNode = Find(dirPath.Split(new char[] { '/', '\\' }));
            // Returns an empty list when the path is missing, names a file, or has no children;
            // only direct children are listed, by name alone.
            if (dirNode != null && dirNode.isFile == false && dirNode.children != null)
            {
                for (int index = 0; index < dirNode.children.Count; ++index)
                {
                    Node child = dirNode.children[index];
                    if (child.isFile)
                        result.Add(child.name);
                }
            }

            return result;
        }

        public List<string> GetDirectories(string dirPath)
        {
            List<string> result = new List<string>();

            Node dirNode = Find(dirPath.Split(new char[] { '/', '\\' }));
            if (dirNode != null && dirNode.isFile == false && dirNode.children != null)
            {
                for (int index = 0; index < dirNode.children.Count; ++index)
                {
                    Node child = dirNode.children[index];
                    if (child.isFile == false)
                        result.Add(child.name);
                }
            }

            return result;
        }

        /// <summary>
        /// 加载fls文件建立文件树（路径以'/'分隔）
        /// </summary>
        /// <param name="fls"></param>
        public bool LoadFromFileList(FileListFile fls)
        {
            // Reuses the existing root and clears its children, so a reload does not merge with
            // the previous list.
            m_root.isFile = false;
            m_root.name = string.Empty;
            if(m_root.children != null) m_root.children.Clear();

            int count = fls.Count;
            for (int index = 0; index < count; ++index)
            {
                string filePath = fls[index];
                // Entries are split on '/' only, while the query methods also accept '\\'.
                string[] sepPath = filePath.Split('/');
                // Each entry adds a new file node, so a path listed twice appears twice in
                // GetFiles and GetAllFiles.
                GetOrCreateDir(sepPath);
            }
            
            return true;
        }

        /// <summary>
        /// 找到该路径下所有文件
        /// 默认从root开始遍历（rootPath传null）
        /// </summary>
        /// <param name="rootPath"></param>
        /// <returns></returns>
        public List<string> GetAllFiles(string rootPath = null)
        {
            Node rootNode = m_root;
            List<string> result = new List<string>();
            // A null or empty rootPath walks the whole tree; an unknown path returns an empty
            // list.
            if (!string.IsNullOrEmpty(rootPath))
            {
                rootNode = Find(rootPath.Split(new char[] { '/', '\\' }));
            }
            if (rootNode != null)
            {
                // Used as a stack: each directory's files are added before any of its
                // subdirectories are popped, and sibling subdirectories are visited last-pushed
                // first.
                LinkedList<Node> stack = new LinkedList<Node>();
                stack.AddLast(rootNode);
                while (stack.Count > 0)
                {
                    Node dirNode = stack.Last.Value;
                    stack.RemoveLast();
                    if (dirNode.children != null)
                    {
                        for (int index = 0; index < dirNode.children.Count; ++index)
                        {
                            Node child = dirNode.children[index];
                            if (child.isFile)
                            {
                                // Paths are relative to the tree root, not to rootPath.
                                result.Add(dirNode.children[index].fullPath);
                            }
                            else
                            {
                                stack.AddLast(child);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 按路径分段查找节点
        /// </summary>
        /// <param name="sepPath"></param>
        /// <returns></returns>
        private Node Find(string[] sepPath)
        {
            Node node = m_root;

            // Every component except the last must match a directory child; a missing one ends the
            // search with null.
            for (int index = 0; index < sepPath.Length - 1; ++index)
            {
                string comp = sepPath[index];

                if (node.children != null)
                {
                    int childIndex = node.children.FindIndex((n) => { return (n.isFile == false && n.name == comp); });
                    if (childIndex != -1)
                    {
                        node = node.children[childIndex];
                        continue;
                    }
                }

                return null;
            }

            if (node.children == null)
                return null;

            string fileName = sepPath[sepPath.Length - 1];
            // The last component matches a file or a directory, and the first child with that name
            // is taken.
            return node.children.Find((n) => { return n.name == fileName; });
        }

        /// <summary>
        /// 按路径分段创建目录节点并添加文件节点，返回文件所在目录节点
        /// </summary>
        /// <param name="sepPath"></param>
        /// <returns></returns>
        private Node GetOrCreateDir(string[] sepPath)
        {
            Node dirNode = m_root;

            for (int index = 0; index < sepPath.Length - 1; ++index)
            {
                string comp = sepPath[index];

                if (dirNode.children == null)
                    dirNode.children = new List<Node>();

                // Only directories are reused here, so a file and a directory with the same name
                // can sit side by side.
                int childIndex = dirNode.children.FindIndex((n) => { return (n.isFile == false && n.name == comp); });
                if (childIndex == -1)
                {
                    Node newChild = new Node();
                    newChild.parent = dirNode;
                    newChild.name = comp;
                    newChild.isFile = false;
                    dirNode.children.Add(newChild);
                    childIndex = dirNode.children.Count - 1;
                }

                dirNode = dirNode.children[childIndex];
            }

            Node fileNode = new Node();
            fileNode.parent = dirNode;
            fileNode.name = sepPath[sepPath.Length - 1];
            fileNode.isFile = true;

            if (dirNode.children == null)
                dirNode.children = new List<Node>();
            dirNode.children.Add(fileNode);

            return dirNode;
        }
    }
}
