// Stand-in for Unity: time, input, assets, saved settings, screen and log. The host presses the
// input, puts the assets and sets the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new();
        private static bool tapped;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => 0 == button && tapped;

        /// <summary>Down for the next frame only.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        /// <summary>A touch at a screen point for the next frame only.</summary>
        public static void Tap(float x, float y) => (tapped, mousePosition) = (true, new Vector3(x, y));

        internal static void Clear()
        {
            tapped = false;
            keys.Clear();
        }
    }

    public static class Resources
    {
        internal static readonly List<(string path, Object asset)> assets = new();

        public static void Add(string path, Object asset) => assets.Add((path, asset));

        /// <summary>The assets of that type put under that path, in order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => a.path == path).Select(a => a.asset).OfType<T>().ToArray();
    }

    /// <summary>Saved in a plain text file, one "key value" a line: PLAYERPREFS names it, else playerprefs.txt here.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        private static string File => Environment.GetEnvironmentVariable("PLAYERPREFS") is { Length: > 0 } path ? path : "playerprefs.txt";

        private static Dictionary<string, int> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadLines(File).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            System.IO.File.WriteAllLines(File, Values.Select(p => $"{p.Key} {p.Value}"));
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine(message);
    }
}
