using UnityEngine;

/// <summary>
/// Persistent object tree: node is "[Root]", kept across scenes, with the holders for the main entity,
/// the managers and the program objects.
/// </summary>
public static class Root
{
    public static GameObject node { get; private set; }
    public static GameObject MainEntityRoot { get; private set; }
    public static GameObject ManagerRoot { get; private set; }
    public static GameObject ProgramRoot { get; private set; }

    public static void Initialize()
    {
        if (node != null)
        {
            return;
        }
        node = new GameObject("[Root]");
        Object.DontDestroyOnLoad(node);
        MainEntityRoot = NewChild("MainEntityRoot");
        ManagerRoot = NewChild("ManagerRoot");
        ProgramRoot = NewChild("ProgramRoot");
    }

    static GameObject NewChild(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(node.transform, false);
        return go;
    }
}
