// Plain stand-in for the Unity engine, which can't be had here. It holds only the members that the
// scripts, the example and the tests call. Like Unity it finds lifecycle methods by name, runs
// coroutines in scaled time and keeps PlayerPrefs; a screen or speaker is recorded or printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        // Only root objects are kept, as in Unity.
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield at once, as Unity does.
        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Engine.Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Wake(component);
            return component;
        }

        public void SetActive(bool value)
        {
            List<GameObject> before = Tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (GameObject g in Tree().ToList())
            {
                if (g.activeInHierarchy && !before.Contains(g)) g.components.ForEach(Wake);
                if (!g.activeInHierarchy && before.Contains(g)) g.components.ForEach(c => Engine.Call(c, "OnDisable"));
            }
            Engine.Prune();
        }

        /// <summary>
        /// Matches the plain name only; Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A method that no component has is silently skipped, where Unity's default SendMessage
        /// logs an error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName) => components.ToList().ForEach(c => Engine.Call(c, methodName));

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

        static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Engine.Call(c, "Awake"); }
            if (!(c is Behaviour b) || b.enabled) Engine.Call(c, "OnEnable");
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 upDirection = Vector3.up;
        public Vector3 position;
        /// <summary>
        /// Position here is a plain field that a parent does not move, unlike Unity, where a
        /// child's world position follows its parent.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public Vector3 up { get => upDirection; set => upDirection = value.normalized; }
        // Moves in the object's own axes: y along up, x along the right of it.
        public void Translate(Vector3 translation) =>
            position = position + new Vector3(upDirection.y, -upDirection.x, 0) * translation.x + upDirection * translation.y;
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public struct Vector2 { public static Vector2 zero => new Vector2(); }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    // Kept in PlayerPrefs.txt in the working folder, so the values last from run to run.
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();
        public static int GetInt(string key) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static float GetFloat(string key) =>
            Prefs.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        static void Set(string key, string value) { Prefs[key] = value; Save(); }
        static void Save() => System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "\t" + p.Value));
    }

    public enum KeyCode { Tab, Escape }
    public enum CursorMode { Auto }

    public static class Input { public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key); }

    public static class Time { public static float deltaTime, timeScale = 1, timeSinceLevelLoad; }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Reads Resources/ beside the program; gives null for what is not there.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // Any type other than TextAsset is loaded as a Sprite, so Load<AudioClip> gives null,
            // where Unity would load the clip.
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = System.IO.File.ReadAllText(file) } : new Sprite();
            asset.name = path;
            return asset as T;
        }
    }

    public static class Cursor
    {
        public static Texture2D current; // what the screen shows
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            current = texture;
            Console.WriteLine("[cursor] " + texture?.name);
        }
    }

    public static class Application
    {
        public static Action quitting;
        /// <summary>
        /// Quit itself ends nothing; only a quitting handler can. Unity's player closes after
        /// raising quitting.
        /// </summary>
        public static void Quit() { Console.WriteLine("[quit]"); quitting?.Invoke(); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"[gizmo] sphere {center} radius {radius} {color}");
        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"[gizmo] wire sphere {center} radius {radius} {color}");
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"[gizmo] line {from} to {to} {color}");
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// Only marks and prints the sound. isPlaying never returns to false, unlike Unity, where
        /// it drops when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Console.WriteLine($"[sound] {gameObject.name} plays {clip?.name}"); }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class TextAsset : Object { public string text; }
    public class CircleCollider2D : Behaviour { }
    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    // What Unity keeps to itself: the frame loop, the keyboard and the scene's objects.
    public static class Engine
    {
        internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public double resumeAt; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now; // scaled time

        // Plays frames of 0.02 s.
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++) Frame();
        }

        public static void ReleaseKey(KeyCode key) => released.Add(key);

        public static void UnloadScene()
        {
            foreach (GameObject g in objects.Where(g => !Root(g).kept).ToList()) Destroy(g);
            Time.timeSinceLevelLoad = 0;
        }

        public static void Reset()
        {
            objects.ToList().ForEach(Destroy);
            coroutines.Clear();
            released.Clear();
            Time.timeScale = 1;
            Time.timeSinceLevelLoad = 0;
            now = 0;
            Cursor.current = null;
            Application.quitting = null;
            Steamworks.SteamUserStats.Clear();
        }

        static void Frame()
        {
            keysUp = released;
            released = new HashSet<KeyCode>();
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            now += Time.deltaTime;
            List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => b.enabled && !b.started)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once in every frame, even at time scale 0. Unity runs it
            // zero or more times a frame on its own fixed step, and not at all while time is
            // stopped.
            foreach (string method in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in live) if (b.enabled && b.started && b && b.gameObject.activeInHierarchy) Call(b, method);
            foreach (Coroutine c in coroutines.ToList()) if (coroutines.Contains(c) && now + 1e-4 >= c.resumeAt) Step(c);
            keysUp.Clear();
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.resumeAt = now + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
        }

        // Coroutines stop when their object goes inactive or is destroyed.
        internal static void Prune() => coroutines.RemoveAll(c => !c.owner || !c.owner.gameObject.activeInHierarchy);

        internal static void Call(Component target, string name)
        {
            if (!methods.TryGetValue((target.GetType(), name), out MethodInfo method))
                methods[(target.GetType(), name)] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        static void Destroy(GameObject g)
        {
            // Destroying here calls no OnDisable or OnDestroy and takes effect at once. Unity
            // calls both and destroys at the end of the frame.
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
            Prune();
        }
    }
}
