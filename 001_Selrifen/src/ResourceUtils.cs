using System.IO;
using UnityEngine;

/// <summary>
/// Paths and names for asset bundles kept under persistentDataPath.
/// </summary>
public static class ResourceUtils
{
    public static string GetLocalPath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }

    public static string PathToResourceName(string path)
    {
        return Path.ChangeExtension(path, null).Replace('\\', '/').ToLower();
    }

    public static string ResourceToAssetName(string resName)
    {
        return Path.GetFileName(resName);
    }

    public static byte[] GetAssetBundleBytes(string path)
    {
        return File.ReadAllBytes(GetLocalPath(path));
    }
}
