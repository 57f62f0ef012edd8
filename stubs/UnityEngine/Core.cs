// Stand-in for Unity's core services: Time, Input, Screen, Application, PlayerPrefs,
// ScreenCapture, Debug, Resources, ScriptableObject and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static float deltaTime { get; set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        static readonly bool[] now = new bool[2];
        internal static readonly bool[] last = new bool[2];
        static readonly bool[] down = new bool[2];
        static readonly bool[] up = new bool[2];

        public static Vector3 mousePosition { get; private set; }

        internal static void Set(Vector3 position, bool left, bool right)
        {
            mousePosition = position;
            now[0] = left;
            now[1] = right;
        }

        // Down and Up hold only in the frame after the button changed.
        internal static void BeginFrame()
        {
            for (int i = 0; i < 2; i++)
            {
                down[i] = now[i] && !last[i];
                up[i] = !now[i] && last[i];
                last[i] = now[i];
            }
        }

        /// <summary>
        /// Only buttons 0 and 1 are kept, so 2 throws IndexOutOfRangeException here, while Unity
        /// returns the middle button's state.
        /// </summary>
        public static bool GetMouseButton(int button) { return now[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
    }

    internal static class Screen
    {
        /// <summary>
        /// Fixed at 1280x720 in this stub, while Unity reports the real window or display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Settable here so a host can point saves elsewhere; in Unity this property is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-save");

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values()
        {
            if (values == null || loadedFrom != FilePath)
            {
                values = new Dictionary<string, int>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            int v;
            return Values().TryGetValue(key, out v) ? v : 0;
        }

        /// <summary>
        /// Changes stay in memory until Save, and nothing here saves them automatically, while
        /// Unity also writes PlayerPrefs when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values()[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class ScreenCapture
    {
        // A 1x1 white PNG: the screen is not rendered here.
        static readonly byte[] blank = {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x02, 0x00, 0x00, 0x00, 0x90, 0x77, 0x53,
            0xDE, 0x00, 0x00, 0x00, 0x0C, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0xF8, 0xFF, 0xFF, 0x3F,
            0x00, 0x05, 0xFE, 0x02, 0xFE, 0x0D, 0xEF, 0x46, 0xB8, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E,
            0x44, 0xAE, 0x42, 0x60, 0x82 };

        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), blank);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        // A placeholder prefab is a text file in Resources/ beside the program: one component
        // type name a line.
        public static Object Load(string path)
        {
            GameObject prefab;
            if (loaded.TryGetValue(path, out prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            prefab = EngineLoop.MakePrefab(new GameObject(path));
            foreach (string line in File.ReadAllLines(file))
            {
                string typeName = line.Trim();
                if (typeName.Length == 0) continue;
                Type type = typeof(Resources).Assembly.GetType(typeName, true);
                var c = (Component)Activator.CreateInstance(type);
                c.gameObject = prefab;
                prefab.components.Add(c);
            }
            loaded[path] = prefab;
            return prefab;
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenu : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}
