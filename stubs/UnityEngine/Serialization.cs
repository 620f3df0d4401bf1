// Stand-in for the Unity engine: serialization rules used by Instantiate and by scene/prefab loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// What the engine serializes: public or [SerializeField] instance fields (not readonly, not [NonSerialized]) of
    /// primitives, enums, strings, Object references, engine structs, [Serializable] classes and structs, and
    /// one-level arrays / List&lt;T&gt; of those. Serialized custom classes, strings and lists are never null.
    /// </summary>
    internal static class Serialization
    {
        /// <summary>
        /// Custom classes nested deeper than this become null when copied, whereas Unity's
        /// serializer stops at a depth limit of 10.
        /// </summary>
        const int MAX_DEPTH = 7;
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] f)) return f;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo x in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!x.IsInitOnly && !x.IsNotSerialized && (x.IsPublic || x.IsDefined(typeof(SerializeField), false)) && serializable(x.FieldType, true))
                        list.Add(x);
            return cache[type] = list.ToArray();
        }

        static Type element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        static bool custom(Type t) => !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract
            && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        static bool serializable(Type t, bool allow_list)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Any struct in the UnityEngine namespace counts as serializable here, unlike Unity,
            // which serializes only its listed engine structs such as vectors, Color, Rect and
            // Quaternion.
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            Type e = element(t);
            if (e != null) return allow_list && (!t.IsArray || t.GetArrayRank() == 1) && serializable(e, false);
            return custom(t) && !t.IsGenericType || typeof(UnityEventBase).IsAssignableFrom(t);
        }
        static bool is_class(Type t) => !t.IsValueType && t != typeof(string) && element(t) == null && !typeof(Object).IsAssignableFrom(t);

        static object create(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>Copy of a serialized value; Object references found in map point at the copies.</summary>
        static object copy(object v, Type t, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(t))
                return v is Object o && map.TryGetValue(o, out Object m) ? m : v;
            if (t == typeof(string)) return v ?? "";
            if (t.IsValueType) return v;
            Type e = element(t);
            if (e != null)
            {
                IList src = (IList)v;
                int n = src?.Count ?? 0;
                if (t.IsArray)
                {
                    Array a = Array.CreateInstance(e, n);
                    for (int i = 0; i < n; i++) a.SetValue(copy(src[i], e, map, depth + 1), i);
                    return a;
                }
                IList l = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; i++) l.Add(copy(src[i], e, map, depth + 1));
                return l;
            }
            if (depth > MAX_DEPTH) return null;
            object r = create(t);
            if (v != null) copy_fields(v, r, map, depth + 1);
            else fill(r, depth + 1);
            return r;
        }
        internal static void copy_fields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in fields(from.GetType()))
                f.SetValue(to, copy(f.GetValue(from), f.FieldType, map, depth));
        }

        /// <summary>As the engine deserializes: null strings, lists and serializable class fields become empty values.</summary>
        static void fill(object target, int depth)
        {
            if (depth > MAX_DEPTH) return;
            foreach (FieldInfo f in fields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (t == typeof(string)) { if (v == null) f.SetValue(target, ""); }
                else if (element(t) is Type e)
                {
                    if (v == null) f.SetValue(target, copy(null, t, null, depth));
                    else if (is_class(e)) foreach (object x in (IList)v) if (x != null) fill(x, depth + 1);
                }
                else if (is_class(t))
                {
                    if (v == null) f.SetValue(target, copy(null, t, null, depth));
                    else fill(v, depth + 1);
                }
            }
        }
        internal static void fill_tree(GameObject g)
        {
            foreach (GameObject x in g.tree(true))
                foreach (Component c in x.comps) if (!(c is Transform)) fill(c, 0);
        }

        /// <summary>Deep copy of an object tree: objects, transforms, components and their serialized fields.</summary>
        internal static GameObject clone_tree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = copy_object(src, map, pairs);
            foreach (var p in pairs) copy_fields(p.Key, p.Value, map, 0);
            return root;
        }
        static GameObject copy_object(GameObject s, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(s.name, true) { m_IsActive = s.m_IsActive, m_Tag = s.m_Tag, layer = s.layer };
            if (s.transform is RectTransform) g.to_rect();
            g.transform.copy_from(s.transform);
            map[s] = g; map[s.transform] = g.transform;
            foreach (Component c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = g;
                g.comps.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in s.transform.children)
            {
                GameObject cg = copy_object(child.gameObject, map, pairs);
                cg.transform.m_Parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }
    }
}
