// Part of the engine stand-in: as the engine's serializer does for a new component or asset, the
// serialized fields left null get an empty string, an empty array or list, or a new instance of
// their [Serializable] class (UnityEvent among them).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityStandIn
{
    static class Serialization
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void FillDefaults(object target, int depth)
        {
            for (var t = target.GetType(); t != null && t.Assembly != typeof(Serialization).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(UnityEngine.SerializeField)) || f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (depth < 5 && ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(ft)
                        && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        v = Activator.CreateInstance(ft);
                        FillDefaults(v, depth + 1);
                    }
                    if (v != null) f.SetValue(target, v);
                }
        }
    }
}
