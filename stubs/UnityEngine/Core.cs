// Stand-in for the Unity engine: time, input, screen, application, resources, logging and the
// value types the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        // One frame is 1/30 s, as the game sets Application.targetFrameRate = 30.
        public static readonly float deltaTime = 1f / 30f;
        /// <summary>
        /// Unity's default fixed step is 0.02 s and can be set; here it is one frame.
        /// </summary>
        public static readonly float fixedDeltaTime = 1f / 30f;
        public static float time { get; internal set; }
        /// <summary>
        /// Unity counts wall-clock time here; Host sets it to Time.time, so it advances 1/30 s per
        /// frame whatever real time passes.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only two keys exist, and Escape is 1 here but 27 in Unity, so cast values differ.
        /// </summary>
        None,
        Escape,
    }

    public static class Input
    {
        internal static KeyCode KeyUp;
        internal static bool MouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyUp(KeyCode key)
        {
            return KeyUp == key;
        }

        public static bool GetMouseButtonUp(int button)
        {
            // Only the left button can be reported up; Unity reports any button.
            return button == 0 && MouseUp;
        }

        internal static void Clear()
        {
            KeyUp = KeyCode.None;
            MouseUp = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 unless set; Unity's are read-only and give the real screen.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Throws until Host.DataPath is set, where Unity always gives a path.
                if (Host.DataPath == null) throw new InvalidOperationException("Host.DataPath is not set");
                return Host.DataPath;
            }
        }

        public static int targetFrameRate { get; set; }
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; } = -1;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name)
        {
            Host.PendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            Host.PendingLevel = Host.SceneNames[index];
        }

        public static void OpenURL(string url)
        {
            // Only logged; unlike Unity, nothing opens.
            Console.WriteLine("[OpenURL] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Host.Quit = true;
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
            Console.WriteLine("ERROR " + message);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        // Registered assets first; a ScriptableObject is read from the JSON file of that path in
        // the Resources folder that ships with the game's code.
        public static T Load<T>(string path) where T : Object
        {
            T found = LoadAll<T>(path).FirstOrDefault();
            if (found != null || !typeof(ScriptableObject).IsAssignableFrom(typeof(T))) return found;
            using (Stream json = typeof(Resources).Assembly.GetManifestResourceStream("Resources/" + path + ".json"))
            {
                if (json == null) return null;
                found = (T)JsonSerializer.Deserialize(json, typeof(T), new JsonSerializerOptions { IncludeFields = true });
            }
            found.name = path.Substring(path.LastIndexOf('/') + 1);
            Host.AddResource(path, found);
            return found;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Host.Assets.Where(a => a.Key == path || a.Key.StartsWith(path + "/"))
                .SelectMany(a => a.Value).OfType<T>().ToArray();
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public void Normalize()
        {
            float m = magnitude;
            this = m > 1E-05f ? this / m : zero;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1})", x, y);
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

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color red { get { return new Color(1, 0, 0); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public const float Epsilon = float.Epsilon;

        public static float Lerp(float a, float b, float t)
        {
            t = Math.Max(0f, Math.Min(1f, t));
            return a + (b - a) * t;
        }

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    // Linear between its keys, held flat outside them.
    public class AnimationCurve
    {
        private readonly List<Vector2> _Keys = new List<Vector2>();

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            AnimationCurve curve = new AnimationCurve();
            curve._Keys.Add(new Vector2(timeStart, valueStart));
            curve._Keys.Add(new Vector2(timeEnd, valueEnd));
            return curve;
        }

        public float Evaluate(float time)
        {
            if (_Keys.Count == 0) return 0;
            if (time <= _Keys[0].x) return _Keys[0].y;
            for (int i = 1; i < _Keys.Count; i++)
            {
                Vector2 a = _Keys[i - 1];
                Vector2 b = _Keys[i];
                if (time <= b.x) return Mathf.Lerp(a.y, b.y, (time - a.x) / (b.x - a.x));
            }
            return _Keys[_Keys.Count - 1].y;
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
        /// <summary>
        /// MiddleCenter is 1 here but 4 in Unity.
        /// </summary>
        MiddleCenter,
    }
}
