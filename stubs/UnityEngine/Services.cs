// Stand-in for the Unity engine: time, screen, application, logging and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, fixedTimeD;
        internal static float delta;
        static float _timeScale = 1f, _fixedDeltaTime = 0.02f;

        public static float time => (float)timeD;
        public static float deltaTime => delta;
        public static int frameCount { get; internal set; }
        public static float timeScale { get => _timeScale; set => _timeScale = Math.Max(0f, value); }
        public static float fixedDeltaTime { get => _fixedDeltaTime; set => _fixedDeltaTime = value; }

        internal static void Reset()
        {
            timeD = fixedTimeD = 0;
            delta = 0f;
            frameCount = 0;
            _timeScale = 1f;
            _fixedDeltaTime = 0.02f;
        }
    }

    public static class Screen
    {
        internal const int DefaultWidth = 960, DefaultHeight = 640;
        /// <summary>
        /// The size is fixed at 960 by 640 unless the engine sets it, unlike Unity, which reports
        /// the real window.
        /// </summary>
        public static int width { get; internal set; } = DefaultWidth;
        public static int height { get; internal set; } = DefaultHeight;
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, LinuxPlayer = 13
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            // Only sets a flag and prints a line, where Unity closes the player.
            Engine.QuitRequested = true;
            Engine.Print("application: quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    // Kept in a text file, one key a line: escaped key, a type letter (i, f, s), escaped value, tab separated.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static string Path
        {
            get => path ??= Environment.GetEnvironmentVariable("TENNIS_PREFS") is string env && env != "" ? env : "PlayerPrefs.prefs";
            set { path = value; Load(); }
        }

        static bool loaded;
        static void EnsureLoaded() { if (!loaded) Load(); }

        static void Load()
        {
            loaded = true;
            values.Clear();
            if (!File.Exists(Path)) return;
            foreach (string line in File.ReadAllLines(Path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[0]), v = Unescape(parts[2]);
                var inv = CultureInfo.InvariantCulture;
                switch (parts[1])
                {
                    case "i": if (int.TryParse(v, NumberStyles.Integer, inv, out int i)) values[key] = i; break;
                    case "f": if (float.TryParse(v, NumberStyles.Float, inv, out float f)) values[key] = f; break;
                    case "s": values[key] = v; break;
                }
            }
        }

        public static void Save()
        {
            EnsureLoaded();
            var lines = new List<string>();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(Escape(kv.Key) + "\t" + type + "\t" + Escape(v));
            }
            string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(Path, lines);
        }

        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, object value) { EnsureLoaded(); values[key] = value; Save(); }
        static T Get<T>(string key, T fallback) { EnsureLoaded(); return values.TryGetValue(key, out object v) && v is T t ? t : fallback; }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Get(key, 0);
        public static string GetString(string key) => Get(key, "");

        static string Escape(string s)
        {
            var b = new StringBuilder();
            foreach (char c in s)
                b.Append(c switch { '\\' => "\\\\", '\t' => "\\t", '\n' => "\\n", '\r' => "\\r", _ => c.ToString() });
            return b.ToString();
        }

        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c switch { 't' => '\t', 'n' => '\n', 'r' => '\r', _ => c });
            }
            return b.ToString();
        }
    }
}
