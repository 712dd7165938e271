// Stand-in for the Unity engine (not Unity): time, input, saved preferences, resources, scene loading and the
// small value types and components that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }

    /// <summary>
    /// Only Escape exists here; Unity's KeyCode has a value for each key.
    /// </summary>
    public enum KeyCode { Escape }

    public enum TouchPhase { Began }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input {
        public static bool GetKeyUp(KeyCode key) { return Host.keys.Contains(key); }
        public static int touchCount { get { return Host.touches.Count; } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
    }

    /// <summary>Kept in a file: read at first use, written on Save and on Application.Quit.</summary>
    public static class PlayerPrefs {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values {
            get {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t')))
                        values[line[0]] = line[1] == "i" ? int.Parse(line[2]) : line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
                return values;
            }
        }

        internal static void Use(string path) { file = path; values = null; }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T found ? found : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save() {
            File.WriteAllLines(file, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Application {
        public static void Quit() {
            PlayerPrefs.Save();
            Host.quit = true;
        }

        /// <summary>The scene is swapped at the end of this frame; the operation is done from the next.</summary>
        public static AsyncOperation LoadLevelAsync(int index) {
            var operation = new AsyncOperation();
            Host.loads.Add(new KeyValuePair<int, AsyncOperation>(index, operation));
            return operation;
        }
    }

    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
    }

    public static class Resources {
        /// <summary>A text file of that name from Resources/ in the output folder, or null.</summary>
        public static Object Load(string path) {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt(Dot(a - b, a - b)); }
    }

    public struct Quaternion {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        /// <summary>An int from min to max, max excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Screen {
        /// <summary>
        /// Fixed at 800 by 480 here, whereas Unity reports the real window size; NPC.inScreen
        /// checks against these numbers.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public static class RenderSettings {
        public static Color ambientLight = new Color(1f, 1f, 1f);
    }

    public class TextMesh : Component {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>There is no sound device here: nothing is heard.</summary>
        public void Play() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute {
        /// <summary>
        /// The menu name is dropped; in Unity it places the component in the editor's Add Component
        /// menu, which has no effect at run time.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>Nothing is drawn here.</summary>
    public static class GUILayout {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
    }

    /// <summary>There is no Android here: a call is only logged.</summary>
    public class AndroidJavaClass {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) { Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }
}
