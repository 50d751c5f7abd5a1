/*
 * Static helpers that load assets through ResourcesManager.Instance.Load, prefixing the name with
 * Sprites/ for sprites, Prefabs/ for prefabs and Shader/ for materials.
 */
using UnityEngine;

public class CustomResources {
   
    public static Sprite GetSpriteByName(string name) {
        return ResourcesManager.Instance.Load<Sprite>("Sprites/" + name);          
    }

    public static GameObject GetPrefabByName(string name) {
        return ResourcesManager.Instance.Load<GameObject>("Prefabs/" + name);  //prefab 改为  Prefabs   
    }

    public static Material GetMatByName(string name) {
        return ResourcesManager.Instance.Load<Material>("Shader/" + name);
    }
}
