using UnityEngine;

/// <summary>
/// A loaded asset and, when it came from one, its asset bundle.
/// </summary>
public class Resource
{
    string mName;
    AssetBundle mBundle;
    int mSize;

    public Object Asset { get; private set; }

    public Resource(string name, Object asset, AssetBundle bundle = null, int size = 0)
    {
        mName = name;
        Asset = asset;
        mBundle = bundle;
        mSize = size;
    }

    public void Dispose()
    {
        if (mBundle != null)
        {
            mBundle.Unload(true);
        }
        Asset = null;
        mBundle = null;
    }
}
