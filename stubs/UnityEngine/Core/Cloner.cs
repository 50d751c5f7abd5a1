// Stand-in for Unity's Instantiate: copies a GameObject tree with its components. Engine types (this assembly) copy every instance
// field; the project's components copy their serialized fields (public or [SerializeField], not [NonSerialized]) as Unity does, the
// rest keep their initial values. References to objects inside the copied tree point at the copies, others stay; arrays and lists are
// copied element-wise; serializable plain classes are copied deeply; delegates (runtime listeners) are not copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var go = CopyTree(srcGo, map);
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
            go.name = srcGo.name + "(Clone)";
            var t = go.m_Transform;
            if (parent != null)
            {
                t.m_Parent = parent; parent.m_Children.Add(t);
                if (worldStays) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            }
            else
            {
                Engine.AddRoot(go);
                if (srcGo.transform.m_Parent != null) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            }
            if (pos.HasValue) t.position = pos.Value;
            if (rot.HasValue) t.rotation = rot.Value;
            if (go.activeInHierarchy) Engine.ActiveChanged(go, true);
            return original is Component c ? (Object)map[c] : go;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { m_ActiveSelf = src.m_ActiveSelf, m_IsPlaceholder = src.m_IsPlaceholder, m_PlaceholderDepth = src.m_PlaceholderDepth, layer = src.layer, tag = src.tag };
            map[src] = go;
            foreach (var c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                if (c is Transform) { map[c] = go.m_Transform; continue; }
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in src.m_Transform.m_Children)
            {
                if (ch.m_GameObject.m_Destroyed) continue;
                var cc = CopyTree(ch.m_GameObject, map);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
            for (var t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (t.Assembly == s_Engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && Serializable(f.FieldType))))
                        f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Assembly == s_Engine || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return !t.IsInterface && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Delegate) return null;
            var t = v.GetType();
            if (t.IsValueType) return t.IsPrimitive || t.IsEnum ? v : CopyObject(v, t, map);
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                for (int i = 0; i < na.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                if (!typeof(Delegate).IsAssignableFrom(t.GetGenericArguments()[0])) foreach (var e in (IList)v) nl.Add(Copy(e, map));
                return nl;
            }
            if (t.Assembly != typeof(object).Assembly && (t.Assembly == s_Engine || t.IsDefined(typeof(SerializableAttribute), false)))
                return CopyObject(v, t, map);
            return v;
        }

        static object CopyObject(object v, Type t, Dictionary<object, object> map)
        {
            var n = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = n;
            for (var bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
                foreach (var f in bt.GetFields(Fields)) f.SetValue(n, Copy(f.GetValue(v), map));
            return n;
        }
    }
}
