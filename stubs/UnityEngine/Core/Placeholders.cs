// Stand-in for the missing scenes and prefabs: blank placeholder objects. When a scene root (from Engine.SceneTable) or a component
// on a placeholder object is made, each serialized field (public or [SerializeField], not [HideInInspector]/[NonSerialized]/static/
// readonly/multidimensional) that is still null gets a blank value: GameObject/Component -> a child object named after the field carrying that type
// (filled the same way, up to MaxDepth); string -> ""; arrays/lists -> empty, or Engine.PlaceholderLengths["Type.field"] long (such an
// array or list replaces one the code's initializer made, as the prefab's would);
// an array or list element is keyed "Type.fieldN" like a field, and a value-type field of what was made for key K is set from
// Engine.PlaceholderValues["K.field"] (e.g. "TaskControl.mItems0.mItemindex");
// Sprite/Texture/AudioClip/Material/Shader/Mesh -> a blank asset named after the field (a SpriteRenderer holds one too); other
// serializable classes -> a new instance. Engine.PlaceholderPaths, Children and Triggers place, add to and wire these blanks.
// A field typed like another root of the same scene points at that root's component.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 4;
        static List<Component> s_SceneRoots;
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static void BuildScene(Type[] types)
        {
            var comps = new List<Component>();
            foreach (var t in types)
            {
                var go = new GameObject(t.Name) { m_ActiveSelf = false, m_IsPlaceholder = true };
                comps.Add(Engine.AddComponent(go, t, false));
            }
            s_SceneRoots = comps;
            try { foreach (var c in comps) Fill(c, 0); }
            finally { s_SceneRoots = null; }
            foreach (var c in comps) c.gameObject.SetActive(true);
        }

        internal static Component AddMissing(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters) return null;
            return Engine.AddComponent(go, type, true);
        }

        internal static Transform MakeChildPath(Transform t, string path)
        {
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                var next = t.FindExisting(part) ?? MakeChild(t.gameObject, part).transform;
                t = next;
            }
            return t;
        }
        static GameObject MakeChild(GameObject parent, string name, string field = null)
        {
            var go = new GameObject(name, false) { m_IsPlaceholder = field == null || !Engine.PlaceholderContainers.Contains(field), m_PlaceholderDepth = parent.m_PlaceholderDepth + 1 };
            go.m_ActiveSelf = field == null || !Engine.PlaceholderHidden.Contains(field);
            go.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(go.m_Transform);
            return go;
        }

        internal static void Fill(Component c, int depth)
        {
            if (depth > MaxDepth) return;
            FillFields(c, c.GetType(), c.gameObject, depth, null);
        }
        static void FillFields(object target, Type type, GameObject owner, int depth, string key)
        {
            for (var t = type; t != null && t.Assembly != s_Engine && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly
                        || f.IsDefined(typeof(HideInInspector), false) && !Engine.PlaceholderSerialized.Contains(t.Name) && !Engine.PlaceholderSerialized.Contains(t.Name + "." + f.Name) || f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1) continue;
                    if (f.FieldType.IsValueType)
                    {
                        if (key != null && Engine.PlaceholderValues.TryGetValue(key + "." + f.Name, out var value))
                            f.SetValue(target, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
                        continue;
                    }
                    string lenKey = t.Name + "." + f.Name;
                    if (Engine.PlaceholderUnset.Contains(lenKey)) continue;
                    if (f.GetValue(target) != null && !Engine.PlaceholderLengths.ContainsKey(lenKey)) continue;
                    var v = Blank(f.FieldType, f.Name, owner, depth, lenKey);
                    if (v != null) f.SetValue(target, v);
                    if (v is GameObject g && target is Object o && Engine.PlaceholderTriggers.TryGetValue(lenKey, out var calls)) Wire(g, o, calls);
                    if (v is UI.Button b && Engine.PlaceholderTriggers.TryGetValue(lenKey, out var hide)) b.onClick.AddPersistentListener(hide == "Click:gameObject" ? owner : (Object)t.GetField(hide.Split(':')[1]).GetValue(target), "SetActive", false);
                }
        }
        static object Blank(Type ft, string name, GameObject owner, int depth, string lenKey)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                Engine.PlaceholderLengths.TryGetValue(lenKey, out int n);
                var a = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++) a.SetValue(Blank(et, name + i, owner, depth, lenKey + i), i);
                return ft.IsArray ? a : Activator.CreateInstance(ft, a);
            }
            if (ft == typeof(GameObject))
            {
                var g = lenKey != null && Engine.PlaceholderPrefabs.Contains(lenKey)
                    ? new GameObject(name, false) { m_IsPrefabAsset = true, m_IsPlaceholder = true } : MakeChild(owner, name, lenKey);
                if (lenKey != null && Engine.PlaceholderComponents.TryGetValue(lenKey, out var script)) Engine.AddComponent(g, script, true);
                if (lenKey != null) MakeChildren(g, lenKey, depth);
                return g;
            }
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (s_SceneRoots != null) foreach (var r in s_SceneRoots) if (ft.IsInstanceOfType(r)) return r;
                if (ft.IsAbstract) return null;
                string parent = null;
                if (lenKey != null && Engine.PlaceholderPaths.TryGetValue(lenKey, out var path))
                {
                    parent = path.Substring(0, path.LastIndexOf('/'));
                    name = path.Substring(parent.Length + 1);
                }
                else if (lenKey != null) Engine.PlaceholderParents.TryGetValue(lenKey, out parent);
                var child = MakeChild(parent != null ? MakeChildPath(owner.transform, parent).gameObject : owner, name, lenKey);
                if (lenKey != null) MakeChildren(child, lenKey, depth);
                if (typeof(Transform).IsAssignableFrom(ft)) return child.transform;
                var c = (Component)Activator.CreateInstance(ft, true);
                c.m_GameObject = child;
                child.m_Components.Add(c);
                // a renderer in a prefab shows a sprite
                if (c is SpriteRenderer sr) sr.sprite = (Sprite)Asset(name, typeof(Sprite));
                if (depth + 1 <= MaxDepth) FillFields(c, ft, child, depth + 1, lenKey);
                if (child.activeInHierarchy) Engine.ActiveChanged(child, true);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(ft)) return ft == typeof(Object) ? null : Asset(name, ft);
            if (ft.IsClass && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft) && ft.Assembly != typeof(object).Assembly
                && (ft.Assembly == s_Engine || ft.IsDefined(typeof(SerializableAttribute), false)) && ft.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = Activator.CreateInstance(ft);
                if (depth + 1 <= MaxDepth) FillFields(o, ft, owner, depth + 1, lenKey);
                return o;
            }
            return null;
        }

        // the children that the code reaches under the blank object of a field only by their index (Engine.PlaceholderChildren)
        static void MakeChildren(GameObject g, string key, int depth)
        {
            foreach (var c in Engine.PlaceholderChildren)
            {
                if (!c.Key.StartsWith(key + "/")) continue;
                string path = c.Key.Substring(key.Length + 1);
                int i = path.LastIndexOf('/');
                var at = i < 0 ? g : MakeChildPath(g.transform, path.Substring(0, i)).gameObject;
                for (int n = 0; n < c.Value; n++)
                {
                    var ch = Engine.PlaceholderComponents.TryGetValue(c.Key, out var script)
                        ? ((Component)Blank(script, path.Substring(i + 1), at, depth, c.Key)).gameObject : MakeChild(at, path.Substring(i + 1));
                    foreach (var h in Engine.PlaceholderHidden)
                        if (h.StartsWith(c.Key + "/")) MakeChildPath(ch.transform, h.Substring(c.Key.Length + 1)).gameObject.m_ActiveSelf = false;
                }
            }
        }

        // an EventTrigger whose entries call methods of the owner (Engine.PlaceholderTriggers: "Event:Method,...")
        static void Wire(GameObject g, Object owner, string calls)
        {
            var trigger = (EventSystems.EventTrigger)Engine.AddComponent(g, typeof(EventSystems.EventTrigger), false);
            foreach (var call in calls.Split(','))
            {
                var entry = new EventSystems.EventTrigger.Entry { eventID = Enum.Parse<EventSystems.EventTriggerType>(call.Split(':')[0]) };
                entry.callback.AddPersistentListener(owner, call.Split(':')[1]);
                trigger.triggers.Add(entry);
            }
        }

        // ---- Resources.Load of something with no file (an asset is named after its file, as in Unity) ----
        internal static Object Asset(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return Prefab(path).GetComponent(type);
            string file = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Sprite)) return new Sprite { name = file, texture = new Texture2D(100, 100) { name = file }, rect = new Rect(0, 0, 100, 100), pivot = new Vector2(50, 50) };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(100, 100) { name = file };
            if (type == typeof(AudioClip)) return new AudioClip { name = file, length = 1f };
            if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = file };
            if (type == typeof(Shader)) return Shader.Find(path);
            if (type == typeof(Mesh)) return new Mesh { name = file };
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) { var o = ScriptableObject.CreateInstance(type); o.name = file; return o; }
            return null;
        }
        static GameObject Prefab(string path)
        {
            string key = "prefab:" + path;
            if (Resources.s_Cache.TryGetValue(key, out var o) && o) return (GameObject)o;
            int i = path.LastIndexOf('/');
            var go = new GameObject(path.Substring(i + 1), false) { m_IsPrefabAsset = true, m_IsPlaceholder = true };
            foreach (var c in Engine.PlaceholderComponents)
                if (c.Key == path || c.Key.StartsWith(path + "/"))
                    Engine.AddComponent(c.Key == path ? go : MakeChildPath(go.transform, c.Key.Substring(path.Length + 1)).gameObject, c.Value, true);
            foreach (var p in Engine.PlaceholderPlaces)
                if (p.Key.StartsWith(path + "/")) MakeChildPath(go.transform, p.Key.Substring(path.Length + 1)).localPosition = p.Value;
            Resources.s_Cache[key] = go;
            return go;
        }
    }
}
