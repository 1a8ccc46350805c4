// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts, the start
// and the tests use. It is no engine: the start builds the scenes, Engine.Frame runs one frame of one
// fixed 0.02 s step, physics is axis-aligned boxes, and what a screen or speaker would show is
// printed as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal static List<GameObject> dying = new List<GameObject>();

        /// <summary>An object that is null or destroyed is false.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Copies the object with its components' field values and its children.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied in this stub, which throws on a component, unlike
            // Unity, whose Instantiate also takes a component and returns the copy's matching
            // component.
            var go = Copy((GameObject)original, null);
            go.transform.position = position;
            go.transform.rotation = rotation;
            Debug.Log("Instantiate " + go.name + " at " + position);
            Engine.Wake(go);
            return go;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(parent ? original.name : original.name + "(Clone)") { layer = original.layer };
            go.activeSelf = original.activeSelf;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Skip(1))
            {
                // In this stub, a field that refers to an object inside the copied hierarchy still
                // points at the original, unlike Unity, which points such references at the copy.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                go.components.Add(copy);
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, go.transform);
            return go;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Debug.Log("Destroy " + obj.name);
            // Only a GameObject can be destroyed in this stub; a component throws here, unlike
            // Unity, which removes just that component.
            dying.Add((GameObject)obj);
        }

        /// <summary>
        /// This stub sends no OnDisable or OnDestroy message, unlike Unity, which sends them to the
        /// destroyed object's behaviours.
        /// </summary>
        internal static void DestroyNow(GameObject go)
        {
            foreach (var child in go.transform.children.ToList())
                DestroyNow(child.gameObject);
            go.transform.parent = null;
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            GameObject.all.Remove(go);
            MonoBehaviour.invokes.RemoveAll(i => i.behaviour.gameObject == go);
        }

        /// <summary>Keeps the object (or the component's object) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) =>
            (target as GameObject ?? ((Component)target).gameObject).keep = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool keep;
        public int layer;
        /// <summary>A prefab is only copied by Instantiate; it takes no part in the frames.</summary>
        public bool isPrefab;
        public bool activeSelf { get; internal set; } = true;

        /// <summary>Joins the current scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy =>
            activeSelf && !isPrefab && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            Debug.Log("SetActive " + name + " " + value);
            // This stub sends no OnEnable or OnDisable message, unlike Unity; only Awake is sent,
            // on the first activation.
            activeSelf = value;
            Engine.Wake(this);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>A child's position is its parent's position plus its localPosition.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Transform mParent;

        public Transform parent
        {
            get => mParent;
            set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // This stub ignores the parent's rotation and scale, unlike Unity, which applies them
            // to the child's world position.
            get => mParent is null ? localPosition : mParent.position + localPosition;
            set => localPosition = mParent is null ? value : value - mParent.position;
        }

        /// <summary>
        /// This stub searches only direct children by exact name, unlike Unity, which also follows
        /// a path such as "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(t => t.name == n);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so changing it sends no OnEnable or OnDisable message,
        /// unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal bool awoken, started;

        /// <summary>Calls the method when time seconds of scaled time have passed.</summary>
        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.now + time));
        public bool IsInvoking(string methodName) => invokes.Any(i => i.behaviour == this && i.method == methodName);
    }

    /// <summary>Runs the frames, as the engine's player loop would.</summary>
    public static class Engine
    {
        internal static bool building;

        /// <summary>One frame: one fixed step of 0.02 s of scaled time.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            if (SceneManager.pending >= 0)
                SceneManager.Load();
            Time.now += 0.02 * Time.timeScale;
            if (Time.timeScale > 0)
            {
                // This stub runs exactly one FixedUpdate per frame, unlike Unity, which runs as
                // many fixed steps as the elapsed time needs, including none.
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");
            foreach (var i in MonoBehaviour.invokes.Where(i => i.due <= Time.now).OrderBy(i => i.due).ToList())
            {
                MonoBehaviour.invokes.Remove(i);
                Send(i.behaviour, i.method);
            }
            Object.dying.ForEach(Object.DestroyNow);
            Object.dying.Clear();
            Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended)
                .Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
        }

        static void Each(string message)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                    Send(b, message);
                }
        }

        internal static List<T> Live<T>() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Awake runs once, when a behaviour is added or its object first becomes active.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        /// <summary>Message methods are found by name, private ones too.</summary>
        internal static void Send(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>Mass 1, over one 0.02 s step.</summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    /// <summary>An axis-aligned box around its object's position, on its object's layer.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>A collider on the mask's layers that the circle touches, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Engine.Live<Collider2D>())
            {
                Vector3 p = c.transform.position;
                float dx = Math.Max(Math.Abs(point.x - p.x) - c.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - p.y) - c.size.y / 2, 0);
                if ((layerMask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius)
                    return c;
            }
            return null;
        }

        /// <summary>Moves the bodies, sets a falling one down on a solid box it lands on, and
        /// calls OnTriggerEnter2D on a trigger that a body has just begun to overlap.</summary>
        internal static void Step()
        {
            var colliders = Engine.Live<Collider2D>();
            foreach (var body in Engine.Live<Rigidbody2D>())
            {
                var box = body.GetComponent<Collider2D>();
                Vector3 p = body.transform.position;
                body.velocity.y -= 9.81f * body.gravityScale * 0.02f;
                float y = p.y + body.velocity.y * 0.02f;
                if (box && !box.isTrigger)
                    foreach (var c in colliders.Where(c => c != box && !c.isTrigger))
                    {
                        float top = c.transform.position.y + c.size.y / 2, half = box.size.y / 2;
                        if (body.velocity.y <= 0 && p.y - half >= top - 0.001f && y - half <= top
                            && Math.Abs(p.x - c.transform.position.x) < (box.size.x + c.size.x) / 2)
                        {
                            y = top + half;
                            body.velocity.y = 0;
                        }
                    }
                body.transform.position = new Vector3(p.x + body.velocity.x * 0.02f, y, p.z);
                if (!box)
                    continue;
                // This stub sends OnTriggerEnter2D only to the trigger's behaviours, not to the
                // body's, and sends no OnTriggerExit2D or collision messages, unlike Unity.
                foreach (var trigger in colliders.Where(c => c.isTrigger && c != box))
                {
                    if (!trigger.Overlaps(box))
                        touching.Remove((trigger, box));
                    else if (touching.Add((trigger, box)))
                        foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>())
                            Engine.Send(b, "OnTriggerEnter2D", box);
                }
            }
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion { }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>
        /// This stub never returns max, unlike Unity, whose float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed value in this stub, unlike Unity, which gives the real screen width in pixels.
        /// </summary>
        public static int width => 800;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount;
        internal static double now;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The start and the tests set the touches; a touch that began is stationary the
    /// next frame, and one that ended is gone.</summary>
    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>Kept in a file in the working directory, so a second run starts from the first one's save.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.json";
        static Dictionary<string, string> prefs = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            // This stub writes the file on every SetString, unlike Unity, which writes to disk on
            // PlayerPrefs.Save or when the application quits.
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
        public void SetFloat(string name, float value) => values[name] = value;
        /// <summary>
        /// A trigger stays set in this stub until it is overwritten, unlike Unity, which resets it
        /// once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => values[name] = true;
    }

    public class ParticleSystemRenderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("AudioSource.Play " + name);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
    }

    /// <summary>Prints a line, and keeps it for the tests.</summary>
    public static class Debug
    {
        public static List<string> printed = new List<string>();

        public static void Log(object message)
        {
            printed.Add(message.ToString());
            Console.WriteLine($"[{Time.frameCount}] {message}");
        }
    }

    public class SerializeField : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The start registers each scene's builder by its build index.</summary>
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int pending = -1, active = -1;

        /// <summary>The scene is loaded at the start of the next frame.</summary>
        public static void LoadScene(int index) => pending = index;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Removes every object but those kept by DontDestroyOnLoad, then builds the scene;
        /// Awake waits until it is built, as it does for a scene file.</summary>
        internal static void Load()
        {
            active = pending;
            pending = -1;
            Debug.Log("LoadScene " + active);
            foreach (var go in GameObject.all.Where(g => g.transform.parent is null && !g.keep).ToList())
                Object.DestroyNow(go);
            Engine.building = true;
            scenes[active]();
            Engine.building = false;
            foreach (var go in GameObject.all.Where(g => g.transform.parent is null).ToList())
                Engine.Wake(go);
        }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>InitGame imports this namespace and uses nothing in it.</summary>
    public static class Analytics { }
}
