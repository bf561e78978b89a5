// Stand-in for the Unity engine's Time, Input, Screen, Application, SystemInfo, PlayerPrefs and
// Debug. The host sets the input before a frame; PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Inside a fixed step this still returns the frame's time, unlike Unity, which returns
        /// fixedTime when read from FixedUpdate.
        /// </summary>
        public static float time { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : scaledDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        static float scaledDelta, levelLoadTime;
        internal static bool inFixed;

        internal static void Advance(float dt)
        {
            frameCount++;
            scaledDelta = dt * timeScale; time += scaledDelta;
        }
        internal static void FixedStep() { inFixed = true; fixedTime += fixedDeltaTime; }
        internal static void LevelLoaded() => levelLoadTime = time;
        internal static void Reset() { time = fixedTime = scaledDelta = levelLoadTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; inFixed = false; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), was = new HashSet<KeyCode>();
        static readonly bool[] mouse = new bool[3], mouseWas = new bool[3];
        static readonly bool[] mouseDownQueued = new bool[3], mouseUpQueued = new bool[3];
        static readonly List<Touch> touchList = new List<Touch>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        /// <summary>Host: holds or releases a mouse button from the next frame on.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (down && !mouse[button]) mouseDownQueued[button] = true;
            if (!down && mouse[button]) mouseUpQueued[button] = true;
            mouse[button] = down;
        }
        /// <summary>Host: holds or releases a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }

        internal static void BeginFrame() { }
        internal static void EndFrame()
        {
            was.Clear(); was.UnionWith(held);
            for (int i = 0; i < 3; i++) { mouseWas[i] = mouse[i]; mouseDownQueued[i] = mouseUpQueued[i] = false; }
        }
        internal static void Reset()
        {
            held.Clear(); was.Clear(); touchList.Clear(); mousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++) mouse[i] = mouseWas[i] = mouseDownQueued[i] = mouseUpQueued[i] = false;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !was.Contains(key);
        public static bool GetMouseButton(int button) => mouse[button] || mouseDownQueued[button];
        public static bool GetMouseButtonDown(int button) => mouseDownQueued[button] || mouse[button] && !mouseWas[button];
        public static bool GetMouseButtonUp(int button) => mouseUpQueued[button] || !mouse[button] && mouseWas[button];
        /// <summary>
        /// Always zero here, since nothing adds to the touch list, so GetTouch always throws; Unity
        /// reports the device's real touches.
        /// </summary>
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
    public static class Screen
    {
        /// <summary>
        /// Settable here, starting at 1080 by 1920 in portrait, unlike Unity, whose width and
        /// height are read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese,
        Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
        Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional,
        Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// These are fixed values here, while Unity reports whether the game runs in the editor and
        /// whether it is in play mode.
        /// </summary>
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        static string dataPath;
        /// <summary>From the setting UNITY_PERSISTENT_DATA_PATH, else a folder under the temp folder.</summary>
        public static string persistentDataPath
        {
            get => dataPath ??= Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                ?? Path.Combine(Path.GetTempPath(), "axolotl-player");
            set => dataPath = value;
        }
        public static string identifier => "com.example.axolotl";
        /// <summary>Every URL the game opened, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// Only records and logs the URL, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit() => UnityStandIn.Engine.Quit();
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed value that the host may set, unlike Unity, which reads it from the device and
        /// has no setter.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } = "standin-device-0001";
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var i = line.IndexOf('\t');
                        if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return values;
            }
        }
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void SetInt(string key, int value) => Values[key] = "i" + value.ToString(inv);
        public static void SetFloat(string key, float value) => Values[key] = "f" + value.ToString("R", inv);
        public static void SetString(string key, string value) => Values[key] = "s" + value;
        public static int GetInt(string key, int defaultValue = 0)
            => Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1), inv) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f)
            => Values.TryGetValue(key, out var v) && v[0] == 'f' ? float.Parse(v.Substring(1), inv) : defaultValue;
        public static string GetString(string key, string defaultValue = "")
            => Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }
        internal static void Reset(bool deleteFile)
        {
            values = null;
            if (deleteFile && File.Exists(FilePath)) File.Delete(FilePath);
        }
    }

    public static class Debug
    {
        /// <summary>Every line logged, for the host to read.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static bool Quiet { get; set; }
        static void Write(string kind, object message)
        {
            var line = kind + (message ?? "Null");
            lock (Lines) Lines.Add(line);
            if (!Quiet) Console.WriteLine(line);
        }
        public static void Log(object message) => Write("", message);
        /// <summary>
        /// The context is ignored here, while Unity uses it to link the console message to that
        /// object.
        /// </summary>
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
    }
}
