// Stand-in for Unity's static services: Debug (stdout), Time, Screen, Input, Application and PlayerPrefs (a file).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    // Fixed step: each Player.Step is 1/30 s, and real time is the same clock so runs repeat exactly.
    public static class Time
    {
        internal static int frame;
        internal static double now { get { return frame / 30.0; } }
        public static float deltaTime { get { return 1f / 30; } }
        public static float realtimeSinceStartup { get { return (float)now; } }
        public static int frameCount { get { return frame; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and height are read-only and report the actual display; here both
        /// are settable and start at a fixed 1080 by 1920.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string path;

        /// <summary>
        /// Unity's persistentDataPath has no setter; here it can be set, and setting it drops the
        /// cached PlayerPrefs so they are read again from the new folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                path = path ?? Path.Combine(Path.GetTempPath(), "UnityPersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = value; PlayerPrefs.Forget(); }
        }

        public static string identifier { get; } = "com.example.game";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        internal static void Reset()
        {
            path = null;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    // Kept in memory and written to persistentDataPath/PlayerPrefs.json on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string file;

        internal static void Forget() { data = null; }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                try { data = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)); }
                catch (Exception) { }
                return data = data ?? new Dictionary<string, object>();
            }
        }

        static void Set(string key, object value) { Data[key] = value; Save(); }
        public static void Save() { if (data != null) File.WriteAllText(file, JsonConvert.SerializeObject(data)); }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, (long)value); }
        public static string GetString(string key) { return Data.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
    }
}
