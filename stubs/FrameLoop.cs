// Not Unity API: the frame loop that stands in for Unity's player loop. It holds the open scene's
// objects and the scenes that the host hands over, runs Awake, Start, FixedUpdate and Update, and
// keeps the scaled clock on which Invokes and timed Destroys run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class FrameLoop
    {
        public const float deltaTime = 0.02f;

        class Pending
        {
            public double due;
            public Object owner;
            public Action action;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Pending> pending = new List<Pending>();
        static (string name, Action build)[] scenes = new (string, Action)[0];
        static double clock;
        internal static int activeScene;

        public static IReadOnlyList<GameObject> Objects => objects;
        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.values;

        /// <summary>
        /// The scenes in build order, each a name and a method that builds its objects.
        /// </summary>
        public static void SetScenes(params (string name, Action build)[] buildOrder) => scenes = buildOrder;

        internal static void Load(int index)
        {
            foreach (var go in objects.ToList())
                Object.Destroy(go);
            pending.Clear();
            activeScene = index;
            Console.WriteLine("[scene] loads " + scenes[index].name);
            scenes[index].build();
            Awake(objects.Where(go => go.transform.parent == null).ToList());
        }

        internal static int IndexOf(string name) => Array.FindIndex(scenes, s => s.name == name);

        internal static void Awake(List<GameObject> roots)
        {
            foreach (var go in roots.Where(go => go.activeInHierarchy))
            {
                foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken))
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
                Awake(go.transform.children.Select(t => t.gameObject).ToList());
            }
        }

        internal static void After(float seconds, Object owner, Action action)
        {
            pending.Add(new Pending { due = clock + seconds, owner = owner, action = action });
        }

        /// <summary>
        /// Calls the method, private too, when the component has it; an exception is printed.
        /// </summary>
        public static void Call(MonoBehaviour b, string methodName, object value)
        {
            var method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("[error] " + e.InnerException);
            }
        }

        public static void Press(KeyCode key) => Input.held.Add(key);

        /// <summary>
        /// One frame of 0.02 s: FixedUpdate while time runs, Update, then the scaled clock moves on
        /// and what is due runs. Start comes before a script's first FixedUpdate or Update.
        /// </summary>
        public static void Frame()
        {
            if (Time.timeScale > 0)
                Each("FixedUpdate");
            Each("Update");
            clock += deltaTime * Time.timeScale;
            Pending next;
            while ((next = pending.Where(p => p.due <= clock + 1e-6).OrderBy(p => p.due).FirstOrDefault()) != null)
            {
                pending.Remove(next);
                if (next.owner != null)
                    next.action();
            }
            Input.held.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / deltaTime); i++)
                Frame();
        }

        static void Each(string methodName)
        {
            foreach (var b in Scripts().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in Scripts())
                if (b != null && b.gameObject.activeInHierarchy)
                    Call(b, methodName, null);
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
    }
}
