// Part of the engine stand-in: Instantiate's copy of an object or a GameObject hierarchy, with
// references (and listeners) inside the copy pointing at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnityStandIn
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly FieldInfo idField = typeof(UnityEngine.Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic);
        static int nextId = 1_000_000;

        public static UnityEngine.Object Clone(UnityEngine.Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // Unlike Unity, which copies such an object through its serialized fields, this
                // copy is shallow: reference fields such as lists stay shared with the original.
                var copy = (UnityEngine.Object)memberwise.Invoke(original, null);
                idField.SetValue(copy, nextId++);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var rootCopy = CopyTree(go, map);
            foreach (var obj in map.Values) Fix(obj, map);
            rootCopy.name = go.name + "(Clone)";
            var t = rootCopy.transform;
            t.parentT = null;
            var scene = parent != null ? parent.gameObject.scene : UnityEngine.SceneManagement.SceneManager.SceneForNewObjects;
            foreach (var copy in map.Values) if (copy is GameObject g) g.scene = scene;
            if (parent != null)
            {
                if (worldStays || position.HasValue) { parent.children.Add(t); t.parentT = parent; t.position = go.transform.position; t.rotation = go.transform.rotation; }
                else { parent.children.Add(t); t.parentT = parent; }
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (!Engine.Building(rootCopy) && rootCopy.activeInHierarchy)
                foreach (var g in rootCopy.Hierarchy(false))
                    foreach (var c in g.components.ToArray()) Engine.Activate(c);
            return original is GameObject ? rootCopy : map[original] as UnityEngine.Object;
        }

        static GameObject CopyTree(GameObject go, Dictionary<object, object> map)
        {
            var copy = (GameObject)memberwise.Invoke(go, null);
            idField.SetValue(copy, nextId++);
            map[go] = copy;
            Engine.Register(copy);
            foreach (var c in go.components)
            {
                // Every field is copied memberwise, private and non-serialized ones too, whereas
                // Unity's Instantiate copies only serialized fields; here only the awake, enable
                // and start flags are reset, and Fix later points references into the copy.
                var cc = (Component)memberwise.Invoke(c, null);
                idField.SetValue(cc, nextId++);
                if (cc is MonoBehaviour mb) { mb.awoken = mb.onEnabled = mb.started = false; }
                map[c] = cc;
            }
            foreach (var child in go.transform.children) CopyTree(child.gameObject, map);
            return copy;
        }

        static void Fix(object obj, Dictionary<object, object> map)
        {
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string)) continue;
                    var v = f.GetValue(obj);
                    if (v == null) continue;
                    if (f.Name == "coroutines") { f.SetValue(obj, Activator.CreateInstance(f.FieldType)); continue; }
                    f.SetValue(obj, Remap(v, map, f.FieldType, 0));
                }
        }

        static object Remap(object v, Dictionary<object, object> map, Type declared, int depth)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            // A listener on an object inside the copy (a button's persistent call) calls the copy.
            if (v is Delegate d && d.Target != null && map.TryGetValue(d.Target, out var target)) return Delegate.CreateDelegate(d.GetType(), target, d.Method);
            if (v is UnityEngine.Object || v is Delegate || depth > 10) return v;
            if (v is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, arr.GetType().GetElementType(), depth + 1), i);
                return copy;
            }
            var type = v.GetType();
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, map, type.GetGenericArguments()[0], depth + 1));
                return copy;
            }
            if (type.IsSerializable && !type.IsPrimitive && type.Namespace != "System" && !type.FullName.StartsWith("System."))
            {
                var copy = memberwise.Invoke(v, null);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields))
                        if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) f.SetValue(copy, Remap(f.GetValue(copy), map, f.FieldType, depth + 1));
                return copy;
            }
            return v;
        }
    }
}
