// Stand-in for Unity's runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs, Camera and the
// script attributes. What a device would show prints a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = Host.FrameStep;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = 0f;
            frameCount = 0;
        }
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>A press the host makes is seen in the one frame after it.</summary>
    public static class Input
    {
        internal static bool mouse;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Only the left button can read as pressed, since the host presses no other.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void Clear()
        {
            mouse = false;
            keys.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, not the device's as in Unity.
        /// </summary>
        public static int width = 360, height = 640;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Application
    {
        public static string identifier = "";
        public static string persistentDataPath { get; internal set; }

        public static string temporaryCachePath
        {
            get { return Directory.CreateDirectory(Path.Combine(persistentDataPath, "cache")).FullName; }
        }

        /// <summary>
        /// Only sets HasQuit, and frames run on until the host stops, unlike a Unity player, which
        /// exits.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("[app] quit");
            Host.HasQuit = true;
        }

        public static void OpenURL(string url) { Debug.Log("[app] open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Ints and strings kept in one plain file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static int GetInt(string key, int defaultValue) { return int.TryParse(GetString(key, null), out int v) ? v : defaultValue; }

        /// <summary>
        /// Each set rewrites the file at once, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetString(string key, string value)
        {
            values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out string v) ? v : defaultValue; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
