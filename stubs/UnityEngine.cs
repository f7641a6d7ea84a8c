// Stand-in for the Unity 4 engine: only what src/ uses, and the small player loop that a host drives
// (Player). Nothing is drawn or played; physics is boxes and rays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new(0, 1, 0);
        internal N.Vector3 numerics => new(x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>
    /// Unity's Color also has an alpha channel a, which this stub leaves out.
    /// </summary>
    public record struct Color(float r, float g, float b)
    {
        public static Color red => new(1, 0, 0);
        public static Color blue => new(0, 0, 1);
        public static Color white => new(1, 1, 1);
        public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##})";
    }

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit { public Collider collider; }

    public class Collision { public Collider collider; }

    public enum KeyCode { Escape, Return }

    public enum RuntimePlatform { Android }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Camera camera => GetComponent<Camera>();
        /// <summary>
        /// Only the flag changes here, whereas Unity also sends OnEnable or OnDisable to the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindWithTag(string tag) => Player.objects.FirstOrDefault(o => o.tag == tag && o.activeSelf);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(string methodName) => Player.Run((IEnumerator)Player.Send(this, methodName));
    }

    public class Transform : Component
    {
        public Vector3 position;
        N.Quaternion rotation = N.Quaternion.Identity;

        const float degree = MathF.PI / 180;
        public void Rotate(float x, float y, float z) => rotation *= N.Quaternion.CreateFromYawPitchRoll(y * degree, x * degree, z * degree);

        public Vector3 TransformDirection(Vector3 v)
        {
            var r = N.Vector3.Transform(v.numerics, rotation);
            return new(r.X, r.Y, r.Z);
        }
    }

    public class Renderer : Component { public Material[] materials; }
    public class SpriteRenderer : Component { public Color color; }
    public class Material { public Color color = Color.white; }
    public class Texture { }
    public class TextMesh : Component { public string text; }
    public class Collider : Component { public Vector3 size = new(1, 1, 1); }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing plays, and isPlaying stays true for good; in Unity it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("AudioSource.Play " + gameObject.name); }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.camera;
        /// <summary>
        /// The screen point is added to the camera position as a world offset, and the ray always
        /// points along +z. Unity instead projects pixel coordinates through the camera's view and
        /// rotation.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point) => new(transform.position + new Vector3(point.x, point.y, 0), new(0, 0, 1));
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = default;
            var o = origin.numerics;
            var d = N.Vector3.Normalize(direction.numerics);
            // Every collider is tested as an axis-aligned box of the given size around its
            // object's position, whereas Unity uses each collider's own shape, rotation and scale.
            foreach (var c in Player.objects.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider>()).Where(c => c != null))
            {
                var centre = c.transform.position.numerics - o;
                var half = c.size.numerics / 2;
                var t1 = (centre - half) / d;
                var t2 = (centre + half) / d;
                var lo = N.Vector3.Min(t1, t2);
                var hi = N.Vector3.Max(t1, t2);
                var near = Math.Max(0, Math.Max(lo.X, Math.Max(lo.Y, lo.Z)));
                var far = Math.Min(hi.X, Math.Min(hi.Y, hi.Z));
                if (near <= far && near <= distance)
                {
                    hit.collider = c;
                    distance = near;
                }
            }
            return hit.collider != null;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// The button argument is ignored, so every button reads the one host flag, whereas Unity
        /// tracks buttons 0, 1 and 2 separately.
        /// </summary>
        public static bool GetMouseButton(int button) => Player.button;
        public static bool GetMouseButtonDown(int button) => Player.button && !Player.lastButton;
        public static bool GetKeyDown(KeyCode key) => Player.key == key && Player.lastKey != key;
        public static bool GetKeyUp(KeyCode key) => Player.lastKey == key && Player.key != key;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Player.frameTime * timeScale;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel;
        internal static int? next;
        public static void LoadLevel(int index) => next = index;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1]))
            : new();

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    // The Java exit-dialog plug-in com.unity.exitdialog.MainActivity: its calls are logged, no dialog shows.
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) => this.className = className;
        public void Call(string methodName) => Debug.Log(className + "." + methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        /// <summary>
        /// The method name is ignored and a new object of the same class name comes back, whereas
        /// Unity calls the named static Java method.
        /// </summary>
        public T CallStatic<T>(string methodName) where T : AndroidJavaObject => (T)new AndroidJavaObject(className);
    }

    // The player loop: the engine's part that a host drives, not Unity API.
    public static class Player
    {
        public static readonly Dictionary<int, Action> levels = new();
        public static readonly List<GameObject> objects = new();
        public static bool button;
        public static KeyCode? key;
        internal static bool lastButton;
        internal static KeyCode? lastKey;
        internal static float frameTime;
        static readonly List<(IEnumerator routine, float wait)> routines = new();

        public static void Frame(float seconds)
        {
            frameTime = seconds;
            foreach (var b in Behaviours().Where(b => !b.started && b.gameObject.activeSelf))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
                foreach (var b in hit.collider.gameObject.components.OfType<MonoBehaviour>()) Send(b, "OnMouseDown");
            foreach (var b in Behaviours().Where(b => b.started && b.gameObject.activeSelf)) Send(b, "Update");
            var running = routines.ToList();
            routines.Clear();
            foreach (var (routine, wait) in running)
                if (wait > Time.deltaTime) routines.Add((routine, wait - Time.deltaTime));
                else Run(routine);
            lastButton = button;
            lastKey = key;
            if (Application.next is int level)
            {
                objects.Clear();
                routines.Clear();
                Application.next = null;
                Application.loadedLevel = level;
                Debug.Log("level " + level);
                levels[level]();
            }
        }

        public static void Collide(GameObject a, GameObject b) =>
            a.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnCollisionEnter", new Collision { collider = b.GetComponent<Collider>() }));

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
        }

        internal static object Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}
