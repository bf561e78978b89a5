// Stand-in for the Unity engine's JsonUtility: reads an object's public and
// [SerializeField] fields (numbers, bools, strings, enums as numbers, arrays, List<T> and nested
// [Serializable] classes and structs); properties, statics and [NonSerialized] fields are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static Type ItemType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        static bool Supported(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string)
            || (t.IsArray || IsList(t) ? Supported(ItemType(t)) : t.IsSerializable && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t));

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(c => c.GetFields(Declared)).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                && !f.IsNotSerialized && !f.IsInitOnly && Supported(f.FieldType));
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>
        /// This stub builds any requested type with Activator, MonoBehaviour and ScriptableObject
        /// subclasses included, whereas Unity refuses those types in FromJson and needs
        /// FromJsonOverwrite for them.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
            return Read(doc.RootElement, type);
        }

        static object Read(JsonElement e, Type t)
        {
            // A JSON null gives a null nested class field here, whereas Unity's serializer keeps
            // no nulls for such fields and fills them with a new instance.
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True;
            if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive) return t == typeof(char) ? (object)(char)e.GetInt32() : Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t.IsArray || IsList(t))
            {
                var items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray().Select(i => Read(i, ItemType(t))).ToList() : new List<object>();
                if (IsList(t)) { var list = (IList)Activator.CreateInstance(t); items.ForEach(i => list.Add(i)); return list; }
                var arr = Array.CreateInstance(ItemType(t), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            var obj = Activator.CreateInstance(t, true);
            if (e.ValueKind == JsonValueKind.Object)
                foreach (var f in Fields(t))
                    if (e.TryGetProperty(f.Name, out var v)) f.SetValue(obj, Read(v, f.FieldType));
            return obj;
        }
    }
}
