// Stand-in for the Unity engine: the frame loop, and the few members that the host (example/ and
// the tests) uses to build scenes and run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An Invoke, an InvokeRepeating (rate 0 or more) or a coroutine waiting for its time.
    /// </summary>
    class Timer
    {
        public MonoBehaviour owner;
        public string method;
        public IEnumerator routine;
        public double due;
        public float rate;
        public int frame;

        /// <summary>
        /// Calls the method, or runs the routine to its next yield; false once it is over.
        /// </summary>
        public bool Run()
        {
            if (routine == null)
            {
                Engine.Call(owner, method);
                due += rate;
                return rate >= 0;
            }
            if (!routine.MoveNext())
            {
                return false;
            }
            due = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            frame = Engine.frame;
            return true;
        }
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static double time;
        internal static int frame;
        internal static string scene;
        internal static string sceneToLoad;
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>
        /// Every object goes, then the builder of that name makes the new scene.
        /// </summary>
        public static void Load(string sceneName)
        {
            objects.Clear();
            timers.Clear();
            touching.Clear();
            scene = sceneName;
            builders[sceneName]();
        }

        /// <summary>
        /// An object outside the scene, that only Instantiate copies.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// The key is down for the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            frame++;
            List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started).ToList();
            fresh.ForEach(b => b.started = true);
            fresh.ForEach(b => Call(b, "Awake"));
            fresh.ForEach(b => Call(b, "Start"));
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            Touch();
            foreach (Timer timer in timers.ToList())
            {
                if (timers.Contains(timer) && timer.due <= time && timer.frame < frame && !timer.Run())
                {
                    timers.Remove(timer);
                }
            }
            keys.Clear();
            objects.RemoveAll(destroyed.Contains);
            timers.RemoveAll(t => destroyed.Contains(t.owner.gameObject));
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                string next = sceneToLoad;
                sceneToLoad = null;
                Load(next);
            }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => o.activeInHierarchy);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// OnTriggerEnter2D on both objects when two colliders' boxes begin to overlap.
        /// </summary>
        static void Touch()
        {
            List<Collider2D> colliders = Live().SelectMany(o => o.GetComponents<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 gap = a.transform.position - b.transform.position;
                    if (Math.Abs(gap.x) < (a.size.x + b.size.x) / 2 && Math.Abs(gap.y) < (a.size.y + b.size.y) / 2)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            a.gameObject.GetComponents<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnTriggerEnter2D", b));
                            b.gameObject.GetComponents<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnTriggerEnter2D", a));
                        }
                    }
                }
            }
            touching = now;
        }

        /// <summary>
        /// Message methods are found by name, private ones too.
        /// </summary>
        internal static void Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
