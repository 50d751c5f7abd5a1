// Stand-in for UnityEngine.GameObject: components, active state (SetActive runs OnEnable/OnDisable through the tree),
// component lookups by type hierarchy, Find on active objects, SendMessage. Placeholder objects (see Placeholders) add a
// missing component on GetComponent<T>().
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true, m_DontDestroy, m_IsPlaceholder, m_IsPrefabAsset;
        internal int m_PlaceholderDepth;

        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_Transform = new RectTransform { m_GameObject = this };
            m_Components.Add(m_Transform);
            if (register) Engine.AddRoot(this);
        }

        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.m_Parent)
                {
                    var g = t.m_GameObject;
                    if (!g.m_ActiveSelf || g.m_Destroyed) return false;
                    if (t.m_Parent == null) return !g.m_IsPrefabAsset;
                }
                return false;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return m_Transform;
            return Engine.AddComponent(this, type, false);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return m_IsPlaceholder ? Placeholders.AddMissing(this, type) : null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) l.Add(t); return l.ToArray(); }

        void Collect<T>(bool includeInactive, bool first, List<T> result)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) { result.Add(t); if (first) return; }
            foreach (var ch in m_Transform.m_Children)
            {
                ch.m_GameObject.Collect(includeInactive, first, result);
                if (first && result.Count > 0) return;
            }
        }
        public T GetComponentInChildren<T>() { var l = new List<T>(); Collect(false, true, l); return l.Count > 0 ? l[0] : default(T); }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(includeInactive, false, l); return l.ToArray(); }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (var c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
                var m = Engine.FindMethod(c.GetType(), methodName, 1) ?? Engine.FindMethod(c.GetType(), methodName, 0);
                if (m == null) continue;
                found = true;
                Engine.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                int i = path.IndexOf('/');
                foreach (var r in Engine.Roots())
                {
                    if (r.name != path.Substring(0, i) || !r.activeInHierarchy) continue;
                    var t = r.transform.FindExisting(path.Substring(i + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (var r in Engine.Roots())
            {
                var g = FindActive(r, name);
                if (g != null) return g;
            }
            return null;
        }
        static GameObject FindActive(GameObject g, string name)
        {
            if (!g.activeInHierarchy) return null;
            if (g.name == name) return g;
            foreach (var ch in g.m_Transform.m_Children)
            {
                var r = FindActive(ch.m_GameObject, name);
                if (r != null) return r;
            }
            return null;
        }
    }
}
