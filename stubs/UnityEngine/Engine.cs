// A plain stand-in for the Unity engine, not Unity: only what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Unlike Unity, removal is immediate rather than after the frame, and passing a Component
    /// throws InvalidCastException instead of destroying it.
    /// </summary>
    public static void Destroy(Object obj) => Host.Remove((GameObject)obj);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
        Copy(original as GameObject, parent, position, rotation) as T;

    static GameObject Copy(GameObject original, Transform parent, Vector3 position, Quaternion rotation)
    {
        // Unlike Unity, the copy keeps the name without "(Clone)", children keep the template's
        // world positions instead of moving with it, and components are shallow copies sharing
        // reference fields.
        var copy = new GameObject(original.name) { layer = original.layer };
        copy.SetActive(original.activeSelf);
        copy.transform.SetParent(parent);
        (copy.transform.position, copy.transform.rotation, copy.transform.localScale) = (position, rotation, original.transform.localScale);
        foreach (var component in original.components.Where(c => c is not Transform))
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, child.position, child.rotation);
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool gone;
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.scene.Add(this);
    }

    internal bool live => !gone && activeSelf && (transform.parent == null || transform.parent.gameObject.live);

    public static GameObject Find(string name) => Host.scene.FirstOrDefault(o => o.live && o.name == name);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name => gameObject.name;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal virtual void Tick(float dt) { }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    internal void Call(string method)
    {
        try
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine($"  ! {GetType().Name}.{method}: {e.InnerException.Message}");
        }
    }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();
    /// <summary>
    /// World values in plain fields: unlike Unity, moving or turning a parent leaves its children
    /// where they are.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation = Quaternion.Euler(0, 0, 0);
    public Vector3 localScale = new(1, 1, 1);

    public Vector3 eulerAngles => rotation.eulerAngles;
    public int childCount => children.Count;

    public Transform parent { get; private set; }

    public void SetParent(Transform p)
    {
        parent?.children.Remove(this);
        (parent = p)?.children.Add(this);
    }

    public Transform Find(string n) => children.Find(c => c.name == n);
    public Transform GetChild(int index) => children[index];

    public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
    public void Translate(Vector3 translation) => position += rotation * translation;

    public void LookAt(Vector3 worldPosition)
    {
        var d = worldPosition - position;
        if (d.magnitude > 0) rotation = Quaternion.Euler(-MathF.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 up => new(0, 1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : default;
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
    public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    // Unity's order: about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

    static Quaternion Axis(float angle, float ax, float ay, float az)
    {
        float half = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(half);
        return new(ax * s, ay * s, az * s, MathF.Cos(half));
    }

    public Vector3 eulerAngles => new(
        Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
        Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
        Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

    static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
        return new(r.x, r.y, r.z);
    }
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI, Deg2Rad = MathF.PI / 180;

    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Cos(float f) => MathF.Cos(f);
    public static float Sin(float f) => MathF.Sin(f);

    // Random gradients on whole-number points, blended smoothly.
    public static float PerlinNoise(float x, float y)
    {
        int i = (int)MathF.Floor(x), j = (int)MathF.Floor(y);
        float Corner(int a, int b)
        {
            uint h = (uint)((i + a) * 374761393 + (j + b) * 668265263);
            h = (h ^ (h >> 13)) * 1274126177;
            float angle = (h ^ (h >> 16)) * (MathF.PI * 2 / uint.MaxValue), dx = x - i - a, dy = y - j - b;
            return (MathF.Cos(angle) * dx + MathF.Sin(angle) * dy) * Fade(dx) * Fade(dy);
        }
        return 0.5f + (Corner(0, 0) + Corner(1, 0) + Corner(0, 1) + Corner(1, 1)) * 0.7f;
    }

    static float Fade(float d)
    {
        float t = 1 - Math.Abs(d);
        return t * t * t * (t * (t * 6 - 15) + 10);
    }

    // A critically damped spring, the short way round.
    public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
    {
        target = current + ((target - current) % 360 + 540) % 360 - 180;
        // Unlike Unity, smoothTime is not clamped to a small minimum, and there is no maximum
        // speed or overshoot check.
        float omega = 2 / smoothTime, dt = Time.deltaTime, change = current - target;
        float push = (currentVelocity + omega * change) * dt, decay = MathF.Exp(-omega * dt);
        currentVelocity = (currentVelocity - omega * push) * decay;
        return target + (change + push) * decay;
    }
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    public static float timeScale = 1, deltaTime;
}

public static class Input
{
    internal static string held = "", down = "";

    public static bool anyKeyDown => down != "";
    /// <summary>
    /// Any substring of the typed keys matches, not one Unity key name.
    /// </summary>
    public static bool GetKeyDown(string name) => down.Contains(name);
    /// <summary>
    /// Only w, a, s and d count, not arrow keys, and any axis but Horizontal reads as vertical.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? Held('d') - Held('a') : Held('w') - Held('s');

    static int Held(char key) => held.Contains(key) ? 1 : 0;
}

public static class LayerMask
{
    static readonly Dictionary<string, int> layers = new();

    /// <summary>
    /// Unity gives -1 for an undefined name; here each new name gets the next number from 1.
    /// </summary>
    public static int NameToLayer(string layerName) => layers.TryAdd(layerName, layers.Count + 1) ? layers.Count : layers[layerName];

    public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
}

public static class Physics
{
    // A collider's box: position ± localScale / 2.
    public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
        Host.scene.Where(o => o.live && (layerMask & 1 << o.layer) != 0).Select(o => o.GetComponent<Collider>()).Where(c => c != null).Where(c =>
        {
            Vector3 d = c.transform.position - center, h = halfExtents + c.transform.localScale / 2;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }).ToArray();
}

public class Collider : Component { }

public class Camera : Behaviour
{
    /// <summary>
    /// Unity picks the camera tagged MainCamera; here the first live object with any Camera wins.
    /// </summary>
    public static Camera main => Host.scene.Where(o => o.live).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public class Light : Behaviour
{
    float brightness;
    public float range;

    // A light is never darker than off.
    public float intensity { get => brightness; set => brightness = Math.Max(0, value); }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    bool paused;
    public AudioClip clip;
    public bool isPlaying;
    public float time;

    public void Play() => (isPlaying, paused, time) = (true, false, 0);
    public void Pause() => (isPlaying, paused) = (false, paused || isPlaying);
    public void UnPause() => (isPlaying, paused) = (isPlaying || paused, false);
    /// <summary>
    /// AudioClip has no length here, so a clip plays until paused; Unity stops at its end unless
    /// looping.
    /// </summary>
    internal override void Tick(float dt) => time += isPlaying ? dt : 0;
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> parameters = new();

    public void SetTrigger(string name) => parameters[name] = true;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
}

// Not Unity's: the scene and its frame loop, which the example drives.
public static class Host
{
    public static readonly List<GameObject> scene = new();

    public static void Clear()
    {
        scene.Clear();
        Time.timeScale = 1;
    }

    // Outside the scene: neither updated nor found, as a prefab is.
    public static void Prefab(GameObject prefab) => Remove(prefab);

    internal static void Remove(GameObject o)
    {
        o.gone = true;
        scene.Remove(o);
        foreach (var child in o.transform.children) Remove(child.gameObject);
    }

    // One frame of dt seconds with keys held, those in down going down.
    public static void Frame(float dt, string held, string down)
    {
        Input.held = held;
        Input.down = down;
        var objects = scene.ToArray();
        foreach (var script in Scripts(objects).Where(s => !s.started))
        {
            script.started = true;
            script.Call("Start");
        }
        Time.deltaTime = dt * Time.timeScale;
        // Unlike Unity, disabled scripts still get Update and disabled components still Tick.
        foreach (var script in Scripts(objects)) script.Call("Update");
        foreach (var component in objects.Where(o => o.live).SelectMany(o => o.components)) component.Tick(dt);
    }

    static IEnumerable<MonoBehaviour> Scripts(GameObject[] objects) => objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>());
}
