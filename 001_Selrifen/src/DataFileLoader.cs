using System.IO;
using UnityEngine;
using Selrifen.NetWorker;

public class DataFileLoader : Singleton<DataFileLoader>
{
    /// <summary>
    /// url is like "/StreamingAssets/Datas/t_xxx.bytes": the downloaded copy under persistentDataPath, or (in the editor,
    /// or when there is none) the shipped file under streamingAssetsPath, as GameDatas.加载配置文件 does
    /// </summary>
    public ByteBuffer Load(string url)
    {
        string path = Application.persistentDataPath + url;
        if (Application.isEditor || !File.Exists(path))
        {
            path = Application.streamingAssetsPath + url.Replace("/StreamingAssets", "");
        }
        byte[] bytes = File.ReadAllBytes(path);
        ByteBuffer buf = new ByteBuffer(bytes.Length);
        buf.Put(bytes);
        buf.Flip();
        return buf;
    }
}
