// Part of the engine stand-in: finds the engine's messages (Awake, Update, ...) by name whatever
// their access, as the engine does, and calls them, logging what they throw.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using UnityEngine;

namespace UnityStandIn
{
    public static class Messages
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> cache = new ConcurrentDictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name) => cache.GetOrAdd((type, name), k =>
        {
            for (var t = k.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                    if (m.Name == k.Item2 && !m.IsGenericMethod && m.GetParameters().Length <= 1) return m;
            return null;
        });


        /// <summary>Calls the message if the target has it; an IEnumerator result runs as a coroutine.</summary>
        public static bool Send(object target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var result = m.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
            return true;
        }
    }
}
