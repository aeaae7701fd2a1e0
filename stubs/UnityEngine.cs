// Stand-in for the Unity engine, which is not to be had here: only what the game's scripts call,
// each doing what the engine does, plus the host's part (Engine: running frames, unloading a
// scene). It draws nothing: there is no renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a ? a : null, b ? b : null);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T Instantiate<T>(T original) where T : Object
    {
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        var map = new Dictionary<Object, Object>();
        GameObject copy = Copy(source, map);
        foreach (var pair in map.Where(p => p.Key is Component))
            foreach (FieldInfo f in Engine.Serialized(pair.Key.GetType()))
            {
                object v = f.GetValue(pair.Key);
                // UnityEvent fields on the copy start with no listeners here, whereas Unity's
                // Instantiate keeps listeners set in the Inspector.
                if (v is Object o && map.ContainsKey(o)) v = map[o];
                else if (v is UnityEventBase) v = Activator.CreateInstance(v.GetType());
                f.SetValue(pair.Value, v);
            }
        copy.name += "(Clone)";
        copy.transform.position = source.transform.position;
        copy.Changed(new List<GameObject>());
        return (T)map[original];
    }

    static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
        map[source] = copy;
        foreach (Component c in source.components)
            map[c] = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
        foreach (Transform child in source.transform.children)
            Copy(child.gameObject, map).transform.SetParent(copy.transform);
        return copy;
    }

    public static void Destroy(Object o) => Engine.doomed.Add(o);

    public static void DestroyImmediate(Object o)
    {
        if (!o) return;
        if (o is GameObject g)
        {
            if (g.activeInHierarchy) g.SetActive(false);
            g.transform.parent?.children.Remove(g.transform);
            foreach (GameObject d in g.Tree(true).ToList())
            {
                d.destroyed = true;
                Engine.all.Remove(d);
                d.components.ForEach(c => c.destroyed = true);
            }
            return;
        }
        var component = (Component)o;
        if (component.gameObject.activeInHierarchy) component.Enable(false);
        component.gameObject.components.Remove(component);
        component.destroyed = true;
    }

    /// <summary>
    /// Matches come in the order the objects were created; Unity promises no order for
    /// FindObjectsOfType.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    public Transform transform { get; }
    public bool activeSelf { get; internal set; } = true;
    public GameObject gameObject => this;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)Attach(new Transform());
        Engine.all.Add(this);
    }

    internal Component Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    // A new component's null serialized fields are filled as the engine's serializer does.
    public T AddComponent<T>() where T : Component, new()
    {
        T c = (T)Attach(new T());
        foreach (FieldInfo f in Engine.Serialized(typeof(T)).Where(f => f.GetValue(c) == null))
            if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            else if (f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
        if (activeInHierarchy) c.Enable(true);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        List<GameObject> was = Tree(false).ToList();
        activeSelf = value;
        Changed(was);
    }

    // Sends Awake, OnEnable or OnDisable through the tree when it went on or off.
    internal void Changed(List<GameObject> was)
    {
        if (was.Count > 0 == activeInHierarchy) return;
        foreach (GameObject g in was.Count > 0 ? was : Tree(false).ToList())
            foreach (Component c in g.components.ToArray())
                c.Enable(was.Count == 0);
    }

    internal IEnumerable<GameObject> Tree(bool inactive)
    {
        if (!inactive && !activeInHierarchy) yield break;
        yield return this;
        foreach (Transform child in transform.children.ToArray())
            foreach (GameObject g in child.gameObject.Tree(inactive)) yield return g;
    }

    /// <summary>
    /// Only an exact name matches here; Unity's GameObject.Find also takes a path with '/' through
    /// the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Engine.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    internal bool awoken, started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => gameObject.Tree(false).SelectMany(g => g.components.OfType<T>()).ToArray();

    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; t; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (t.gameObject.activeInHierarchy && c != null) return c;
        }
        return default;
    }

    // The engine calls a script's messages by name.
    internal void Send(string message, object arg = null)
    {
        MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length > 0 ? new[] { arg } : null, null);
    }

    internal void Enable(bool on)
    {
        if (on && !awoken)
        {
            awoken = true;
            Send("Awake");
        }
        if (awoken && (!(this is Behaviour b) || b.enabled)) Send(on ? "OnEnable" : "OnDisable");
    }
}

public class Behaviour : Component
{
    [SerializeField] bool m_Enabled = true;

    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (awoken && gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
        }
    }

    public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Vector3 localPosition;
    internal List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public Transform root => parent ? parent.root : this;
    // The stand-in has no rotation.
    public Vector3 right => Vector3.right;

    /// <summary>
    /// Parents add only their position here; Unity also applies each parent's scale.
    /// </summary>
    public Vector3 position
    {
        get => parent ? parent.position + localPosition : localPosition;
        set => localPosition = parent ? value - parent.position : value;
    }

    public void SetParent(Transform p)
    {
        List<GameObject> was = gameObject.Tree(false).ToList();
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
        position = world;
        gameObject.Changed(was);
    }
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

    public static Vector3 right => new Vector3(1, 0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) =>
        Distance(current, target) <= maxDistanceDelta ? target : current + (target - current).normalized * maxDistanceDelta;

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Ray
{
    Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }

    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color green => new Color(0, 1, 0, 1);
    public static Color red => new Color(1, 0, 0, 1);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Random
{
    static System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Gizmos
{
    public static Color color;
    /// <summary>
    /// Draws nothing here; in Unity the sphere shows in the Scene view while gizmos are drawn.
    /// </summary>
    public static void DrawWireSphere(Vector3 center, float radius) { }
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute { }

public static class Time
{
    // Scaled time: it stands still while timeScale is 0.
    public static float time, deltaTime, timeScale = 1;
}

public static class Input
{
    internal static bool click;
    /// <summary>
    /// Only the left button can be down here, and only in a frame run as a click; Unity reports
    /// every mouse button.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && click;
}

// Kept in a file beside the program, so that a second start sees them.
public static class PlayerPrefs
{
    static string file => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

    static Dictionary<string, int> Read() => File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;

    /// <summary>
    /// The file is rewritten at every call here; Unity writes preferences to disk on
    /// PlayerPrefs.Save or when the application quits.
    /// </summary>
    public static void SetInt(string key, int value)
    {
        Dictionary<string, int> prefs = Read();
        prefs[key] = value;
        File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Resources
{
    internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    // The host's part: a prefab of the scene that the code loads by path.
    public static void Register(string path, GameObject prefab) => prefabs[path] = prefab;

    // A TextAsset is read from the Resources folder beside the program.
    public static T Load<T>(string path) where T : Object
    {
        if (typeof(T) == typeof(TextAsset))
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
        return prefabs.TryGetValue(path, out GameObject g) ? g as T ?? g.GetComponent<T>() : null;
    }
}

public class TextAsset : Object
{
    public string text;
}

public class Sprite : Object { }

public class AudioSource : Behaviour
{
    /// <summary>
    /// A new source counts as playing at once, with no clip and no Play call; in Unity, isPlaying
    /// is true only while a clip actually plays.
    /// </summary>
    bool playing = true;
    public bool isPlaying => playing && isActiveAndEnabled;
    public void Play() => playing = true;
    public void Stop() => playing = false;
}

public class Collider : Component
{
    public bool isTrigger;
}

public class SphereCollider : Collider
{
    public float radius = 0.5f;
}

// The host's part: it runs frames of a fixed step and unloads a scene before the next.
public static class Engine
{
    public const float step = 0.1f;
    internal static List<GameObject> all = new List<GameObject>();
    internal static List<Object> doomed = new List<Object>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    internal static IEnumerable<FieldInfo> Serialized(Type type)
    {
        for (Type t = type; t != typeof(Object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
                    yield return f;
    }

    public static void Frame(bool click = false)
    {
        Input.click = click;
        Time.deltaTime = step * Time.timeScale;
        Time.time += Time.deltaTime;
        Physics();
        List<MonoBehaviour> fresh;
        while ((fresh = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started).ToList()).Count > 0)
            foreach (MonoBehaviour b in fresh.Where(b => b.isActiveAndEnabled && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            if (b && b.isActiveAndEnabled) b.Send("Update");
        Input.click = false;
        while (doomed.Count > 0)
        {
            Object o = doomed[0];
            doomed.RemoveAt(0);
            Object.DestroyImmediate(o);
        }
    }

    // Sphere colliders that overlap, one of them a trigger, tell both objects' scripts.
    static void Physics()
    {
        // Unlike Unity, trigger messages come here with no Rigidbody on either object, and only
        // sphere colliders take part.
        SphereCollider[] colliders = Object.FindObjectsOfType<SphereCollider>();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Length; i++)
            for (int j = i + 1; j < colliders.Length; j++)
            {
                SphereCollider a = colliders[i], b = colliders[j];
                if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                    && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    now.Add((a, b));
            }
        foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
        foreach (var p in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            Touch(p, "OnTriggerExit");
        touching = now;
    }

    static void Touch((Collider a, Collider b) p, string message)
    {
        foreach (MonoBehaviour m in p.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) m.Send(message, p.b);
        foreach (MonoBehaviour m in p.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) m.Send(message, p.a);
    }

    public static void Unload()
    {
        foreach (GameObject g in all.Where(g => !g.transform.parent).ToList()) Object.DestroyImmediate(g);
        doomed.Clear();
        touching.Clear();
        Resources.prefabs.Clear();
        Time.time = 0;
        Time.timeScale = 1;
    }
}
