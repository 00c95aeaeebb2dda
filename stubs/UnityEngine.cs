// Stand-in for the Unity engine (namespace UnityEngine): only the members that the game's scripts
// and the host call, with Unity's semantics where the scripts rely on them. The frame loop that
// drives it is FrameLoop.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed Object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once here: the object is marked destroyed, leaves the scene list
        /// and takes its components and children with it, whereas Unity waits until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                FrameLoop.objects.Remove(go);
                go.transform.parent = null;
                foreach (var c in go.components)
                    c.destroyed = true;
                foreach (var child in go.transform.children.ToList())
                    Destroy(child.gameObject);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            FrameLoop.After(t, obj, () => Destroy(obj));
        }

        /// <summary>
        /// Only a GameObject can be cloned in this stub; Unity's Instantiate also takes a component
        /// and clones its whole object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = Clone((GameObject)original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            FrameLoop.Awake(new List<GameObject> { clone });
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.SetActive(original.activeSelf);
            go.transform.position = original.transform.position;
            go.transform.rotation = original.transform.rotation;
            go.transform.parent = parent;
            foreach (var c in original.components)
            {
                // A shallow copy: a script's references to objects inside the prefab still point
                // at the original, whereas Unity points them at the matching parts of the clone.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour b)
                    b.awoken = b.started = false;
                go.components.Add(copy);
            }
            foreach (var child in original.transform.children)
                Clone(child.gameObject, go.transform);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            FrameLoop.objects.Add(this);
            foreach (var type in components)
                AddComponent(type);
        }

        /// <summary>
        /// Only the flag changes here; Unity also runs Awake on scripts the first time their object
        /// becomes active and calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null && child.gameObject.activeInHierarchy)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            var found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>
        /// A message that no script takes is ignored here, while Unity's default option logs an
        /// error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                FrameLoop.Call(c, methodName, value);
        }

        /// <summary>
        /// Only an exact name matches; Unity's Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Active().FirstOrDefault(go => go.name == name);

        /// <summary>
        /// An unused tag gives null here, while Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Active().FirstOrDefault(go => go.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(go => go.tag == tag).ToArray();

        static IEnumerable<GameObject> Active() => FrameLoop.objects.Where(go => go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs on scaled time; a pending Invoke of a destroyed component never fires.
        public void Invoke(string methodName, float time)
        {
            FrameLoop.After(time, this, () => FrameLoop.Call(this, methodName, null));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform FindChild(string name) => children.FirstOrDefault(t => t.name == name);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        // The default force mode: the force acts over one physics step of 0.02 s.
        public void AddForce(Vector3 force)
        {
            // Velocity changes at once in this stub; Unity applies the force at the next physics
            // step.
            velocity += force * (0.02f / mass);
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void Play()
        {
            Console.WriteLine("[sound] " + name + " plays its sound");
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Console.WriteLine("[animation] " + this.name + " plays " + name);
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees, applied in Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The maximum is excluded; an empty range gives the minimum.
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("[url] opens " + url);

        public static void Quit()
        {
            Console.WriteLine("[app] quits");
            quitting?.Invoke();
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index) => Console.WriteLine("[quality] level " + index);
    }
}
