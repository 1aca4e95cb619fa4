// Stand-in for the Unity engine: the host side that holds the loaded scene and runs its frames and contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    /// <summary>
    /// One frame: a pending scene load, Start before a behaviour's first Update, the contacts that
    /// began or ended, then Update; the presses of this frame are cleared after it.
    /// </summary>
    public static void Step(float deltaTime)
    {
        if (SceneManager.pending != null)
        {
            objects.Clear();
            touching.Clear();
            Application.loadedLevelName = SceneManager.pending;
            SceneManager.pending = null;
            SceneManager.builders[Application.loadedLevelName]();
        }
        Time.deltaTime = deltaTime;
        Each(Begin);
        Contacts();
        Each(b =>
        {
            Begin(b);
            Call(b, "Update");
        });
        Input.down.Clear();
    }

    static void Each(Action<MonoBehaviour> run)
    {
        foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
        {
            if (b.enabled && b.gameObject.activeInHierarchy) run(b);
        }
    }

    static void Begin(MonoBehaviour b)
    {
        if (b.started) return;
        b.started = true;
        Call(b, "Start");
    }

    static void Call(MonoBehaviour b, string name, params object[] args)
    {
        MethodInfo method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
    }

    internal static List<Collider2D> Colliders() =>
        objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();

    static void Contacts()
    {
        List<Collider2D> colliders = Colliders();
        HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                if (Touch(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
            }
        }
        foreach ((Collider2D, Collider2D) pair in now.Except(touching)) Send(pair, "Enter");
        foreach ((Collider2D, Collider2D) pair in touching.Except(now)) Send(pair, "Exit");
        touching = now;
    }

    // Overlapping boxes of two bodies, one of which has a Rigidbody2D on it or a parent.
    static bool Touch(Collider2D a, Collider2D b)
    {
        Vector3 pa = a.transform.position, pb = b.transform.position;
        return Root(a.transform) != Root(b.transform) && (HasBody(a.transform) || HasBody(b.transform))
            && Mathf.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Mathf.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
    }

    static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

    static bool HasBody(Transform t) => t != null && (t.GetComponent<Rigidbody2D>() != null || HasBody(t.parent));

    static void Send((Collider2D a, Collider2D b) pair, string phase)
    {
        // Both kinds of message pass the other Collider2D, whereas Unity passes a Collision2D to
        // the OnCollision ones.
        string name = (pair.a.isTrigger || pair.b.isTrigger ? "OnTrigger" : "OnCollision") + phase + "2D";
        foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>()) Call(m, name, pair.b);
        foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>()) Call(m, name, pair.a);
    }
}
