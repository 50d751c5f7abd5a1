using UnityEngine;

/// <summary>
/// Progress of a ResourcesMgr async load: sizes for asset bundles, the Unity operation when there is one.
/// </summary>
public class ResourceAsyncOperation
{
    public int fullSize;
    public int loadedSize;
    public bool completed;
    public AsyncOperation AsyncOperation;
}
