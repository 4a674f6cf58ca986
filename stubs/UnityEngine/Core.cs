// Stand-in for UnityEngine (Unity's engine, which can't be had here): Debug, Time, Application, PlayerPrefs, Screen, Input, SystemInfo.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always false here, while Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        static void Write(string prefix, object message) { Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
    }

    // Frame time: each EngineLoop.RunFrame advances it by a fixed 1/30 s (scaled by timeScale).
    public static class Time
    {
        const float Step = 1f / 30f;
        static double _time, _unscaled;

        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return Step * timeScale; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return (float)_time; } }
        public static float realtimeSinceStartup { get { return (float)_unscaled; } }

        internal static void Advance()
        {
            frameCount++;
            _time += deltaTime;
            _unscaled += Step;
        }

        internal static void Reset()
        {
            frameCount = 0;
            _time = _unscaled = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor { get { return false; } }

        // The URLs that OpenURL was asked to open (nothing is opened).
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>
        /// A new folder under the temporary path for each process, so files do not carry over
        /// between runs as they do in Unity's persistentDataPath.
        /// </summary>
        public static string persistentDataPath { get { return Folder("persistent"); } }
        // The game's StreamingAssets folder beside its Resources folder, as in a Unity project.
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(EngineLoop.resourcesPath.TrimEnd('/', '\\')), "StreamingAssets"); } }

        // The application's folders: under a temporary folder of this process.
        static string Folder(string name)
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin-" + Environment.ProcessId, name);
            System.IO.Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Only sets a flag for the host's loop to read, while Unity's player quits.
        /// </summary>
        public static void Quit() { EngineLoop.quitRequested = true; }

        public static void OpenURL(string url) { openedURLs.Add(url); }

        internal static void Reset()
        {
            targetFrameRate = -1;
            openedURLs.Clear();
            Input.multiTouchEnabled = true;
        }
    }

    // Kept in memory only; cleared by EngineLoop.Reset.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { _values[key] = value; }
        public static void SetString(string key, string value) { _values[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return _values.ContainsKey(key); }
        public static void DeleteKey(string key) { _values.Remove(key); }
        public static void DeleteAll() { _values.Clear(); }
        /// <summary>
        /// Writes nothing, while Unity writes the prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size whatever the display, while Unity reports the actual screen or window.
        /// </summary>
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }

    // No pointer or keyboard here: nothing is pressed.
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        static int _upFrame = -1;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == _upFrame; }

        // A touch let go at a screen position reads as the left button's release in the next frame.
        public static void Release(Vector3 position) { mousePosition = position; _upFrame = Time.frameCount + 1; }

        internal static void Reset() { _upFrame = -1; mousePosition = Vector3.zero; }
    }

    public static class SystemInfo
    {
        static string _id;

        // Stable for this machine.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes("device:" + Environment.MachineName));
                    _id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return _id;
            }
        }

        /// <summary>
        /// Always "PC", while Unity gives the device's model.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
    }

    public enum KeyCode
    {
        E = 101, Q = 113, R, T = 116, W = 119
    }
}
