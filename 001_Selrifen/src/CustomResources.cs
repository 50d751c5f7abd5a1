/*
 * Static helpers that load assets through ResourcesMgr.Instance.Load, prefixing the name with
 * Sprites/ for sprites, Prefabs/ for prefabs and Shader/ for materials.
 */
using UnityEngine;

public class CustomResources {
   
    public static Sprite GetSpriteByName(string name) {
        return ResourcesMgr.Instance.Load<Sprite>("Sprites/" + name);          
    }

    public static GameObject GetPrefabByName(string name) {
        return ResourcesMgr.Instance.Load<GameObject>("Prefabs/" + name);  //prefab 改为  Prefabs   
    }

    public static Material GetMatByName(string name) {
        return ResourcesMgr.Instance.Load<Material>("Shader/" + name);
    }
}
