// Stand-in for the Unity engine (namespaces UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement).
// Not Unity: only the members the game's scripts call, kept to the engine rules they rely on, and
// the host class Engine, through which the example program does Unity's part (scenes, frames,
// contacts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example")]

namespace UnityEngine
{
    /// <summary>
    /// The host: scenes in build order (each a builder that makes its objects and sets their
    /// fields, as a scene file does), the objects in creation order, frames and contacts.
    /// </summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quit;
        public static int Loaded { get; private set; } = -1;
        internal static int pending = -1;
        static bool building;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>A pending scene load, then scaled time, Start, Update, coroutines and Invokes.</summary>
        public static void Frame(float seconds)
        {
            if (pending >= 0)
                Load();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var s in Scripts())
                if (Live(s) && !s.started)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            foreach (var s in Scripts())
                if (Live(s) && s.started)
                    Call(s, "Update");
            foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
                if (routines.Remove(r))
                    Safely(() => Step(r.owner, r.routine));
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
                if (invokes.Remove(i))
                    Call(i.owner, i.method);
        }

        /// <summary>A trigger contact: each side's scripts get the other's collider, when both are active and enabled.</summary>
        public static bool Touch(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled)
                return false;
            foreach (var s in a.GetComponents<MonoBehaviour>())
                Call(s, "OnTriggerEnter", cb);
            foreach (var s in b.GetComponents<MonoBehaviour>())
                Call(s, "OnTriggerEnter", ca);
            return true;
        }

        static void Load()
        {
            foreach (var g in Objects.Where(g => !g.kept).ToList())
                Object.Destroy(g);
            Loaded = pending;
            pending = -1;
            int first = Objects.Count;
            building = true;
            Scenes[Loaded].build();
            building = false;
            foreach (var g in Objects.Skip(first).ToList())
                if (g.activeInHierarchy && g.GetComponents<MonoBehaviour>().Any(s => !s.awoken))
                    Wake(g.GetComponents<MonoBehaviour>());
        }

        internal static IEnumerable<GameObject> Active() => Objects.Where(g => g.activeInHierarchy);

        static List<MonoBehaviour> Scripts() => Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;

        /// <summary>Awake once per script, then OnEnable if it is enabled; held back while a scene is being built.</summary>
        internal static void Wake(IEnumerable<MonoBehaviour> scripts)
        {
            if (building)
                return;
            foreach (var s in scripts.ToList())
            {
                if (!s.awoken)
                {
                    s.awoken = true;
                    Call(s, "Awake");
                }
                if (s.enabled)
                    Call(s, "OnEnable");
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Drop(Component c)
        {
            c.destroyed = true;
            routines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        static void Call(MonoBehaviour s, string method, params object[] args)
        {
            if (!s.destroyed)
                Safely(() => s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null));
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                Engine.Objects.Remove(g);
                g.components.ForEach(Engine.Drop);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                Engine.Drop(c);
            }
        }

        public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        /// <summary>Set by the scene builder; an object is active only when its parent is too.</summary>
        public GameObject parent;
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Engine.Wake(GetComponents<MonoBehaviour>());
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour s)
                Engine.Wake(new[] { s });
            return c;
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Awake, OnEnable, Start, Update and OnTriggerEnter are found by name, private or not.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield at once; a WaitForSeconds holds it for that much scaled time.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void Play() => Debug.Log(name + " plays");
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1, time, deltaTime;
    }

    /// <summary>Each value keeps its type: GetInt of a float key and GetFloat of an int key answer the default.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key) is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => values.GetValueOrDefault(key) is float f ? f : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int loadedLevel => Engine.Loaded;

        /// <summary>The load happens at the start of the next frame; the last call wins.</summary>
        public static void LoadLevel(int index) => Engine.pending = index;

        public static void LoadLevel(string name)
        {
            int index = Engine.Scenes.FindIndex(s => s.name == name);
            if (index < 0)
                Debug.LogError("Scene '" + name + "' is not in the build");
            else
                LoadLevel(index);
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit() => Engine.Quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    /// <summary>Holds the listener that the scene wires to it.</summary>
    public class Button : Behaviour
    {
        public Action onClick;
    }
}
