// Stand-in for the Unity engine: game objects and the components the scripts use; no rendering, gravity or dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// A new object joins the loaded scene.
/// </summary>
public class GameObject
{
    public string name, tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

    /// <summary>
    /// The object itself first, then its children depth first in the order they were added.
    /// </summary>
    public T[] GetComponentsInChildren<T>() where T : Component =>
        components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

/// <summary>
/// A child's position is its parent's plus its localPosition; a parent's scale and rotation move
/// no child, so rotation is the local one.
/// </summary>
public class Transform : Component
{
    public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
    public Quaternion localRotation;
    public Transform parent { get; private set; }
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Quaternion rotation
    {
        get => localRotation;
        set => localRotation = value;
    }

    public void SetParent(Transform parent)
    {
        this.parent = parent;
        parent.children.Add(this);
    }
}

public class Camera : Behaviour
{
    public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

    /// <summary>
    /// Orthographic, size 5 on an 800 by 600 screen: the screen's centre is the camera, 60 pixels a unit.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) =>
        transform.position + new Vector3((position.x - 400) / 60, (position.y - 300) / 60, position.z);
}

public class Sprite { }

public class Material { }

public class RuntimeAnimatorController { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Material material;
    public bool flipX;
}

/// <summary>
/// Keeps the parameters it is given; a trigger reads true through GetBool.
/// </summary>
public class Animator : Behaviour
{
    public RuntimeAnimatorController runtimeAnimatorController;
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
    public void SetTrigger(string name) => bools[name] = true;
}

/// <summary>
/// velocity is kept and moves nothing; MovePosition moves the object at once.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;

    public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
}

/// <summary>
/// A box of size centred on its object.
/// </summary>
public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
}

public class LineRenderer : Behaviour
{
    readonly Vector3[] positions = new Vector3[2];

    public void SetPosition(int index, Vector3 position) => positions[index] = position;
    public Vector3 GetPosition(int index) => positions[index];
}

public static class Physics2D
{
    /// <summary>
    /// The nearest active collider on a layer in the mask that the segment crosses, and the point
    /// where the segment enters its box.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        RaycastHit2D nearest = new RaycastHit2D();
        float length = Vector2.Distance(direction, new Vector2()), best = float.MaxValue;
        float dx = direction.x / length, dy = direction.y / length;
        foreach (Collider2D c in Engine.Colliders())
        {
            if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
            float enter = 0, exit = distance;
            Clip(origin.x, dx, c.transform.position.x, c.size.x, ref enter, ref exit);
            Clip(origin.y, dy, c.transform.position.y, c.size.y, ref enter, ref exit);
            if (enter <= exit && enter < best)
            {
                best = enter;
                nearest = new RaycastHit2D { collider = c, point = new Vector2(origin.x + dx * enter, origin.y + dy * enter) };
            }
        }
        return nearest;
    }

    // Narrows the span of the ray to the part that lies within the box on one axis.
    static void Clip(float origin, float dir, float centre, float size, ref float enter, ref float exit)
    {
        float near = (centre - size / 2 - origin) / dir, far = (centre + size / 2 - origin) / dir;
        enter = Math.Max(enter, Math.Min(near, far));
        exit = Math.Min(exit, Math.Max(near, far));
    }
}
