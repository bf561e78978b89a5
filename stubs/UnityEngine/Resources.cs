// Stand-in for the Unity engine's Resources: what the host registered under a path, else a blank
// placeholder for art types, else null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Art types Load answers with a blank placeholder when nothing is registered.</summary>
        public static readonly List<Type> PlaceholderTypes = new List<Type> { typeof(Sprite), typeof(Texture2D), typeof(Texture), typeof(Material), typeof(AudioClip), typeof(TMPro.TMP_FontAsset) };

        /// <summary>Host: registers an asset or prefab under a Resources path.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out var a))
            {
                if (type.IsInstanceOfType(a)) return a;
                if (a is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            }
            // Where Unity's Load gives null for a path with no asset, this stub hands art types a
            // blank 4×4 placeholder, kept for later calls.
            if (!PlaceholderTypes.Any(p => type.IsAssignableFrom(p) && type != typeof(Object))) return null;
            var t = PlaceholderTypes.First(p => type.IsAssignableFrom(p));
            var blank = t == typeof(Sprite) ? Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f))
                : t == typeof(Texture2D) || t == typeof(Texture) ? new Texture2D(4, 4)
                : t == typeof(Material) ? new Material((Shader)null)
                : t == typeof(AudioClip) ? AudioClip.Create("", 44100, 1, 44100, false)
                : (Object)Activator.CreateInstance(t, true);
            blank.name = path.Substring(path.LastIndexOf('/') + 1);
            assets[path] = blank;
            return blank;
        }
        /// <summary>
        /// Does nothing here; Unity frees the asset's memory, reloading it on next use.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
