// Stand-in for Unity's value types, time, maths, logging, settings, assets, rendering, audio and
// scene loading (UnityEngine, UnityEngine.SceneManagement), with only the members the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Unlike Unity, whose Vector3.Lerp clamps t to 0..1, this stub extrapolates: t = 2 from
        /// zero to one gives (2, 2, 2).
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color green => new Color(0, 1, 0);
        /// <summary>
        /// Compares every component exactly, while Unity's Color == goes through Vector4 equality,
        /// which allows a tiny difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);

        public override bool Equals(object other)
        {
            return other is Color c && this == c;
        }

        public override int GetHashCode()
        {
            return (r, g, b, a).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
        }
    }

    public static class Time
    {
        public static float deltaTime, time, unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + random.Next(0x1000001) / (float)0x1000000 * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Kept in memory; once a host names a file, loaded from it and written back on each change,
    /// as text with one key=value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values = new Dictionary<string, string>();
            foreach (string line in path != null && File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                int i = line.IndexOf('=');
                if (i > 0)
                {
                    values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }

    public static class Application
    {
        public static string productName { get; set; }
        public static string bundleIdentifier { get; set; }
        public static string version { get; set; }

        /// <summary>
        /// Only logs the address, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The asset at that path under Resources beside the build, whatever its file's extension.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            // Only checks that a matching file exists and returns an empty object carrying its
            // name, unlike Unity, which loads the asset's data.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            return Directory.Exists(dir) && Directory.GetFiles(dir, file + ".*").Length > 0 ? new T { name = file } : null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only logs the clip's name, while Unity plays the clip at that position through a
        /// temporary object.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Audio: " + (clip == null ? "missing clip" : clip.name));
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Logs the trigger instead of setting the Animator parameter as Unity does.
        /// </summary>
        public void SetTrigger(string name)
        {
            Debug.Log(gameObject.name + ": animation " + name);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame: every root not kept by DontDestroyOnLoad ends,
        /// then the builder the host registered for that name makes the new scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}
