// Stand-in for the Unity engine's runtime services: Debug (to standard output), Time, Random,
// PlayerPrefs (in memory), Application (dataPath from the GAME_DATA_PATH setting; Quit and
// LoadLevelAsync only record what was asked) and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>When false, Log prints nothing (the host's quiet mode).</summary>
        public static bool verbose = true;
        public static void Log(object message) { if (verbose) Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time
    {
        /// <summary>The fixed length of one frame, set by the host.</summary>
        public static float deltaTime = 1f / 30f;
        public static float time;
        public static int frameCount;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>The raw stored values, for the host and the tests to inspect.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public class AsyncOperation { }

    public static class Application
    {
        public static string dataPath { get { return Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Directory.GetCurrentDirectory(); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string bundleIdentifier = "com.example.menu";
        /// <summary>Set by Quit: the host ends when it sees it.</summary>
        public static bool quitRequested;
        /// <summary>Scenes asked for by LoadLevelAsync; the scenes themselves are not part of this code.</summary>
        public static readonly List<string> requestedLevels = new List<string>();
        public static void Quit() { quitRequested = true; }
        public static AsyncOperation LoadLevelAsync(string name) { requestedLevels.Add(name); return new AsyncOperation(); }
        internal static void Reset() { quitRequested = false; requestedLevels.Clear(); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour { }
}
