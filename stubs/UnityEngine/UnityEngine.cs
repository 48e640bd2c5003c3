// A stand-in for the Unity engine: only the members that the scripts in src/ call, plus the few
// that the host in example/ and the tests need. It is not Unity; Engine runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies a prefab, with copies of its components and their field values, into the scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var from = original as GameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            copy.components = from.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform.position = position;
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.dying[(GameObject)obj] = Time.time + t;

        public static T FindObjectOfType<T>() => Engine.Components<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public List<Component> components = new List<Component>();

        // A new object joins the scene; the host takes a prefab back out of it.
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public void Translate(Vector3 t) => position = new Vector3(position.x + t.x, position.y + t.y, position.z + t.z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, d = (float)Math.Sqrt(dx * dx + dy * dy);
            if (d <= maxDistanceDelta) return target;
            return new Vector2(current.x + dx / d * maxDistanceDelta, current.y + dy / d * maxDistanceDelta);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        public static float timeScale = 1, time;
        /// <summary>
        /// A frame here always lasts 1/60 s times timeScale; in Unity, deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode { T, R, P, E, I, UpArrow, DownArrow }
    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1000 here; Unity reports the real screen height.
        /// </summary>
        public static int height = 1000;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for the run; Unity saves PlayerPrefs to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static bool quit;
        /// <summary>
        /// Only sets a flag the host reads; Unity closes the player and ignores the call in the
        /// editor.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // A box of the given size around its object's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D o) =>
            Math.Abs(transform.position.x - o.transform.position.x) < (size.x + o.size.x) / 2 &&
            Math.Abs(transform.position.y - o.transform.position.y) < (size.y + o.size.y) / 2;
    }

    // The engine's part, which the host runs one frame at a time.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static int scene, pending = -1;
        internal static Dictionary<GameObject, float> dying = new Dictionary<GameObject, float>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Action<int> builder;

        // Drops the scene's objects and has the host's builder make the scene of that build index.
        public static void Load(int index, Action<int> build = null)
        {
            builder = build ?? builder;
            objects.Clear();
            dying.Clear();
            touching.Clear();
            scene = index;
            pending = -1;
            builder(index);
        }

        public static void Frame()
        {
            foreach (var b in Components<MonoBehaviour>().ToList())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, "Update");
            }
            var colliders = Components<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Any overlapping pair gets OnTriggerEnter2D once, when the overlap starts;
                    // Unity also needs a trigger collider and a Rigidbody2D on one side.
                    if (!a.Overlaps(b) || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                    a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnTriggerEnter2D", b));
                    b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnTriggerEnter2D", a));
                }
            touching = now;
            foreach (var d in dying.Where(d => d.Value <= Time.time).ToList())
            {
                objects.Remove(d.Key);
                dying.Remove(d.Key);
            }
            Time.time += Time.deltaTime;
            Input.keys.Clear();
            Input.touches = new Touch[0];
            if (pending >= 0) Load(pending);
        }

        // Unity calls the scripts' private messages by name.
        public static void Call(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        public static IEnumerable<T> Components<T>() => objects.SelectMany(g => g.components).OfType<T>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
