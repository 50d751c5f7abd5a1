/*
 * Builds the scene nodes for pooled objects: a "[GameObjectPool]" root with "VFx" and "Unit"
 * children, plus a separate "[GameEffectNode]" where live effects are placed. All of them sit
 * under Root.ProgramRoot and are reachable through static fields.
 */
using UnityEngine;

public class SpineUnitRoot : Singleton<SpineUnitRoot>{

    public static GameObject cacheRoot = null;

    public static GameObject cacheEffectNode;

    public static GameObject cachUnitNode;

    public static GameObject gameEffectNode;

    protected override void OnInitialize()
    {
        cacheRoot = new GameObject("[GameObjectPool]");
        cacheRoot.transform.parent = Root.ProgramRoot.transform;

        cacheEffectNode = new GameObject("VFx");
        cacheEffectNode.transform.parent = cacheRoot.transform;

        cachUnitNode = new GameObject("Unit");
        cachUnitNode.transform.parent = cacheRoot.transform;
        
        gameEffectNode = new GameObject("[GameEffectNode]");
        gameEffectNode.transform.parent = Root.ProgramRoot.transform;
    }

    protected override void OnUninitialize()
    {
        // Destroying cacheRoot also destroys its VFx and Unit children; gameEffectNode is a
        // sibling under ProgramRoot and is not destroyed here.
        if (cacheRoot != null)
        {
            Object.Destroy(cacheRoot);
            cacheRoot = null;
        }
    }
}
