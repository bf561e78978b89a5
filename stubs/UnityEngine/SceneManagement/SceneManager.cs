// Stand-in for the Unity engine's scenes: the host registers the build's scenes (index, name and
// a builder that creates the scene's objects); SceneManager loads, activates and unloads them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;
        internal Scene(int handle) { this.handle = handle; }
        internal SceneManager.Loaded Data => SceneManager.Find(handle);
        public string name => Data?.Name;
        public int buildIndex => Data?.Index ?? -1;
        public bool isLoaded => Data != null && Data.IsLoaded;
        public GameObject[] GetRootGameObjects()
        {
            var h = handle;
            return Engine.AllObjects().Where(o => o.scene.handle == h && o.transform.parent == null).ToArray();
        }
        public bool Equals(Scene other) => handle == other.handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
    }

    public static class SceneManager
    {
        internal class Loaded { public int Handle, Index; public string Name; public bool IsLoaded; }
        class Build { public int Index; public string Name; public Action Builder; }
        class Pending { public AsyncOperation Op; public Build Build; public LoadSceneMode Mode; public int Frames; }

        static readonly List<Build> builds = new List<Build>();
        static readonly List<Loaded> loaded = new List<Loaded>();
        static readonly List<Pending> pending = new List<Pending>();
        static readonly Loaded dontDestroy = new Loaded { Handle = -1, Index = -1, Name = "DontDestroyOnLoad", IsLoaded = true };
        static int nextHandle = 1;
        static Scene active, buildingScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host: adds a scene to the build.</summary>
        public static void Register(int buildIndex, string name, Action builder)
        {
            builds.RemoveAll(b => b.Index == buildIndex);
            builds.Add(new Build { Index = buildIndex, Name = name, Builder = builder });
        }

        internal static Scene DontDestroyScene => new Scene(-1);
        internal static Scene SceneForNewObjects => Engine.building.Count > 0 ? buildingScene : active;
        internal static Loaded Find(int handle) => handle == -1 ? dontDestroy : loaded.FirstOrDefault(l => l.Handle == handle);

        public static int sceneCount => loaded.Count;
        public static Scene GetActiveScene() => active;
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene;
            return true;
        }
        public static Scene GetSceneAt(int index) => index >= 0 && index < loaded.Count ? new Scene(loaded[index].Handle) : default;
        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(l => l.Name == name)?.Handle ?? 0);

        static Build BuildOf(int index) => builds.FirstOrDefault(b => b.Index == index);
        static Build BuildOf(string name) => builds.FirstOrDefault(b => b.Name == name || b.Name.EndsWith("/" + name));

        public static void LoadScene(int index) => LoadScene(index, LoadSceneMode.Single);
        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(int index, LoadSceneMode mode) => Load(BuildOf(index), mode, "index " + index);
        public static void LoadScene(string name, LoadSceneMode mode) => Load(BuildOf(name), mode, name);

        static void Load(Build b, LoadSceneMode mode, string what)
        {
            if (b == null) { Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings"); return; }
            // As in the engine, a plain load happens at the start of the next frame.
            Engine.NextFrame(() => Instantiate(b, mode));
        }

        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode = LoadSceneMode.Single) => LoadAsync(BuildOf(index), mode, "index " + index);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) => LoadAsync(BuildOf(name), mode, name);

        static AsyncOperation LoadAsync(Build b, LoadSceneMode mode, string what)
        {
            if (b == null) { Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings"); return null; }
            var op = new AsyncOperation();
            pending.Add(new Pending { Op = op, Build = b, Mode = mode });
            return op;
        }

        /// <summary>Each frame: loading operations move on by a tenth; held ones stop at 0.9.</summary>
        internal static void Progress()
        {
            foreach (var p in pending.ToArray())
            {
                if (p.Op.progressValue < 0.9f) { p.Op.progressValue = Math.Min(0.9f, p.Op.progressValue + 0.1f); continue; }
                if (!p.Op.allowSceneActivation) continue;
                pending.Remove(p);
                Instantiate(p.Build, p.Mode);
                p.Op.Complete();
            }
        }

        static void Instantiate(Build b, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var l in loaded.ToArray()) Unload(l);
            var data = new Loaded { Handle = nextHandle++, Index = b.Index, Name = b.Name };
            loaded.Add(data);
            var scene = new Scene(data.Handle);
            buildingScene = scene;
            Engine.building.Add(scene);
            try { b.Builder(); }
            finally { Engine.building.Remove(scene); }
            data.IsLoaded = true;
            if (mode == LoadSceneMode.Single || !active.isLoaded) SetActiveScene(scene);
            Time.LevelLoaded();
            Engine.ActivateScene(scene);
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(Loaded l)
        {
            foreach (var root in new Scene(l.Handle).GetRootGameObjects()) Engine.DestroyNow(root);
            l.IsLoaded = false;
            loaded.Remove(l);
            if (active.handle == l.Handle) active = loaded.Count > 0 ? new Scene(loaded[0].Handle) : default;
        }

        public static AsyncOperation UnloadSceneAsync(int index) => UnloadAsync(loaded.FirstOrDefault(l => l.Index == index));
        public static AsyncOperation UnloadSceneAsync(string name) => UnloadAsync(loaded.FirstOrDefault(l => l.Name == name));
        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadAsync(scene.Data);
        static AsyncOperation UnloadAsync(Loaded l)
        {
            // Unity refuses to unload a scene when it is the only one loaded and returns null for
            // that request. This stub has no such check, so it will unload the last scene, leaving
            // no scene loaded and a default active scene.
            if (l == null || l.Handle == -1) return null;
            var op = new AsyncOperation();
            Engine.NextFrame(() => { Unload(l); op.Complete(); });
            return op;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null) throw new ArgumentException("Gameobject is not a root in a scene");
            go.scene = scene;
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.scene = scene;
        }

        internal static void Reset()
        {
            loaded.Clear(); pending.Clear(); active = default;
            sceneLoaded = null;
        }
    }
}
