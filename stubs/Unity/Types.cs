// Stand-in for the Unity engine (UnityEngine), which can't be had here: plain values, input,
// time, assets, components and WWW, with only the members src/ and the example host use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    /// <summary>A rotation kept as its Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        /// <summary>
        /// Keeps the angles exactly as given; Unity derives eulerAngles from a stored rotation and
        /// reports each angle in the range 0 to 360, while this stub neither wraps nor normalizes
        /// them, so a small negative pitch stays negative.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color Lerp(Color x, Color y, float t)
        {
            return new Color(Mathf.Lerp(x.r, y.r, t), Mathf.Lerp(x.g, y.g, t), Mathf.Lerp(x.b, y.b, t), Mathf.Lerp(x.a, y.a, t));
        }
        public override string ToString() { return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, where Unity reports the size of the actual screen or window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftControl, RightControl, P, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>The input of the current frame, as the host set it.</summary>
    public static class Input
    {
        internal static Dictionary<string, int> held = new Dictionary<string, int>();
        static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();
        internal static bool mouse0;
        internal static float axisX, axisY;
        internal static Touch[] touches = new Touch[0];

        internal static void BeginFrame()
        {
            before = now;
            now = new HashSet<string>(held.Where(k => k.Value > 0).Select(k => k.Key));
            foreach (string k in now) held[k]--;
        }

        internal static void EndFrame()
        {
            mouse0 = false;
            axisX = axisY = 0;
            touches = new Touch[0];
        }

        public static bool GetKey(KeyCode key) { return now.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return now.Contains(key.ToString()) && !before.Contains(key.ToString()); }
        public static bool GetButtonDown(string button) { return now.Contains(button) && !before.Contains(button); }
        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always read false, unlike Unity, which
        /// reports them too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouse0; }
        public static float GetAxis(string axis) { return axis == "Mouse X" ? axisX : axis == "Mouse Y" ? axisY : 0; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { UnityHost.pendingLevel = name; }
        public static void Quit() { UnityHost.quit = true; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { UnityHost.frameLabels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class TextAsset : Object { public string text = ""; }

    public static class Resources
    {
        /// <summary>Loads from the output's Resources/: a picture as a Texture2D, .json or .txt as a TextAsset.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path) : null;
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".json" || ext == ".txt") return new TextAsset { name = name, text = File.ReadAllText(file) };
            return new Texture2D { name = name };
        }
    }

    public class Material { public Texture mainTexture; }
    public class MeshRenderer : Behaviour { public Material material = new Material(); }
    public class Camera : Behaviour { public float fieldOfView = 60; }
    public class BoxCollider : Behaviour { }
    public class Canvas : Behaviour { }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    /// <summary>A GET, a POST of a form, or a file:// read, run in the background.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] bytes;
        public string url { get; }
        public string error { get; private set; }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://")) { bytes = File.ReadAllBytes(new Uri(url).LocalPath); return; }
                    HttpResponseMessage r = form == null ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
            });
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1 here, where Unity's WWW also reports partial progress while a download runs.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public string text { get { return isDone && bytes != null ? System.Text.Encoding.UTF8.GetString(bytes) : ""; } }
        /// <summary>
        /// This texture only carries the URL as its name and holds no decoded image, while Unity's
        /// WWW decodes the downloaded bytes into pixels.
        /// </summary>
        public Texture2D texture { get { return isDone && error == null && bytes != null ? new Texture2D { name = url } : null; } }
        public void Dispose() { bytes = null; }
    }
}
