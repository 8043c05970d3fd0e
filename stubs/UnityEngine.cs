// Stand-in for the Unity engine, which cannot run here: not the engine, only the part of its API that the game's
// scripts call, computing what they ask of it, and a frame loop (Engine) for the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    static Quaternion Axis(float degrees, float ax, float ay, float az)
    {
        double half = degrees * Math.PI / 360;
        float s = (float)Math.Sin(half);
        return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
    }
    // The engine's order: z first, then x, then y.
    public static Quaternion Euler(Vector3 e) => Axis(e.y, 0, 1, 0) * Axis(e.x, 1, 0, 0) * Axis(e.z, 0, 0, 1);
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
        return new Vector3(p.x, p.y, p.z);
    }
    // Each angle in 0..360.
    public Vector3 eulerAngles => new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1.0, 1.0))),
        Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
    static float Degrees(double radians)
    {
        float d = (float)(radians * 180 / Math.PI);
        return d >= 0 ? d : d + 360 >= 360 ? 0 : d + 360;
    }
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new Color(1, 1, 1, 1);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float MoveTowards(float current, float target, float maxDelta) =>
        Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
}

public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class Object
{
    public virtual string name { get; set; }
    /// <summary>
    /// Only null counts as false in this stub; Unity also treats a destroyed object as false.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;

    // Copies the prefab's objects and components; references inside the prefab point at the copies.
    public static Object Instantiate(Object original)
    {
        Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
        // Only a GameObject can be copied in this stub, unlike Unity, which also copies from a
        // component and returns the copy's component.
        GameObject copy = Copy((GameObject)original, null, copies);
        copy.name = original.name + "(Clone)";
        foreach (Component c in copies.Values.OfType<Component>())
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && copies.ContainsKey(o))
                        f.SetValue(c, copies[o]);
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
    {
        GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
        copies[original] = go;
        copies[original.transform] = go.transform;
        go.transform.localPosition = original.transform.localPosition;
        go.transform.localRotation = original.transform.localRotation;
        go.transform.localScale = original.transform.localScale;
        go.transform.parent = parent;
        foreach (Component c in original.components.Where(c => !(c is Transform)))
        {
            Component copy = c.Copy();
            copy.gameObject = go;
            // Copied scripts get Awake at the start of the next frame here, whereas Unity calls
            // Awake during Instantiate for an active object.
            if (copy is MonoBehaviour b) b.awoken = b.started = false;
            go.components.Add(copy);
            copies[c] = copy;
        }
        foreach (Transform child in original.transform.children.ToList())
            Copy(child.gameObject, go.transform, copies);
        return go;
    }

    public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
}

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true, keep;
    public string tag = "Untagged";
    public Transform transform { get; private set; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        return c;
    }
    /// <summary>
    /// Only an exact name matches in this stub; Unity's Find also takes a path with '/' between
    /// names.
    /// </summary>
    public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

    // Calls the method on every script of the object, with the value where the method takes one.
    public void SendMessage(string methodName, object value = null)
    {
        // A method that no script has is skipped silently here, where Unity by default logs an
        // error for a missing receiver.
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Renderer renderer => GetComponent<Renderer>();
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Copy() => (Component)MemberwiseClone();
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent
    {
        get => parentTransform;
        set
        {
            // Setting the parent keeps the local position, rotation and scale in this stub; Unity
            // keeps the world ones instead.
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }
    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    // Turns in the object's own space.
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    public Vector3 TransformPoint(Vector3 point)
    {
        Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
        return parent == null ? p : parent.TransformPoint(p);
    }
    public Vector3 InverseTransformPoint(Vector3 point)
    {
        Vector3 p = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
        return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.now + time));

    internal void Call(string methodName, object value = null)
    {
        MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            if (m?.GetParameters().Length == 0) m.Invoke(this, null);
            else if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) m.Invoke(this, new[] { value });
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("Exception in " + GetType().Name + "." + methodName + ": " + e.InnerException);
        }
    }
}

public class Renderer : Behaviour { }
public class Collider : Behaviour { }

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
    public bool isTrigger;
}

// Torques and steering are only values here: there is no vehicle physics.
public class WheelCollider : Collider
{
    public float steerAngle, motorTorque, brakeTorque;
}

public class AudioClip : Object
{
    public AudioClip(string name) => this.name = name;
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float pitch = 1, volume = 1;
    public bool loop;
    public bool isPlaying { get; private set; }
    /// <summary>
    /// isPlaying stays true here until Stop, even for a clip that does not loop; in Unity it turns
    /// false when the clip ends.
    /// </summary>
    public void Play()
    {
        isPlaying = true;
        Console.WriteLine("play " + clip?.name);
    }
    public void Stop()
    {
        if (isPlaying) Console.WriteLine("stop " + clip?.name);
        isPlaying = false;
    }
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    // A plain linear mapping: a hundred screen pixels make a world unit.
    public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x / 100, position.y / 100, position.z);
}

public static class Time
{
    public static float timeScale = 1, deltaTime;
    public static int frameCount;
    internal static double now;    // scaled seconds since the start
}

public static class Input
{
    public static Vector3 mousePosition;
    static bool held;
    static int downFrame = -1, upFrame = -1;
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    /// <summary>
    /// Only button 0 exists in this stub; Unity also reads the right and middle buttons.
    /// </summary>
    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetMouseButtonDown(int button) => button == 0 && downFrame == Time.frameCount;
    public static bool GetMouseButtonUp(int button) => button == 0 && upFrame == Time.frameCount;
    /// <summary>
    /// An axis never set reads 0 here, while Unity throws for an axis not set up in its input
    /// settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

    // The host's pointer: a press or release shows in the next frame.
    internal static void SetMouseButton(bool down)
    {
        held = down;
        if (down) downFrame = Time.frameCount + 1;
        else upFrame = Time.frameCount + 1;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values last only for the run in this stub, and only ints; Unity saves them between runs and
    /// also stores floats and strings.
    /// </summary>
    internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static void SetInt(string key, int value) => values[key] = value;
}

public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.Android;
    public static void LoadLevel(string name) => Engine.sceneToLoad = name;
    /// <summary>
    /// Loads just like LoadLevel here and returns nothing, while Unity's loads in the background
    /// and returns an AsyncOperation.
    /// </summary>
    public static void LoadLevelAsync(string name) => Engine.sceneToLoad = name;
    /// <summary>
    /// Only prints the link here; Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("open " + url);
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
}

// The host's frame loop: pending Awake, then Start, then Update of active scripts, due Invokes, trigger messages
// of overlapping box colliders, and the scene load asked for.
public static class Engine
{
    public const float step = 0.02f;
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    internal static readonly List<(MonoBehaviour script, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
    internal static string sceneToLoad;
    static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

    // Takes an object and its children out of the scene, to be copied by Instantiate.
    public static GameObject Prefab(GameObject go)
    {
        GameObject.scene.Remove(go);
        foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        return go;
    }

    static List<T> Live<T>() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
    static bool InScene(Component c) => GameObject.scene.Contains(c.gameObject);

    // Runs one frame; true when it ended in a scene load.
    public static bool Frame()
    {
        Time.frameCount++;
        Time.deltaTime = step * Time.timeScale;
        Time.now += Time.deltaTime;
        List<MonoBehaviour> fresh;
        while ((fresh = Live<MonoBehaviour>().Where(b => !b.awoken).ToList()).Count > 0)
            foreach (MonoBehaviour b in fresh) { b.awoken = true; b.Call("Awake"); }
        foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started)) { b.started = true; b.Call("Start"); }
        foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && b.started)) b.Call("Update");
        foreach (var i in invokes.Where(i => i.time <= Time.now + 1e-6).OrderBy(i => i.time).ToList())
        {
            invokes.Remove(i);
            if (InScene(i.script)) i.script.Call(i.method);
        }
        Triggers();
        if (sceneToLoad == null) return false;
        string name = sceneToLoad;
        sceneToLoad = null;
        GameObject.scene.RemoveAll(g => !g.keep);
        invokes.RemoveAll(i => !InScene(i.script));
        touching.Clear();
        scenes[name]();
        Console.WriteLine("scene " + name);
        return true;
    }

    // A trigger box and a solid box whose world bounds overlap send OnTriggerEnter, then OnTriggerStay each frame,
    // and OnTriggerExit when they part, to the scripts of both objects.
    static void Triggers()
    {
        List<BoxCollider> boxes = Live<BoxCollider>().Where(c => c.enabled).ToList();
        HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
                if (boxes[i].isTrigger != boxes[j].isTrigger && Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
        foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
        foreach (var pair in touching.Where(p => !now.Contains(p) && InScene(p.Item1) && InScene(p.Item2))) Send(pair, "OnTriggerExit");
        touching = now;
    }

    static void Send((BoxCollider a, BoxCollider b) pair, string message)
    {
        pair.a.gameObject.SendMessage(message, pair.b);
        pair.b.gameObject.SendMessage(message, pair.a);
    }

    static bool Overlap(BoxCollider a, BoxCollider b)
    {
        var (amin, amax) = Bounds(a);
        var (bmin, bmax) = Bounds(b);
        return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
    }

    // The world bounds of the box's eight corners.
    static (Vector3, Vector3) Bounds(BoxCollider c)
    {
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
        for (int i = 0; i < 8; i++)
        {
            Vector3 p = c.transform.TransformPoint(c.center + Vector3.Scale(c.size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)));
            min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
            max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
        }
        return (min, max);
    }
}
