// Stand-in for the engine's object cloning behind Instantiate: copies serialized fields and remaps references inside the copy.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();

        internal static (GameObject, Dictionary<object, object>) CloneTree(GameObject original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<object, object>();
            GameObject root = null;
            EngineHost.Build(() =>
            {
                root = CloneObject(original, map);
                root.name = original.name + "(Clone)";
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map, 0);
                root.transform.SetParent(parent, parent != null && worldPositionStays);
                foreach (var pair in map) if (pair.Value is Component c) EngineHost.ComponentAdded(c);
            });
            return (root, map);
        }

        static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            g.SetActive(src.activeSelf);
            if (src.transform is RectTransform) g.AddComponent<RectTransform>();
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || !c) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var ch in src.transform.children)
            {
                var cg = CloneObject(ch.gameObject, map);
                cg.transform.parentTf = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !f.IsPublic && f.GetCustomAttribute<SerializeFieldAttribute>() == null) continue;
                    var v = Copy(f.GetValue(from), f.FieldType, map, depth);
                    if (v != Skip) f.SetValue(to, v);
                }
        }

        /// <summary>
        /// Unlike Unity, every struct counts as serializable even without [Serializable], and
        /// [SerializeReference] is ignored, so interface and abstract fields are skipped.
        /// </summary>
        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)
            || t.IsValueType || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsInterface && !t.IsAbstract && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);

        static object Copy(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (!Serializable(declared)) return Skip;
            if (v == null || v is string || declared.IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // A fresh empty event replaces each UnityEvent, so persistent listeners are dropped,
            // whereas Unity's Instantiate copies them.
            if (v is UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
            if (v is Array a)
            {
                var et = declared.GetElementType();
                var copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), et, map, depth), i);
                return copy;
            }
            if (v is IList list && declared.IsGenericType)
            {
                var et = declared.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(declared);
                foreach (var e in list) copy.Add(Copy(e, et, map, depth));
                return copy;
            }
            if (depth >= 10) return v;
            var obj = v.GetType().IsValueType ? v : RuntimeHelpers.GetUninitializedObject(v.GetType());
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }
    }
}
