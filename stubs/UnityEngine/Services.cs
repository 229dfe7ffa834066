// Stand-in for Unity's static services: Time, Input, Application, PlayerPrefs, Screen, Debug, Random, Physics, layers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// deltaTime is a fixed engine step times timeScale, so every frame reports the same length;
    /// Unity measures the real time since the last frame.
    /// </summary>
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time;
        public static float timeScale = 1f;
        public static float deltaTime { get { return Engine.step * timeScale; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static int frameCount { get { return Engine.frameCount; } }
        internal static void Advance() { time += deltaTime; }
        internal static void Reset() { time = 0f; timeScale = 1f; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    /// <summary>Input as the host's device stand-in sets it for the current frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;

        /// <summary>Presses a key for the next frame (the host's device stand-in).</summary>
        public static void PressKey(KeyCode key) { nextDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { nextUp.Add(key); }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyCode k in nextDown) { down.Add(k); held.Add(k); }
            foreach (KeyCode k in nextUp) { up.Add(k); held.Remove(k); }
            nextDown.Clear(); nextUp.Clear();
        }

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); axes.Clear(); touches.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        /// <summary>
        /// Only "Fire1" is known, as mouse button 0, and every other name reads false; Unity looks
        /// the name up in its Input Manager.
        /// </summary>
        public static bool GetButton(string name) { return name == "Fire1" && GetMouseButton(0); }
        public static bool GetButtonDown(string name) { return name == "Fire1" && GetMouseButtonDown(0); }
        public static bool GetButtonUp(string name) { return name == "Fire1" && GetMouseButtonUp(0); }
        /// <summary>
        /// Nothing in this stub fills axes, so every axis reads 0.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback logCallback;
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static bool runInBackground;
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer; } }
        /// <summary>
        /// Fixed value: the stub always reports playing, while Unity gives false in the editor
        /// outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }

        public static void Quit() { Engine.quitRequested = true; Debug.Log("Application.Quit"); }

        /// <summary>The web page bridge: there is no page here, so the call is only logged.</summary>
        public static void ExternalCall(string functionName, params object[] args)
        {
            Debug.Log("ExternalCall " + functionName + "(" + string.Join(", ", Array.ConvertAll(args, a => "" + a)) + ")");
        }

        /// <summary>
        /// Always true, without checking that any level exists.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name); }
        /// <summary>
        /// Only logged; Unity hands the URL to the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Kept in a file under persistentDataPath, one entry a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                values = new Dictionary<string, string>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, string value)
        {
            // Every set writes the whole file at once, where Unity keeps changes in memory until
            // Save or quit.
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(FilePath, lines, Encoding.UTF8);
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v; int r;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out r) ? r : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
        public static bool showCursor = true;
        public static int sleepTimeout;
        public static bool fullScreen;
        /// <summary>
        /// The new size applies at once, where Unity switches only when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the host points it at standard output.</summary>
        public static Action<string> logSink = s => Console.WriteLine(s);

        static void Write(LogType type, object message)
        {
            string text = "" + message;
            if (logSink != null) logSink(type == LogType.Log ? text : type + ": " + text);
            if (Application.logCallback != null) Application.logCallback(text, "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
    }

    public static class Random
    {
        /// <summary>
        /// Starts from seed 0, so each run draws the same numbers; Unity seeds itself differently
        /// each run.
        /// </summary>
        static System.Random rng = new System.Random(0);
        static int seedValue;
        public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, unlike Unity's float Range, which
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>No physics scene here: nothing is hit.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "2DUI", "Car", "Floor" };
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
