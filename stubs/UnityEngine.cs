// A plain stand-in for the Unity engine, which cannot run here: only the types and members that the
// scripts call, and what the engine does for them (scene loading, Awake/Start/Update, coroutines,
// active objects). It draws nothing, plays no sound and prints nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's part, not a Unity API: the scenes and prefabs the project gives the engine, the
    /// objects of the loaded scene, and a frame of fixed length.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static double Now;

        /// <summary>
        /// One frame: scaled time passes, Awake for newly active behaviours, Start before the first
        /// Update, Update on enabled behaviours of active objects, then the coroutines that are due.
        /// </summary>
        public static void Frame()
        {
            // OnEnable, OnDisable, FixedUpdate and LateUpdate are never called here, unlike Unity,
            // which calls each in its turn.
            Time.deltaTime = FrameTime * Time.timeScale;
            Now += Time.deltaTime;
            Wake();
            foreach (var b in Running().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Running().ToList())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var c in Coroutines.ToList())
                if (Coroutines.Contains(c) && Now + 1e-6 >= c.until) c.Resume();
        }

        internal static void Wake()
        {
            foreach (var b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects.SelectMany(o => o.components).OfType<MonoBehaviour>();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Behaviours().Where(b => b.enabled && b.gameObject.activeInHierarchy);
        }

        internal static object Call(object target, string method)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m == null ? null : m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// The object and its children go at once here, while Unity destroys them after the current
        /// Update loop. A component passed in is ignored, whereas Unity removes it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject;
            if (go == null) return;
            foreach (var child in Engine.Objects.Where(o => o.transform.parent == go.transform).ToList())
                Destroy(child);
            Engine.Objects.Remove(go);
            Engine.Coroutines.RemoveAll(c => c.owner.gameObject == go);
        }

        public static Object Instantiate(Object original)
        {
            var prefab = original as Prefab;
            // Only a loaded resource can be cloned here, while Unity clones any object, such as a
            // scene's GameObject.
            if (prefab == null) throw new NotSupportedException("only a resource can be instantiated here");
            return prefab.build();
        }
    }

    class Prefab : Object
    {
        internal Func<GameObject> build;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Func<GameObject> build;
            return Engine.Prefabs.TryGetValue(path, out build) ? new Prefab { name = path, build = build } : null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public readonly Transform transform;

        /// <summary>A new object is part of the loaded scene, as in Unity.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here: Awake of a newly active object waits for the next frame and
        /// OnEnable never runs, while Unity calls them during SetActive.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            return GetComponent<T>() ?? Engine.Objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Only objects that are active, with all their parents, are found.</summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Transform parent;
        /// <summary>
        /// A plain world value not tied to the parent: moving a parent leaves its children in place
        /// here, unlike Unity.
        /// </summary>
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the named method at once up to its first yield; the engine resumes it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var c = new Coroutine { owner = this, name = methodName, body = (IEnumerator)Engine.Call(this, methodName) };
            Engine.Coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.Coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator body;
        internal double until;

        internal void Resume()
        {
            bool more = false;
            try { more = body.MoveNext(); }
            finally { if (!more) Engine.Coroutines.Remove(this); }
            var wait = body.Current as WaitForSeconds;
            until = Engine.Now + (wait == null ? 0 : wait.seconds);
        }
    }

    /// <summary>Waits scaled time: while Time.timeScale is 0 it does not end.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>Clears the scene and builds the one of that name, if the project has it.</summary>
        public static void LoadLevel(string name)
        {
            Engine.Objects.Clear();
            Engine.Coroutines.Clear();
            loadedLevelName = name;
            Action build;
            // An unknown name leaves an empty scene here, while Unity reports an error and keeps
            // the current scene. A known scene is built at once.
            if (!Engine.Scenes.TryGetValue(name, out build)) return;
            build();
            Engine.Wake();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, while Unity saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * f, current.y + dy * f, current.z + dz * f);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 1e-10f;
        }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    public class Camera : Behaviour { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, since no clip ends here; in Unity it turns false when a
        /// clip that does not loop finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    public class TerrainData : Object
    {
        public SplatPrototype[] splatPrototypes;
    }

    public class SplatPrototype
    {
        public Texture2D texture;
    }

    // Blank placeholders for the art: only their names.
    public class Material : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>Its value stays within minValue..maxValue.</summary>
    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1f;
        float current;
        public float value
        {
            get { return current; }
            set { current = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
