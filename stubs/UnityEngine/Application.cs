// Stand-in for Unity's engine (UnityEngine): Application, Time, PlayerPrefs, Resources and Debug. Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        internal static string pendingLevel;
        internal static int pendingIndex;
        static bool quitting, cancelled;

        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static string openedURL; // what OpenURL asked for: there is no browser here

        public static int levelCount { get { return Host.levels.Count; } }

        // There are no scene files: the load happens at the end of the frame and only ends the old scene's objects.
        public static void LoadLevel(string name) { pendingLevel = name; pendingIndex = Math.Max(0, Host.levels.IndexOf(name)); }
        public static void LoadLevel(int index)
        {
            pendingLevel = index >= 0 && index < Host.levels.Count ? Host.levels[index] : index.ToString();
            pendingIndex = index;
        }

        public static void Quit()
        {
            if (quitting) return;
            quitting = true;
            cancelled = false;
            foreach (var b in Engine.Behaviours(false)) Engine.Call(b, "OnApplicationQuit");
            quitting = false;
            if (!cancelled) Host.quit = true;
        }

        public static void CancelQuit() { cancelled = true; }

        public static void OpenURL(string url) { openedURL = url; }

        internal static void Clear()
        {
            pendingLevel = openedURL = null;
            loadedLevelName = "";
            loadedLevel = pendingIndex = 0;
            quitting = cancelled = false;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float timeScale = 1;
    }

    // Kept in memory; a key read with another type than it was set with gives the default, as in Unity.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // A missing asset is a blank placeholder prefab named after the path.
        public static Object Load(string path)
        {
            Object asset;
            if (!assets.TryGetValue(path, out asset) || !asset) assets[path] = asset = Host.Prefab(path);
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Host.Write("ERROR: " + (message == null ? "Null" : message.ToString())); }
    }
}
