// Stand-in for the Unity engine: the members the game's scripts call, and Engine, the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    // False for null and for destroyed objects, as in Unity.
    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    /// <summary>
    /// Only the given component is copied, shallowly, onto a new object that holds just a fresh
    /// Transform and that copy. Unity's Instantiate copies the whole GameObject with all its
    /// components and children.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        GameObject copy = new GameObject(original.gameObject.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        T clone = (T)original.MemberwiseClone();
        clone.gameObject = copy;
        copy.components.Add(clone);
        return clone;
    }

    public static void Destroy(Object obj)
    {
        // The object is marked destroyed, and a GameObject leaves the scene at once. Unity delays
        // the actual destruction until after the current frame's Update loop.
        obj.destroyed = true;
        if (obj is GameObject go)
        {
            Engine.scene.Remove(go);
            go.components.ForEach(c => c.destroyed = true);
        }
    }
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public bool activeSelf = true;
    public readonly Transform transform;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();

    public void SendMessage(string methodName, object value)
    {
        components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, methodName, value));
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion rotation;

    public Vector3 position
    {
        // Only the parents' positions are added here. Unity also applies each parent's rotation
        // and scale to the local position.
        get => parent ? parent.position + localPosition : localPosition;
        set => localPosition = parent ? value - parent.position : value;
    }

    public Transform Find(string name) => Engine.scene.FirstOrDefault(g => g.transform.parent == this && g.name == name)?.transform;
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void Invoke(string methodName, float time) => Engine.Step(this, InvokeLater(methodName, time));

    private IEnumerator InvokeLater(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Engine.Call(this, methodName, null);
    }

    public void StartCoroutine(string methodName, object value) => Engine.Step(this, (IEnumerator)Engine.Call(this, methodName, value));
}

public class Collider : Component { }
public class ParticleSystem : Component { }
public class Sprite : Object { }
public class SpriteRenderer : Component { public Sprite sprite; }
public record WaitForSeconds(float seconds);
public class SerializeField : Attribute { }
public class ExecuteInEditMode : Attribute { }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + new Vector3((b.x - a.x) * t, (b.y - a.y) * t, (b.z - a.z) * t);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Quaternion(float x, float y, float z, float w);

public static class Mathf
{
    public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
}

public static class Time
{
    public static float time { get; internal set; }
}

// The host's part: an empty scene, private fields set as a scene file sets them, and frames.
public static class Engine
{
    internal static readonly List<GameObject> scene = new List<GameObject>();
    private static readonly List<(float due, MonoBehaviour owner, IEnumerator routine)> waiting = new();

    public static void LoadEmptyScene()
    {
        scene.Clear();
        waiting.Clear();
        Time.time = 0;
    }

    public static void SetSerializedField(Object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Start once, Update and LateUpdate on active objects, then the Invokes and coroutines due.
    public static void RunFrame(float seconds)
    {
        Time.time += seconds;
        List<MonoBehaviour> behaviours = scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            Call(b, "Start", null);
        }
        behaviours.ForEach(b => Call(b, "Update", null));
        behaviours.ForEach(b => Call(b, "LateUpdate", null));
        // Coroutines resume here, after LateUpdate. In Unity, coroutines waiting on null or
        // WaitForSeconds resume after Update and before LateUpdate.
        foreach (var w in waiting.Where(w => w.due <= Time.time).ToList())
        {
            waiting.Remove(w);
            Step(w.owner, w.routine);
        }
    }

    // Messages are found by name, private ones included, as Unity does.
    internal static object Call(MonoBehaviour b, string methodName, object value)
    {
        MethodInfo m = b ? b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
        return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
    }

    // Runs a coroutine to its next yield, then waits for its WaitForSeconds, else for the next frame.
    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (owner && routine.MoveNext())
        {
            waiting.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
        }
    }
}
