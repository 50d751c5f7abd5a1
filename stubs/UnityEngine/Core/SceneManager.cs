// Stand-in for UnityEngine.SceneManagement: a load happens at the start of the next frame (as in Unity). A single-mode load
// destroys every root object not marked DontDestroyOnLoad, then builds the new scene's roots from Engine.SceneTable.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name => m_Name ?? "";
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        internal static string s_Active = "";
        static LoadSceneMode s_PendingMode;

        public static Scene GetActiveScene() => new Scene(s_Active);
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.s_PendingScene = sceneName;
            s_PendingMode = mode;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            var op = new AsyncOperation();
            Engine.s_SceneOps.Add(op);
            return op;
        }

        internal static void LoadNow()
        {
            string name = Engine.s_PendingScene;
            Engine.s_PendingScene = null;
            if (s_PendingMode == LoadSceneMode.Single)
            {
                foreach (var r in Engine.Roots()) if (!r.m_DontDestroy) Engine.DestroyNow(r);
                s_Active = name;
            }
            var types = Engine.SceneTable?.Invoke(name);
            if (types == null) Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table.");
            else Placeholders.BuildScene(types);
            var ops = Engine.s_SceneOps.ToArray();
            Engine.s_SceneOps.Clear();
            foreach (var op in ops) op.m_Done = true;
        }
    }
}
