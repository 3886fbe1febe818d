// Stand-in for the engine's services: Time, Screen, Application, PlayerPrefs (kept in memory),
// Input (set by the host through Engine), Resources, QualitySettings, SystemInfo (a plain stand-in
// device) and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The scene loads at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
        }

        public static void LoadLevel(string name)
        {
            int index = Array.IndexOf(Engine.scenes, name);
            if (index < 0)
            {
                Console.WriteLine("Error: scene " + name + " is not in the build list");
                return;
            }
            LoadLevel(index);
        }
    }

    /// <summary>
    /// A missing key reads as 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode
    {
        D,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary
    }

    public struct Touch
    {
        public TouchPhase phase;
        public int tapCount;
        public Vector2 deltaPosition;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static float GetAxis(string axis)
        {
            return axes.TryGetValue(axis, out float value) ? value : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    /// <summary>
    /// Finds a file of that name in the Resources folder beside the program: a .guiskin gives a
    /// GUISkin, an image a Texture2D. A missing file, or one of another type, gives null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path, Type type = null)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            // Each call makes a new asset, so two loads of one path give different objects,
            // whereas Unity returns the same loaded asset. The file is matched by name only and
            // its contents are never read.
            Object asset = Path.GetExtension(file) == ".guiskin" ? new GUISkin() : new Texture2D();
            asset.name = path;
            return type == null || type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class QualitySettings
    {
        public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int level = 3;

        public static int GetQualityLevel() { return level; }
        public static void IncreaseLevel() { level = Math.Min(level + 1, names.Length - 1); }
        public static void DecreaseLevel() { level = Math.Max(level - 1, 0); }
    }

    public static class SystemInfo
    {
        public static string graphicsDeviceName = "Stand-in device";
        public static int graphicsMemorySize = 0;
        public static string graphicsDeviceVersion = "No renderer";
        public static string graphicsDeviceVendor = "None";
        public static bool supportsShadows = false;
        public static bool supportsImageEffects = false;
        public static bool supportsRenderTextures = false;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// This draws nothing. In Unity the line appears in the Scene view, and in the Game view
        /// when gizmos are on.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
