// Stand-in for the Unity engine: objects, components and transforms. It keeps the state that the
// game's scripts set and read; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies a prefab into the running scene: each component's fields are copied, references to
        /// other objects kept.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy as T;
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj as GameObject);
        }

        public static T FindObjectOfType<T>()
        {
            return Engine.Live().SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    /// <summary>
    /// A child keeps its place beside its parent as the parent moves. No rotation or scale.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + translation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Invoke, InvokeRepeating and coroutines run on scaled time; see Engine.Frame.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Timer { owner = this, method = methodName, due = Engine.time + time, rate = -1, frame = Engine.frame });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Timer { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate, frame = Engine.frame });
        }

        public void CancelInvoke()
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.method != null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        /// <summary>
        /// Runs the routine to its first yield now; the rest goes on in the frames to come.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Timer timer = new Timer { owner = this, routine = routine };
            if (timer.Run())
            {
                Engine.timers.Add(timer);
            }
        }
    }
}
