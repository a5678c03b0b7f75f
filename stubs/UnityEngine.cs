// Plain stand-in for the Unity engine: only what is called here. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class ExecuteInEditMode : Attribute
{
}

public class Object
{
    internal static readonly List<GameObject> scene = new();
    internal bool destroyed;

    // As in Unity, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>
    /// Unlike Unity, which skips inactive objects by default, this stub also returns components on
    /// inactive objects.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object => scene.SelectMany(g => g.components).OfType<T>().ToArray();

    /// <summary>
    /// Unity clones every component and child and adds "(Clone)" to the name; this stub copies only
    /// the name and the local transform values.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        var copy = new GameObject(original.name);
        Transform from = original.transform, to = copy.transform;
        (to.localPosition, to.localRotation, to.localScale) = (from.localPosition, from.localRotation, from.localScale);
        return copy;
    }

    public static void DestroyImmediate(GameObject obj)
    {
        obj.transform.SetParent(null);
        obj.Remove();
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();

    public string name;

    public GameObject(string name = null)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf = true;

    /// <summary>
    /// Unity also calls OnEnable or OnDisable here; the stub only sets the flag.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Unity runs Awake on a MonoBehaviour added to an active object; the stub never does.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var script = new T { gameObject = this };
        components.Add(script);
        return script;
    }

    public void SendMessage(string methodName)
    {
        foreach (var script in components.ToArray())
        {
            script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }

    internal void Remove()
    {
        transform.children.ForEach(c => c.gameObject.Remove());
        components.ForEach(c => c.destroyed = true);
        destroyed = true;
        scene.Remove(this);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponentInParent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault() ?? transform.parent?.GetComponentInParent<T>();
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();

    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;

    public Transform parent { get; private set; }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
}

public record struct Quaternion(float x, float y, float z, float w);

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;
    public Vector3 angularVelocity;
}

public class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();
}

public static class PlayerPrefs
{
    private static readonly Dictionary<string, object> values = new();

    public static void DeleteAll() => values.Clear();
}
