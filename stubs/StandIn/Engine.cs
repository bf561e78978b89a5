// Part of the engine stand-in: the player loop and the objects' lifecycle. Engine is the
// stand-in's own API for the host (the start and the tests): run frames or seconds, pause,
// resume, quit and reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly HashSet<Scene> building = new HashSet<Scene>();
        public static bool Paused { get; private set; }
        public static bool HasQuit { get; private set; }
        /// <summary>Called at each fixed step after FixedUpdate (physics contacts).</summary>
        public static event Action FixedStep;
        /// <summary>Called after the game's Update in each frame (particles, audio, ...).</summary>
        public static event Action FrameUpdate;
        /// <summary>Called by Reset, for the stand-in's parts that keep state.</summary>
        public static event Action Resetting;
        /// <summary>Called by a Reset that deletes the saved prefs, as for a new device: the device's
        /// and the servers' state go too, while a Restart keeps them.</summary>
        public static event Action NewDevice;

        class Invoke { public MonoBehaviour Target; public string Method; public float At, Repeat; }

        internal static void Register(GameObject go) => objects.Add(go);
        public static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed).ToArray();
        internal static bool Building(GameObject go) => building.Count > 0 && building.Contains(go.scene);

        /// <summary>Host: turns an object built in a scene builder into a prefab asset: it leaves
        /// the scene, gets no messages and serves as the original for Instantiate.</summary>
        public static T MakePrefab<T>(T asset) where T : Component { MakePrefab(asset.gameObject); return asset; }
        public static GameObject MakePrefab(GameObject asset)
        {
            foreach (var g in Subtree(asset)) { objects.Remove(g); g.scene = default; }
            return asset;
        }

        /// <summary>Runs an action at the start of the next frame.</summary>
        public static void NextFrame(Action a) => nextFrame.Add(a);

        // ---- lifecycle ----
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Send(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && mb.gameObject.activeInHierarchy && !mb.destroyed)
            { mb.onEnabled = true; Messages.Send(mb, "OnEnable"); }
        }

        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.onEnabled) { mb.onEnabled = false; Messages.Send(mb, "OnDisable"); }
            if (stopCoroutines) Coroutines.Stop(mb, c => true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (b.enabled) Activate(mb); else Deactivate(mb, false);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var g in Subtree(go).ToArray())
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (nowActive) { if (g.activeInHierarchy) Activate(mb); }
                    else Deactivate(mb, true);
                }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var t in go.transform.children.ToArray())
                foreach (var g in Subtree(t.gameObject)) yield return g;
        }

        /// <summary>Wakes every object of a scene that has just been built.</summary>
        internal static void ActivateScene(Scene scene)
        {
            foreach (var root in objects.Where(o => !o.destroyed && o.scene == scene && o.transform.parent == null).ToArray())
                foreach (var g in Subtree(root).ToArray())
                    if (g.activeInHierarchy)
                        foreach (var c in g.components.ToArray()) Activate(c);
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c);
                go.transform.parentT?.children.Remove(go.transform);
                objects.Remove(go);
                go.OnDestroyNow();
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component comp) { DestroyComponent(comp); comp.go?.components.Remove(comp); }
            else obj.OnDestroyNow();
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb, true);
                CancelInvoke(mb, null);
                if (mb.awoken) Messages.Send(mb, "OnDestroy");
            }
            c.OnDestroyNow();
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
            => invokes.Add(new Invoke { Target = mb, Method = method, At = Time.time + time, Repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour mb, string method)
            => invokes.RemoveAll(i => i.Target == (object)mb && (method == null || i.Method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method)
            => invokes.Any(i => i.Target == (object)mb && (method == null || i.Method == method));

        // ---- the loop ----
        static IEnumerable<MonoBehaviour> Live() => objects.ToArray()
            .Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
            .Where(m => !m.destroyed && m.enabled && m.onEnabled);

        static void Call(string message)
        {
            foreach (var mb in Live())
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Messages.Send(mb, message);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            if (Paused || HasQuit) return;
            var actions = nextFrame.ToArray(); nextFrame.Clear();
            foreach (var a in actions)
                try { a(); } catch (Exception ex) { Debug.LogException(ex); }
            SceneManager.Progress();
            foreach (var mb in Live().ToArray())
                if (!mb.started && !mb.destroyed) { mb.started = true; Messages.Send(mb, "Start"); }

            Time.Advance(FrameTime);
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f && Time.timeScale > 0)
            {
                Time.FixedStep();
                Call("FixedUpdate");
                FixedStep?.Invoke();
                Coroutines.Resume("fixed");
            }
            Time.inFixed = false;
            Input.BeginFrame();
            Call("Update");
            Coroutines.Resume("update");
            foreach (var i in invokes.Where(i => Time.time >= i.At).ToArray())
            {
                if (i.Target.destroyed) { invokes.Remove(i); continue; }
                if (i.Repeat >= 0) i.At += Math.Max(i.Repeat, 0.0001f); else invokes.Remove(i);
                Messages.Send(i.Target, i.Method);
            }
            FrameUpdate?.Invoke();
            Call("LateUpdate");
            Coroutines.Resume("end");
            foreach (var d in destroys.Where(d => Time.time >= d.at).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        public static void RunFrames(int n) { for (int i = 0; i < n && !HasQuit; i++) Frame(); }
        public static void RunSeconds(float seconds) => RunFrames(Mathf.CeilToInt(seconds / FrameTime));
        /// <summary>Runs frames until the condition holds or the time runs out; true when it holds.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
        {
            for (int i = 0; i < maxSeconds / FrameTime; i++) { if (condition()) return true; Frame(); }
            return condition();
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool pause)
        {
            if (Paused == pause) return;
            Paused = pause;
            foreach (var mb in Live().ToArray()) Messages.Send(mb, "OnApplicationPause", pause);
        }

        /// <summary>Quits: OnApplicationQuit, every object destroyed, PlayerPrefs saved.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            foreach (var mb in Live().ToArray()) Messages.Send(mb, "OnApplicationQuit");
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
            PlayerPrefs.Save();
            HasQuit = true;
        }

        /// <summary>As entering play mode: empties scenes, time, input and prefs (file kept unless
        /// asked), and runs the game's static initializers again.</summary>
        public static void Reset(bool deletePrefsFile = true, params Assembly[] game)
        {
            objects.Clear(); destroys.Clear(); invokes.Clear(); nextFrame.Clear(); building.Clear();
            Coroutines.all.Clear();
            Paused = false; HasQuit = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset(deletePrefsFile);
            SceneManager.Reset();
            Resetting?.Invoke();
            if (deletePrefsFile) NewDevice?.Invoke();
            foreach (var asm in game) ResetStatics(asm);
        }

        /// <summary>Starts again after Quit, keeping the saved PlayerPrefs file.</summary>
        public static void Restart(params Assembly[] game) => Reset(false, game);

        static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
        static readonly HashSet<Assembly> snapshotted = new HashSet<Assembly>();

        /// <summary>Puts every static field of the game back to the value its initializer gave
        /// (collections as fresh copies), as entering play mode does.</summary>
        static void ResetStatics(Assembly asm)
        {
            bool first = snapshotted.Add(asm);
            foreach (var t in asm.GetTypes())
            {
                if (t.IsGenericTypeDefinition) continue;
                if (first) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral) continue;
                    if (first) { initial[f] = Fresh(f.GetValue(null)); continue; }
                    if (f.IsInitOnly) continue;
                    f.SetValue(null, Fresh(initial[f]));
                }
            }
        }

        static object Fresh(object v)
        {
            if (v is Array a) return a.Clone();
            var t = v?.GetType();
            if (t == null || !t.IsGenericType || !(v is System.Collections.IEnumerable)) return v;
            var copy = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsGenericType
                && c.GetParameters()[0].ParameterType.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return copy != null ? copy.Invoke(new[] { v }) : Activator.CreateInstance(t);
        }
    }
}
