using System.Collections.Generic;

/// <summary>
/// A file or directory in a FileTree; the root has an empty name and is left out of FullPath.
/// </summary>
public class FileTreeNode
{
    public FileTreeNode Parent;
    public string Name;
    public bool IsFile;
    public List<FileTreeNode> Children;

    public string FullPath
    {
        get
        {
            if (Parent == null || Parent.Parent == null)
            {
                return Name;
            }
            return Parent.FullPath + "/" + Name;
        }
    }
}
