// A plain stand-in for the Unity engine: objects, components, scripts and transforms, with the
// deep copy that Instantiate makes. It is no renderer and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// A deep copy of the object, its components and children, placed in the loaded scene;
    /// references inside the copy to the original's own objects point at the copy's.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copies = new Dictionary<Object, Object>();
        GameObject copy = Copy(original, copies);
        foreach (Object o in copies.Values)
        {
            Remap(o, copies);
        }
        copy.name = original.name + "(Clone)";
        copy.transform.parent = null;
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
    {
        var copy = (GameObject)original.MemberwiseClone();
        copies[original] = copy;
        copy.destroyAt = double.PositiveInfinity;
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        for (int i = 0; i < copy.components.Count; i++)
        {
            copies[original.components[i]] = copy.components[i];
            if (copy.components[i] is MonoBehaviour script)
            {
                script.started = false;
            }
        }
        Engine.objects.Add(copy);
        copy.transform.children = original.transform.children.Select(t => Copy(t.gameObject, copies).transform).ToList();
        return copy;
    }

    static void Remap(object o, Dictionary<Object, Object> copies)
    {
        for (Type t = o.GetType(); t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object value = f.GetValue(o);
                if (value is Object v && copies.TryGetValue(v, out Object copy))
                {
                    f.SetValue(o, copy);
                }
                else if (value is Object[] array)
                {
                    array = (Object[])array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array[i] != null && copies.TryGetValue(array[i], out copy))
                        {
                            array[i] = copy;
                        }
                    }
                    f.SetValue(o, array);
                }
            }
        }
    }

    /// <summary>
    /// Removes the object and its children at the end of the frame in which t seconds of game
    /// time have passed.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0)
    {
        obj.destroyAt = Math.Min(obj.destroyAt, Engine.clock + t);
    }
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    internal List<Component> components = new List<Component>();
    internal double destroyAt = double.PositiveInfinity;

    /// <summary>
    /// A new object in the loaded scene; Engine.Prefab keeps it out.
    /// </summary>
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    internal bool dying => destroyAt <= Engine.clock || (transform.parent != null && transform.parent.gameObject.dying);

    public IEnumerable<Component> Components => components;

    /// <summary>
    /// As in Unity, a RectTransform takes the place of the Transform.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        if (c is Transform && components.Count > 0)
        {
            components[0] = c;
        }
        else
        {
            components.Add(c);
        }
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A live object of the loaded scene, or null.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// This object first, then its children depth first.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        foreach (Transform child in transform.children)
        {
            if (found == null)
            {
                found = child.GetComponentInChildren<T>();
            }
        }
        return found;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    /// <summary>
    /// Runs to the first yield at once; null resumes next frame, WaitForSeconds after that much
    /// game time. It ends with its object.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Run(this, routine);
    }
}

/// <summary>
/// Position and turn relative to the parent, so a child follows it.
/// </summary>
public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();

    /// <summary>
    /// Keeps the local position.
    /// </summary>
    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }
}

/// <summary>
/// The transform of a UI element: its size, and the edges that the scripts pin.
/// </summary>
public class RectTransform : Transform
{
    public Vector2 sizeDelta;
    public Vector2 offsetMin;
    public Vector2 offsetMax;

    public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}
