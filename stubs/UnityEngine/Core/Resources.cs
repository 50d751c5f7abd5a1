// Stand-in for UnityEngine.Resources and the AssetBundle types. A file under Application.dataPath/Resources loads as a TextAsset
// (any extension); anything else missing comes back as a blank placeholder: a GameObject prefab named after the last path segment
// (kept out of the scene; Instantiate copies it), or a Sprite/Texture2D/AudioClip/Material named after its file (a Shader after the path).
// Asset bundles are never present (LoadFromFile/LoadFromMemory return null).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (s_Cache.TryGetValue(key, out var o) && o) return o;
            o = LoadFile(path, type) ?? Placeholders.Asset(path, type);
            if (o != null) s_Cache[key] = o;
            return o;
        }
        static Object LoadFile(string path, Type type)
        {
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            var dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                if (!f.EndsWith(".meta")) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
            return null;
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type) => AsyncOperation.Done(new ResourceRequest { asset = Load(path, type) });
        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Done(new AsyncOperation());
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }

    public class AssetBundle : Object
    {
        public bool isStreamedSceneAssetBundle => false;
        public static AssetBundle LoadFromFile(string path) => null;
        public static AssetBundle LoadFromMemory(byte[] binary) => null;
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => AsyncOperation.Done(new AssetBundleCreateRequest());
        public Object LoadAsset(string name) => null;
        public AssetBundleRequest LoadAssetAsync(string name) => AsyncOperation.Done(new AssetBundleRequest());
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }
    public class AssetBundleManifest : Object
    {
        public string[] GetDirectDependencies(string assetBundleName) => new string[0];
    }
}
