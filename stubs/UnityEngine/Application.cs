// Stand-in for the Unity engine (UnityEngine): the application, the log, the screen and
// PlayerPrefs (kept in a file under persistentDataPath, so they last between runs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string version => EngineHost.Version;
        public static bool isPlaying => true;
        public static bool isConsolePlatform => false;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.PersistentDataPath);
                return EngineHost.PersistentDataPath;
            }
        }

        internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        internal static void ResetLogListeners() => logMessageReceived = null;
    }

    /// <summary>Writes to the console (unless EngineHost.EchoLog is off) and to Application.logMessageReceived.</summary>
    public static partial class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception exception) => Write(exception, LogType.Exception);

        private static void Write(object message, LogType type)
        {
            string text = message is Exception e ? $"{e.GetType().Name}: {e.Message}" : message?.ToString() ?? "Null";
            // Only exceptions carry a stack trace here; by default Unity also passes the calling
            // stack trace with ordinary logs, warnings and errors.
            string trace = message is Exception ex ? ex.StackTrace ?? "" : "";
            if (EngineHost.EchoLog)
                Console.WriteLine(type == LogType.Log ? text : $"[{type}] {text}" + (trace.Length > 0 ? "\n" + trace : ""));
            Application.Log(text, trace, type);
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    /// <summary>The rendered size, the native one (currentResolution) and the density, set by the host.</summary>
    public static partial class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static float dpi { get; internal set; } = 400f;
        public static Resolution currentResolution { get; internal set; } = new Resolution { width = 1080, height = 1920 };
    }

    public static partial class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Forget() => values = null;

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set writes the file at once; Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }

        public static void Save()
        {
            if (values != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;

        public static void SetString(string key, string value) => Set(key, "s:" + value);
    }
}
