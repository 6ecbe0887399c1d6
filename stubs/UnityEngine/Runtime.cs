// Stand-in for the Unity engine's runtime services that the scripts call: Time on the host's
// clock, Input as the host feeds it, Debug to the console, Application, Screen, PlayerPrefs kept
// in a file, Resources.Load of the project's text assets, and Random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static int frameCount { get; private set; }

        internal static void Reset()
        {
            now = 0;
            timeScale = 1f;
            deltaTime = 0;
            realtimeSinceStartup = 0;
            frameCount = 0;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            now += deltaTime;
        }
    }

    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        KeypadEnter = 271,
        Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        /// <summary>The host holds a key down for the next frame.</summary>
        internal static void Press(KeyCode key)
        {
            down.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Same as GetKeyDown here, true only for the frame after Press; Unity keeps GetKey true
        /// for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 is answered here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down.Contains(KeyCode.Mouse0); }
    }

    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        /// <summary>Whether log lines are printed to the console; on unless the tests turn it off.</summary>
        internal static bool echo = true;

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }

        internal static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace, LogType.Exception);
        }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error || type == LogType.Exception)
                Player.errors.Add(text);
            if (echo)
                Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.logCallback?.Invoke(text, string.Empty, type);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;
        internal static string openedURL;

        /// <summary>
        /// Fixed here; Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Fixed here; Unity reports the device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }

        /// <summary>
        /// Only records and logs the address; Unity opens it in the system's handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Player.quit = true;
            foreach (var b in Player.behaviours.ToArray())
                Player.Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int sleepTimeout;

        /// <summary>
        /// Ignores fullscreen, which Unity applies.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the folder named by GAME_PREFS_DIR (default .prefs),
    /// written on Save and on quit, so a restarted game reads what the last one saved.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                return Path.Combine(string.IsNullOrEmpty(dir) ? ".prefs" : dir, "PlayerPrefs.txt");
            }
        }

        internal static void Reset()
        {
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                                values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            if (values == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            var sb = new StringBuilder();
            foreach (var pair in values)
                sb.Append(pair.Key).Append('\t').Append(pair.Value.Replace("\\", "\\\\").Replace("\n", "\\n")).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>Reads a text asset from the Resources folder beside the program, by its path
        /// without extension; null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (var file in Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*") : new string[0])
                return new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = path };
            return null;
        }

        /// <summary>
        /// Empty here; Unity unloads unreferenced assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
