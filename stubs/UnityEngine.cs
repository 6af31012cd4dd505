// Stand-in for the part of the Unity engine (UnityEngine) that the scripts in src/ call.
// It is not Unity: objects, components, their lifecycle, coroutines and the few value types work
// as the scripts rely on; nothing is drawn and no sound is played. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Removal happens at once in this stub: OnDisable and OnDestroy run inside the call and
        /// the object is gone on the next line, whereas Unity defers Destroy to the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c && !IsNull(c)) c.gameObject.RemoveComponent(c);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool atEndOfFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A method by name on the most derived class first, private ones included.</summary>
        internal MethodInfo Method(string methodName)
        {
            if (methods.TryGetValue((GetType(), methodName), out MethodInfo found)) return found;
            for (Type t = GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(GetType(), methodName)] = found;
        }

        internal object Call(string methodName)
        {
            MethodInfo m = Method(methodName);
            try { return m?.Invoke(this, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine) => Host.Step(new Coroutine { owner = this, routine = routine });

        public Coroutine StartCoroutine(string methodName) =>
            Host.Step(new Coroutine { owner = this, routine = (IEnumerator)Call(methodName), methodName = methodName });

        public void StopCoroutine(string methodName) =>
            Host.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// World position here is only the sum of the parents' local positions, unlike Unity, which
        /// also applies their rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetAsFirstSibling() { parentTransform?.children.Remove(this); parentTransform?.children.Insert(0, this); }
        public void SetAsLastSibling() { parentTransform?.children.Remove(this); parentTransform?.children.Add(this); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        /// <summary>
        /// Leaves public fields as Unity's serializer does, then calls Awake and, while active, OnEnable.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(component) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(component, "");
                else if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(t));
                else if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)) f.SetValue(component, Activator.CreateInstance(t));
            }
            if (component is MonoBehaviour mb)
            {
                mb.Call("Awake");
                if (!mb.destroyed && activeInHierarchy) mb.Call("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Subtree()));

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            var before = Subtree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            var changed = value ? Subtree().Where(g => g.activeInHierarchy).ToList() : before;
            foreach (MonoBehaviour mb in changed.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!value) Host.coroutines.RemoveAll(c => c.owner == mb);
                mb.Call(value ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>Delivers a message, as a tap's OnMouseDown, to every component that has the method.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) mb.Call(methodName);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (activeInHierarchy) mb.Call("OnDisable");
                mb.Call("OnDestroy");
            }
            c.destroyed = true;
            components.Remove(c);
            Host.coroutines.RemoveAll(r => r.owner == c);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToList()) RemoveComponent(c);
            transform.parent = null;
            destroyed = true;
            Host.objects.Remove(this);
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// Any string works as a tag here and an unknown one gives no objects, unlike Unity, which
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after Play in this stub, whereas Unity's AudioSource clears it when
        /// the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>Loads a text asset from the Resources folder copied beside the program.</summary>
    public static class Resources
    {
        /// <summary>
        /// A missing file makes File.ReadAllText throw here, unlike Unity's Resources.Load, which
        /// returns null; any T other than TextAsset gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object =>
            new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"))) as T;
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        class Logger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger unityLogger { get; } = new Logger();
        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
        public static void LogWarning(object message) => Log("Warning: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and start empty on every run, unlike Unity's PlayerPrefs,
        /// which persist them on disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>Both bounds inclusive.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        /// <summary>The maximum is exclusive.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame counts as exactly one sixtieth of a second here, whatever targetFrameRate
        /// says, while Unity measures the real length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}
