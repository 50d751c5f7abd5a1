using System.Collections.Generic;
using System.IO;

/// <summary>
/// A .fls file list: one '/'-separated relative path per line.
/// </summary>
public class FileListFile
{
    private List<string> _files = new List<string>();

    public int Count
    {
        get { return _files.Count; }
    }

    public string this[int index]
    {
        get { return _files[index]; }
    }

    public bool ReadFromFile(string path)
    {
        _files.Clear();
        if (!File.Exists(path))
        {
            return false;
        }
        foreach (string line in File.ReadAllLines(path))
        {
            string file = line.Trim();
            if (file.Length > 0)
            {
                _files.Add(StringUtils.StandardisePath(file));
            }
        }
        return true;
    }
}
