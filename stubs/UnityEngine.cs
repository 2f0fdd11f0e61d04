// A stand-in for the Unity engine: only the members that src/ and the start call, and a plain
// frame loop (Scene) that runs the scripts' callbacks as the engine does. No physics or rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

// Nothing here rotates, so a rotation carries no value.
public struct Quaternion { }

public enum Space { World, Self }

public class Object
{
    public string name;

    // The object goes at the end of the frame, or t seconds of game time later.
    public static void Destroy(Object obj, float t = 0) => Scene.destroys[(GameObject)obj] = Scene.time + t;

    // A live copy of the original's object with all its components and their field values.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject from = ((Component)(Object)original).gameObject;
        GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (Component c in from.components)
        {
            Component k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        return (T)(Object)(original is Transform ? copy.transform : copy.components.First(c => c.GetType() == original.GetType()));
    }
}

public class GameObject : Object
{
    public Transform transform;
    public string tag = "Untagged";
    internal List<Component> components = new List<Component>();

    // A new object is live at once, and starts on the next frame.
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Scene.objects.Add(this);
    }

    public static GameObject Find(string name) => Scene.objects.FirstOrDefault(o => o.name == name);

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    // The object itself first, then its children.
    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    internal List<Transform> children = new List<Transform>();

    public void Translate(float x, float y, float z, Space relativeTo = Space.Self) =>
        position = new Vector3(position.x + x, position.y + y, position.z + z);

    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class RectTransform : Transform { }

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Camera : Behaviour
{
    public float orthographicSize, aspect;
    public static Camera main => Scene.objects.Select(o => o.GetComponent<Camera>()).First(c => c != null);
}

public class Canvas : Behaviour { }

// Two colliders touch when their square boxes, size wide, overlap.
public class Collider : Component
{
    public float size = 1;
}

public class Sprite : Object { }

public static class Random
{
    static System.Random random = new System.Random();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

    // The maximum is excluded.
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float deltaTime;
}

// The start and the tests set what is held; a key pressed lasts one frame.
public static class Input
{
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    public static HashSet<string> keysDown = new HashSet<string>();

    public static bool GetKeyDown(string name) => keysDown.Contains(name);

    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
}

// The running scene and its frame loop.
public static class Scene
{
    public static List<GameObject> objects = new List<GameObject>();
    internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
    internal static float time;
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    public static void New()
    {
        objects.Clear();
        destroys.Clear();
        touching.Clear();
        time = 0;
        Input.axes.Clear();
        Input.keysDown.Clear();
    }

    // A prefab is not part of the running scene; Instantiate copies it.
    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        objects.Remove(prefab);
        return prefab;
    }

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        List<GameObject> frame = objects.ToList();
        List<MonoBehaviour> scripts = frame.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        List<MonoBehaviour> fresh = scripts.Where(s => !s.started).ToList();
        fresh.ForEach(s => Call(s, "Awake"));
        fresh.ForEach(s => { s.started = true; Call(s, "Start"); });
        scripts.ForEach(s => Call(s, "Update"));

        List<Collider> colliders = frame.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
        HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
        foreach (Collider a in colliders)
        {
            foreach (Collider b in colliders.Skip(colliders.IndexOf(a) + 1))
            {
                Vector3 p = a.transform.position, q = b.transform.position;
                float reach = (a.size + b.size) / 2;
                if (Math.Abs(p.x - q.x) < reach && Math.Abs(p.y - q.y) < reach && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Trigger(a, b);
                    Trigger(b, a);
                }
            }
        }
        touching = now;

        foreach (GameObject o in destroys.Where(d => d.Value <= time).Select(d => d.Key).ToList())
        {
            objects.Remove(o);
            destroys.Remove(o);
        }
        Input.keysDown.Clear();
    }

    static void Trigger(Collider self, Collider other) =>
        self.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter", other));

    // An exception in a callback is logged and the frame goes on.
    static void Call(MonoBehaviour script, string callback, params object[] args)
    {
        try
        {
            script.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
        }
    }
}
