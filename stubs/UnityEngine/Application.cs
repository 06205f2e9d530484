// Stand-in for Unity's application services (UnityEngine): Application (scene loading, quit,
// persistentDataPath), Time stepped by the engine loop, Resources, PlayerPrefs kept in a file,
// Input's back key, Debug to stdout, and the device facts Screen, SystemInfo and quality settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }

        public static void Quit()
        {
            if (Engine.quitting) return;
            Engine.quitting = true;
            foreach (GameObject go in Engine.LiveObjects()) Engine.SendMessage(go, "OnApplicationQuit", null);
            // Then every object is destroyed (OnDisable, OnDestroy), as when Unity's player ends.
            foreach (GameObject go in Engine.roots.ToArray()) Engine.DestroyNow(go);
        }

        /// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH, else save/ under the working directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Time
    {
        static float m_timeScale = 1, m_deltaTime, m_unscaledDeltaTime;
        internal static bool inFixedStep;

        /// <summary>
        /// Inside FixedUpdate this stays the frame's time, unlike Unity, which gives the fixed-step
        /// time there.
        /// </summary>
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale { get { return m_timeScale; } set { m_timeScale = Math.Max(0, value); } }
        /// <summary>Inside FixedUpdate this is the fixed step, as in Unity.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : m_deltaTime; } }
        /// <summary>
        /// This is the plain deltaTime, unlike Unity's, which is smoothed over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get { return m_unscaledDeltaTime; } }

        internal static void BeginFrame(float frame)
        {
            frameCount++;
            m_unscaledDeltaTime = frame;
            unscaledTime += frame;
            m_deltaTime = frame * m_timeScale;
            time += m_deltaTime;
        }

        internal static void Reset()
        {
            time = unscaledTime = m_deltaTime = 0;
            frameCount = 0;
            m_timeScale = 1;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }

    public static class Resources
    {
        /// <summary>The asset the host registered under this path, or null.</summary>
        public static Object Load(string path)
        {
            Object o;
            return Engine.resources.TryGetValue(path, out o) ? o : null;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (values != null && path == file) return values;
                file = path;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in values) lines.Add(p.Key + "\t" + p.Value);
            // Each set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or quit.
            File.WriteAllLines(file, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string s;
            int v;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "")
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>The host's key press: GetKeyDown answers true during the next frame.</summary>
        public static void PressKey(KeyCode key) { pending.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void BeginFrame() { down.UnionWith(pending); pending.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { pending.Clear(); down.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, unlike Unity's, which reports the actual display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed figures, unlike Unity's, which are read from the device.
        /// </summary>
        public static int systemMemorySize = 2048;
        public static int graphicsMemorySize = 512;
    }

    public enum BlendWeights { OneBone = 1, TwoBones = 2 }

    public static class QualitySettings
    {
        /// <summary>
        /// Plain fields, so setting them changes nothing here, unlike Unity, where they change how
        /// the scene renders.
        /// </summary>
        public static int masterTextureLimit;
        public static int antiAliasing;
        public static BlendWeights blendWeights;
    }

    public class Shader : Object
    {
        public static int globalMaximumLOD;
    }
}
