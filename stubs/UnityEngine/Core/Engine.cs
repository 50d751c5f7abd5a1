// Stand-in for the Unity player loop. The host program (stubs/UnityPlayer) drives it through this class:
//   Engine.SceneTable = name => types;   scene name -> the MonoBehaviour types of its root objects (one root per type, named after it)
//   SceneManager.LoadScene(name); Engine.RunFrame();   a scene load happens at the start of the next frame, as in Unity
//   Engine.Run(seconds)      runs frames in real time at Application.targetFrameRate (stops early when IsQuitting)
//   Engine.PressKey(KeyCode) holds a key for the next frame; Engine.SetMouse(position, button0) sets the pointer
//   Engine.Broadcast("OnApplicationPause"/"OnApplicationFocus", bool)  sends the message to every active, enabled MonoBehaviour
//   Physics.NextHit = collider                       the next Physics.Raycast hits it
//   Engine.PlaceholderLengths["Type.field"] = n   length of a serialized array/list that the missing scene/prefab would fill
//   Engine.PlaceholderHidden.Add("Type.field")     the blank object of that field starts inactive, as the missing prefab keeps it
//   Engine.PlaceholderComponents["Type.field"] = t the blank GameObject of that field carries the project's script t, as in the prefab
//   Engine.PlaceholderComponents["Prefabs/path"] = t  the blank prefab loaded from that Resources path carries the script t
//                                                   ("Prefabs/path/child": its child object of that name carries it)
//   Engine.PlaceholderPrefabs.Add("Type.field")    the blank object of that GameObject field is a prefab asset, outside the scene
//   Engine.PlaceholderParents["Type.field"] = name the blank object of that component field sits in a child object of that name
//   Engine.PlaceholderUnset.Add("Type.field")      that field stays empty, as the missing prefab leaves it (a scene object it cannot hold)
//   Engine.PlaceholderSerialized.Add("Type")       that script's [HideInInspector] fields are set by the missing prefab too (Unity
//                                                   serializes them), so they get blank objects like the others
//                                                   ("Type.field": only that field)
//   Engine.PlaceholderValues["Type.fieldN.field"] = v  a value-type (or enum) field of the blank made for "Type.fieldN" has the value v
//   Engine.PlaceholderContainers.Add("Type.field") the blank object of that field holds only what the code puts in it (Find makes nothing)
//   Engine.PlaceholderPlaces["Prefabs/path/child"] = p  that child of the blank prefab sits at p (screen pixels when its parents are at 0)
//   Engine.PlaceholderPaths["Type.field"] = "path/name"  the blank object of that component field sits at that path under its owner, so named
//   Engine.PlaceholderChildren["Type.field/path/name"] = n  the blank object of that field holds n children of that name at that path
//                                                   (PlaceholderHidden "Type.field/path/name/child": each one's child of that name starts inactive)
//                                                   (PlaceholderComponents "Type.field/path/name": each one carries that script)
//   Engine.PlaceholderTriggers["Type.field"] = "Event:Method,..."  the blank object of that field carries an EventTrigger whose entries
//                                                   call those methods of the field's owner, as the prefab wires them
//                                                   (a Button field's "Click:field": a click hides the owner's object in that field;
//                                                   "Click:gameObject": the owner's own object)
//   Engine.Reset()           destroys every object, saves and forgets PlayerPrefs, sets time to 0 (for tests)
// Frame order: scene load, input, Start, FixedUpdate (+WaitForFixedUpdate), Start, Update, coroutines (null, WaitForSeconds, ...),
// LateUpdate, WaitForEndOfFrame, deferred Destroy, OnApplicationQuit when Application.Quit was called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static Func<string, Type[]> SceneTable;
        public static readonly Dictionary<string, int> PlaceholderLengths = new Dictionary<string, int>();
        public static readonly HashSet<string> PlaceholderHidden = new HashSet<string>();
        public static readonly Dictionary<string, Type> PlaceholderComponents = new Dictionary<string, Type>();
        public static readonly HashSet<string> PlaceholderPrefabs = new HashSet<string>();
        public static readonly Dictionary<string, string> PlaceholderParents = new Dictionary<string, string>();
        public static readonly HashSet<string> PlaceholderUnset = new HashSet<string>();
        public static readonly HashSet<string> PlaceholderSerialized = new HashSet<string>();
        public static readonly Dictionary<string, string> PlaceholderValues = new Dictionary<string, string>();
        public static readonly HashSet<string> PlaceholderContainers = new HashSet<string>();
        public static readonly Dictionary<string, Vector3> PlaceholderPlaces = new Dictionary<string, Vector3>();
        public static readonly Dictionary<string, string> PlaceholderPaths = new Dictionary<string, string>();
        public static readonly Dictionary<string, int> PlaceholderChildren = new Dictionary<string, int>();
        public static readonly Dictionary<string, string> PlaceholderTriggers = new Dictionary<string, string>();
        public static bool IsQuitting { get; internal set; }

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastFrame = -1, s_FixedTime;
        internal static string s_PendingScene;
        internal static List<AsyncOperation> s_SceneOps = new List<AsyncOperation>();
        static bool s_InEndOfFrame;

        // ---- host API ----
        public static void RunFrame()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            float dt = s_LastFrame < 0 ? 1f / FrameRate : (float)Math.Min(now - s_LastFrame, Time.maximumDeltaTime);
            s_LastFrame = now;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            if (s_PendingScene != null) SceneManager.LoadNow();
            Input.BeginFrame();
            RunStarts();

            s_FixedTime += Time.deltaTime;
            for (int n = 0; s_FixedTime >= Time.fixedDeltaTime && n < 10; n++)
            {
                s_FixedTime -= Time.fixedDeltaTime;
                ForEach("FixedUpdate");
                StepCoroutines(c => c.Wait is WaitForFixedUpdate);
            }
            RunStarts();
            ForEach("Update");
            StepCoroutines(c => c.Wait == null || (c.Wait is WaitForSeconds && Time.time >= c.Until)
                || (c.Wait is Coroutine w && w.Done) || (c.Wait is AsyncOperation a && a.isDone));
            ForEach("LateUpdate");
            s_InEndOfFrame = true;
            StepCoroutines(c => c.Wait is WaitForEndOfFrame);
            s_InEndOfFrame = false;
            RunDestroys();
            s_Behaviours.RemoveAll(b => !b.IsAlive);
            s_Coroutines.RemoveAll(c => c.Done);
            if (IsQuitting && !s_QuitSent)
            {
                s_QuitSent = true;
                ForEach("OnApplicationQuit", false);
                PlayerPrefs.Save();
            }
        }
        static bool s_QuitSent;
        static int FrameRate => Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;

        public static void Run(double seconds)
        {
            var end = s_Clock.Elapsed.TotalSeconds + seconds;
            while (!IsQuitting && s_Clock.Elapsed.TotalSeconds < end)
            {
                var start = s_Clock.Elapsed.TotalSeconds;
                RunFrame();
                var rest = 1.0 / FrameRate - (s_Clock.Elapsed.TotalSeconds - start);
                if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(Math.Min(rest, Math.Max(0, end - s_Clock.Elapsed.TotalSeconds))));
            }
        }

        public static void PressKey(KeyCode key) { lock (Input.s_Pending) Input.s_Pending.Add(key); }
        public static void SetMouse(Vector3 position, bool button0) { Input.mousePosition = position; Input.s_NextButton = button0; }
        public static IEnumerable<GameObject> Roots() => s_Roots.ToArray();

        public static void Reset()
        {
            foreach (var r in s_Roots.ToArray()) DestroyNow(r);
            s_Roots.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_SceneOps.Clear();
            Resources.s_Cache.Clear();
            PlayerPrefs.Save();
            PlayerPrefs.s_Data = null;
            s_PendingScene = null; SceneManager.s_Active = "";
            IsQuitting = false; s_QuitSent = false;
            s_LastFrame = -1; s_FixedTime = 0;
            Time.time = 0; Time.unscaledTime = 0; Time.frameCount = 0; Time.deltaTime = 0; Time.timeScale = 1;
            s_Clock.Restart();
            Input.Clear();
        }

        // ---- roots ----
        internal static void AddRoot(GameObject g) { if (!s_Roots.Contains(g)) s_Roots.Add(g); }
        internal static void RemoveRoot(GameObject g) => s_Roots.Remove(g);
        internal static int RootIndex(GameObject g) => s_Roots.IndexOf(g);

        internal static List<Object> FindAll(Type type)
        {
            var l = new List<Object>();
            foreach (var r in s_Roots.ToArray()) Collect(r, type, l);
            return l;
        }
        static void Collect(GameObject g, Type type, List<Object> l)
        {
            if (!g.activeInHierarchy) return;
            if (type.IsInstanceOfType(g)) l.Add(g);
            foreach (var c in g.m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
            foreach (var ch in g.m_Transform.m_Children.ToArray()) Collect(ch.m_GameObject, type, l);
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo> d;
            lock (s_Methods) if (!s_Methods.TryGetValue(type, out d)) s_Methods[type] = d = new Dictionary<string, MethodInfo>();
            string key = name + "/" + argCount;
            MethodInfo m;
            lock (d)
            {
                if (d.TryGetValue(key, out m)) return m;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == argCount && !mi.IsGenericMethodDefinition) { m = mi; break; }
                d[key] = m;
            }
            return m;
        }
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e && mb.IsAlive) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }
        internal static void Send(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m != null) Call(mb, m, null);
        }
        public static void Broadcast(string name, bool arg)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                var m = FindMethod(mb.GetType(), name, 1);
                if (m != null && mb.IsAlive && mb.isActiveAndEnabled) Call(mb, m, new object[] { arg });
            }
        }
        static void ForEach(string name, bool startedOnly = true)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if ((mb.m_Started || !startedOnly) && mb.IsAlive && mb.m_Enabled && mb.gameObject.activeInHierarchy) Send(mb, name);
        }
        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var mb in s_Behaviours.ToArray())
                    if (!mb.m_Started && mb.IsAlive && mb.m_Enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.m_Started = again = true;
                        Send(mb, "Start");
                    }
            }
        }

        // ---- components and activation ----
        internal static Component AddComponent(GameObject go, Type type, bool fill)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (fill) Placeholders.Fill(c, go.m_PlaceholderDepth);
            if (c is MonoBehaviour mb && go.activeInHierarchy) Awaken(mb);
            return c;
        }
        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Send(mb, "Awake");
            }
            if (mb.IsAlive && mb.m_Enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Awaken(mb);
            else if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Send(mb, "OnDisable"); }
        }
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (active)
            {
                if (!go.activeInHierarchy) return;
                foreach (var c in go.m_Components.ToArray()) if (c is MonoBehaviour mb && mb.IsAlive && go.activeInHierarchy) Awaken(mb);
            }
            else Deactivate(go);
            foreach (var ch in go.m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf && ch.m_Parent == go.m_Transform && (!active || go.activeInHierarchy)) ActiveChanged(ch.m_GameObject, active);
        }
        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Send(mb, "OnDisable"); }
                }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        static void RunDestroys()
        {
            var due = s_Destroys.FindAll(d => d.Value <= Time.time);
            s_Destroys.RemoveAll(d => d.Value <= Time.time);
            foreach (var d in due) DestroyNow(d.Key);
        }
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                DestroyTree(go);
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform); else s_Roots.Remove(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) DestroyTree(ch.m_GameObject);
            go.m_Destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Send(mb, "OnDisable"); }
                if (mb.m_Awoken) Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.IsAlive || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = mb };
            co.Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var c in s_Coroutines) if (c.Owner == (object)mb) c.Done = true;
        }
        static void StepCoroutines(Predicate<Coroutine> ready)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (!c.Done && Time.frameCount >= c.ResumeFrame && ready(c)) Step(c);
        }
        static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                if (!co.Owner.IsAlive) { co.Done = true; return; }
                var top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.Done = true; return; }
                if (!more)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0) co.Done = true;
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.Stack.Push(nested); continue; }
                co.Wait = cur is WaitForSeconds || cur is WaitForEndOfFrame || cur is WaitForFixedUpdate || cur is Coroutine || cur is AsyncOperation ? cur : null;
                co.ResumeFrame = Time.frameCount + (cur is WaitForEndOfFrame && !s_InEndOfFrame ? 0 : 1);
                if (cur is WaitForSeconds w) co.Until = Time.time + w.m_Seconds;
                return;
            }
        }
    }
}
