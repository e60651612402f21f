// Stand-in for the Unity engine (UnityEngine): time, input, application, screen, saves, log,
// resources and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // A simulated clock that the host advances frame by frame.
    public sealed class Time
    {
        static float scale = 1;
        internal static float time, unscaledDelta;

        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Fixed at 0.02 seconds, Unity's default, with no setter; in Unity it can be changed.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }

        public static float realtimeSinceStartup { get; internal set; }

        public static float timeScale { get { return scale; } set { scale = value; } }

        internal static void Reset() { scale = 1; time = 0; deltaTime = 0; realtimeSinceStartup = 0; }
    }

    public enum KeyCode { Escape }

    // Answers what the host set for the current frame.
    public sealed class Input
    {
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 can report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public enum RuntimePlatform { IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public sealed class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Always Android here, so Android-only paths are taken.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }

        /// <summary>
        /// This only logs the address; Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void LoadLevel(string name) { Host.Load(name, false); }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Host.Load(levelName, false); }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Host.Load(levelName, true); }
    }

    public sealed class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 here; Unity reports the real display size.
        /// </summary>
        public static int width { get { return 720; } }

        public static int height { get { return 1280; } }

        public static int sleepTimeout { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // Kept in memory and written to the host's save file, when it has one, on every change.
    public sealed class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string text;
            // A value stored with SetString that parses as a number is returned here; Unity keeps
            // types apart and gives defaultValue for it.
            return values.TryGetValue(key, out text) && int.TryParse(text, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static string GetString(string key) { return GetString(key, ""); }

        internal static string GetString(string key, string defaultValue)
        {
            string text;
            return values.TryGetValue(key, out text) ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }
    }

    public sealed class Debug
    {
        public static void Log(object message) { Host.Output(message == null ? "Null" : message.ToString()); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Prefabs come from the host's registry; files from the Resources folder beside the program.
    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            Object found;
            if (registered.TryGetValue(path, out found)) return found as T;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem) continue;
                Object asset = path.StartsWith("Sounds/") ? new AudioClip() : (Object)new TextAsset { text = File.ReadAllText(file) };
                asset.name = stem;
                return asset as T;
            }
            return null;
        }
    }

    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
