// Stand-in for the Unity engine: Time, Debug, Application, Screen, PlayerPrefs, Resources, SceneManager,
// yield instructions and inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Game time, advanced by the host's frames (EngineHost.Step).</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static void reset() { time = deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f; }
        internal static void advance(float dt)
        {
            unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            time += deltaTime; frameCount++;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    /// <summary>Each message is one line on stdout (and goes to Application.logMessageReceived).</summary>
    public static class Debug
    {
        static void write(LogType type, string prefix, object message, string stack = "")
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
            Application.log(text, stack, type);
        }
        public static void Log(object message) => write(LogType.Log, "", message);
        public static void LogWarning(object message) => write(LogType.Warning, "warning: ", message);
        public static void LogError(object message) => write(LogType.Error, "error: ", message);
        public static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("at ")) ?? "";
            write(LogType.Exception, "error: ", $"{e.GetType().Name}: {e.Message} {at}", e.StackTrace ?? "");
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    /// <summary>The Android player (isEditor false).</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void log(string text, string stack, LogType type) => logMessageReceived?.Invoke(text, stack, type);
        public static int targetFrameRate { get; set; } = -1;
        public static string productName { get; set; } = "car_game";
        public static string identifier { get; set; } = "com.example.car_game";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        /// <summary>
        /// Only prints "OpenURL" and the address to stdout, unlike Unity, which opens the address
        /// in the device's default app.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, where Screen.width and height report
        /// the real display or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Saved settings in a text file (path: PLAYERPREFS_PATH or ./playerprefs.txt); written on every change.</summary>
    public static class PlayerPrefs
    {
        static string m_path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
        static Dictionary<string, object> values;
        public static string path { get => m_path; set { m_path = value; load(); } }

        static Dictionary<string, object> data { get { if (values == null) load(); return values; } }
        static string esc(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
        static string unesc(string s) => s.Replace("\\\\", "\u0001").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\u0001", "\\");
        internal static void load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(m_path)) return;
            foreach (string line in File.ReadAllLines(m_path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = unesc(p[1]), v = unesc(p[2]);
                values[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }
        public static void Save()
        {
            File.WriteAllLines(m_path, data.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + esc(kv.Key) + "\t" +
                esc(Convert.ToString(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value, CultureInfo.InvariantCulture))));
        }
        /// <summary>
        /// Every Set writes the whole file at once here, unlike Unity, which keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void set(string key, object v) { data[key] = v; Save(); }
        public static void SetInt(string key, int value) => set(key, value);
        public static void SetFloat(string key, float value) => set(key, value);
        public static void SetString(string key, string value) => set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteKey(string key) { if (data.Remove(key)) Save(); }
    }

    /// <summary>Assets registered by the host (EngineHost.RegisterResource), built once on first load.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Object a = EngineHost.load_resource(path);
            return a as T ?? (typeof(Component).IsAssignableFrom(typeof(T)) ? (a as GameObject)?.GetComponent<T>() : null);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal float until;
        internal int frame, serial;
    }
    /// <summary>
    /// Only isDone is kept here; Unity's AsyncOperation also has progress, allowSceneActivation,
    /// priority and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height = 8) { this.height = height; } }
    /// <summary>
    /// Takes a single type here, unlike Unity, whose RequireComponent also has constructors for two
    /// or three types (m_Type1, m_Type2).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Holds only a name in this stub; Unity's Scene also has buildIndex, path, isLoaded, rootCount
    /// and GetRootGameObjects.
    /// </summary>
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    /// <summary>Scenes registered by the host; a load takes effect at the end of the current frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(EngineHost.scene_name);
        static bool check(string name)
        {
            if (EngineHost.has_scene(name)) return true;
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }
        public static void LoadScene(string sceneName) { if (check(sceneName)) EngineHost.request_load(sceneName, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!check(sceneName)) return null;
            var op = new AsyncOperation();
            EngineHost.request_load(sceneName, op);
            return op;
        }
    }
}
