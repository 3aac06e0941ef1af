// Stand-in for the Unity engine (a host program that cannot run here; not this product's code):
// its value types and small services, the members the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            // Components print with default float formatting here, not with the fixed decimal
            // places Unity uses.
            return string.Format("({0}, {1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        internal static Vector3 scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>min inclusive, max exclusive.</summary>
        public static int Range(int min, int max)
        {
            return s_random.Next(min, max);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> s_values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return s_values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }
    }

    /// <summary>
    /// The identifier is the machine name here, not the device identifier Unity reports.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>One id for this machine.</summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    /// <summary>
    /// Reads what the project keeps in src/Resources, as copied beside the program. A prefab is a text
    /// file "path.prefab" naming its object's component types, one a line.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;

            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab = new GameObject(Path.GetFileName(path), true);
                foreach (string line in File.ReadAllLines(file).Where((string line) => line.Trim().Length > 0))
                    prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select((assembly) => assembly.GetType(line.Trim())).First((type) => type != null));
                return prefab as T;
            }

            // Any matching file gives an AudioClip with only a name set, so unlike a clip loaded
            // in Unity it holds no sound data.
            if (typeof(T) == typeof(AudioClip))
                return new AudioClip { name = Path.GetFileName(path) } as T;

            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
        }
    }
}
