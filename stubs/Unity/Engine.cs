// Stand-in for the Unity engine (UnityEngine), which can't be had here: objects, components, the
// life cycle, coroutines and scene loading, with only the members src/ and the example host use.
// UnityHost is the host's side: it registers scene builders, loads scenes and steps frames.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            UnityHost.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (UnityHost.building) return;
            foreach (GameObject go in transform.SelfAndDescendants().Select(t => t.gameObject).ToList())
            {
                if (go.activeInHierarchy) UnityHost.Activate(go); else UnityHost.Deactivate(go);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            UnityHost.SetSerializedDefaults(c);
            components.Add(c);
            if (!UnityHost.building && activeInHierarchy) UnityHost.Activate(this);
            return c;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
        public Component[] GetComponents() { return components.ToArray(); }

        public T GetComponentInChildren<T>() where T : class
        {
            return transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
                .Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Finds an active object by name, or by a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            GameObject go = UnityHost.Find(name);
            return go != null && go.activeInHierarchy ? go : null;
        }

        /// <summary>
        /// With no matching method this stub does nothing, while Unity logs an error by default.
        /// String values are converted to the parameter type here, which Unity does not do.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToList())
            {
                MethodInfo m = c.GetType().GetMethods(UnityHost.AnyInstance).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                m.Invoke(c, ps.Length == 0 ? null : new[] { value is string s ? Convert.ChangeType(s, ps[0].ParameterType) : value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, onEnabled, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this, routine = routine };
            UnityHost.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in UnityHost.coroutines.Where(c => c.routine == routine)) co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in UnityHost.coroutines.Where(c => c.owner == this)) co.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;

        internal void Step()
        {
            if (done) return;
            if (!routine.MoveNext()) { done = true; return; }
            wait = routine.Current;
            frame = UnityHost.frameCount;
            if (wait is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        /// <summary>Whether the coroutine may go on in this phase of the frame.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= resumeAt;
            if (wait is WWW www) return www.isDone;
            return UnityHost.frameCount > frame;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Setting parent keeps localPosition here, so the world position moves. Unity
                // changes the local position so that the world position stays.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Parent rotation and scale are ignored here, while Unity applies them to the world
        /// position.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Finds a child by name or by a path below this one, active or not.</summary>
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// This adds to the Euler angles, while Unity composes a rotation about the axis in local
        /// space. The results can differ once more than one angle is nonzero.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localEulerAngles = localEulerAngles + axis * angle; }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }
    }

    public class RectTransform : Transform { }

    /// <summary>
    /// The host's side of the engine: scene builders, scene loading, the frame loop and the input
    /// of a frame. The example host and the tests drive the code through it.
    /// </summary>
    public static class UnityHost
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Func<float, bool>> tweens = new List<Func<float, bool>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly ConcurrentQueue<string[]> messages = new ConcurrentQueue<string[]>();
        internal static bool building;
        internal static int frameCount;
        internal static string pendingLevel;
        public static bool quit;
        public static List<string> labels = new List<string>();
        internal static List<string> frameLabels = new List<string>();

        public static void Register(string scene, Action builder) { builders[scene] = builder; }

        /// <summary>Drops the loaded scene and builds the named one now.</summary>
        public static void LoadScene(string scene)
        {
            // Objects are dropped after OnDisable with no OnDestroy call, unlike Unity, which
            // calls OnDestroy when it unloads a scene.
            foreach (GameObject go in objects.ToList()) if (go.activeInHierarchy) Deactivate(go);
            objects.Clear();
            coroutines.Clear();
            tweens.Clear();
            pendingLevel = null;
            Application.loadedLevelName = scene;
            Console.WriteLine("[scene] " + scene);
            building = true;
            try { if (builders.TryGetValue(scene, out Action build)) build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList()) if (go.activeInHierarchy) Activate(go);
        }

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>Finds an object of the loaded scene by name or path, active or not.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject go in objects.Where(o => o.name == parts[0]))
            {
                if (parts.Length == 1) return go;
                if (go.transform.parent == null && go.transform.FindChild(parts[1]) is Transform t) return t.gameObject;
            }
            return null;
        }

        /// <summary>A tap on the object's Button, Toggle or Slider; a Slider takes the value.</summary>
        public static bool Click(string path, float value = 0)
        {
            GameObject go = Find(path);
            if (go == null || !go.activeInHierarchy) return false;
            if (go.GetComponent<UI.Button>() is UI.Button b)
            {
                if (!b.enabled) return false;
                b.onClick.Invoke();
            }
            else if (go.GetComponent<UI.Toggle>() is UI.Toggle t)
            {
                foreach (Transform s in go.transform.parent.children)
                    if (s.gameObject.GetComponent<UI.Toggle>() is UI.Toggle o) o.isOn = o == t;
                t.onClick.Invoke();
            }
            else if (go.GetComponent<UI.Slider>() is UI.Slider s)
            {
                s.value = value;
                s.onValueChanged.Invoke();
            }
            else return false;
            return true;
        }

        /// <summary>Holds a key (a KeyCode name, or a button such as Submit) for some frames.</summary>
        public static void Press(string key, int frames = 1) { Input.held[key] = frames; }

        public static void SetMouse(float dx, float dy) { Input.mouse0 = true; Input.axisX = dx; Input.axisY = dy; }

        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        /// <summary>Runs one frame as Unity does.</summary>
        public static void Step(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            while (messages.TryDequeue(out string[] m)) GameObject.Find(m[0])?.SendMessage(m[1], m[2]);
            List<Behaviour> live = Live();
            foreach (Behaviour b in live) if (b.onEnabled && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Live()) if (b.started && b.onEnabled) Call(b, "Update");
            RunCoroutines(false);
            foreach (Func<float, bool> tween in tweens.ToList()) if (!tween(deltaTime)) tweens.Remove(tween);
            foreach (Behaviour b in Live()) if (b.started && b.onEnabled) Call(b, "LateUpdate");
            frameLabels = new List<string>();
            foreach (Behaviour b in Live()) if (b.started && b.onEnabled) Call(b, "OnGUI");
            labels = frameLabels;
            RunCoroutines(true);
            Input.EndFrame();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        static List<Behaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList()) if (co.Ready(endOfFrame)) co.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabled && !b.onEnabled && go.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            foreach (Coroutine co in coroutines.Where(c => c.owner.gameObject == go)) co.done = true;
        }

        static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, AnyInstance, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        /// <summary>Unity's serialisation: public or [SerializeField] strings, arrays and lists start empty.</summary>
        internal static void SetSerializedDefaults(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(UnityHost).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }
    }
}
