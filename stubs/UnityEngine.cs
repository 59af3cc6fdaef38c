// Stand-in for the Unity engine, not the engine: only what src/, the example and the tests call,
// with a plain player loop (Engine.Frame) in place of the engine's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;
        // False once destroyed, or for a component once its object is.
        public static implicit operator bool(Object o) => o != null && !o.destroyed && (!(o is Component c) || c.gameObject);
        /// <summary>
        /// Destroy takes effect at once in this stub, while Unity destroys the object only after
        /// the current Update loop.
        /// </summary>
        public static void Destroy(Object o) { o.destroyed = true; Engine.objects.Remove(o as GameObject); }
        public static void DontDestroyOnLoad(Object o) { }
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        /// <summary>
        /// The transform is not added to components, so GetComponent&lt;Transform&gt;() gives null
        /// in this stub, unlike Unity, which returns the object's transform.
        /// </summary>
        public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; Engine.objects.Add(this); }
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        // Calls the method, private too, on each of the object's scripts, as the engine's physics does.
        public void SendMessage(string method, object value) { foreach (var c in components) Engine.Call(c, method, value); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => Tree(gameObject.transform).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        static IEnumerable<Transform> Tree(Transform t) => t.children.Where(c => c.gameObject.activeSelf).SelectMany(Tree).Prepend(t);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// SetParent here only adds the transform to the new parent's list; Unity also removes it
        /// from its old parent.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class Collider : Behaviour { }
    public class AudioSource : Behaviour { }
    public class MeshRenderer : Component { public Material[] materials; }
    public class Material : Object { }
    public class Collision { public GameObject gameObject; }
    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void Invoke(string method, float delay) => Engine.Later(this, delay, () => Engine.Call(this, method, null));
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    public static class Time { public static float deltaTime, timeScale = 1; }
    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(MonoBehaviour owner, float at, Action act)> timers = new List<(MonoBehaviour, float, Action)>();
        static float time;

        // Destroys every object and restarts the clock: an empty scene.
        public static void Clear()
        {
            foreach (var g in objects.ToList()) Object.Destroy(g);
            timers.Clear();
            time = 0;
            Time.timeScale = 1;
        }

        // Plays one frame that took the given real seconds.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            // Awake runs at the start of the next Frame in this stub, while Unity runs it as soon
            // as AddComponent adds a script to an active object.
            foreach (var s in Scripts().Where(s => !s.awoken)) { s.awoken = true; Call(s, "Awake", null); }
            foreach (var s in Scripts().Where(s => !s.started)) { s.started = true; Call(s, "Start", null); }
            foreach (var s in Scripts()) Call(s, "Update", null);
            foreach (var t in timers.Where(t => t.at <= time).ToList()) { timers.Remove(t); if (t.owner) t.act(); }
        }

        static List<MonoBehaviour> Scripts() => objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Later(MonoBehaviour owner, float delay, Action act) => timers.Add((owner, time + delay, act));

        // Runs a coroutine to its next yield; a WaitForSeconds resumes it that much game time later.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) Later(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
        }

        internal static void Call(object target, string method, object arg)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour { public float value; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
