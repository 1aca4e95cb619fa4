// Stand-in for the Unity engine: the values, input and application state that the scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public void Normalize()
    {
        float length = Distance(this, new Vector3());
        if (length > 0) this = this * (1 / length);
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float length = Distance(current, target);
        if (length <= maxDistanceDelta) return target;
        return current + (target - current) * (maxDistanceDelta / length);
    }
}

/// <summary>
/// Holds the Euler angles it was made from.
/// </summary>
public struct Quaternion
{
    public Vector3 eulerAngles;

    /// <summary>
    /// Keeps the angles as given, so -45 reads back as -45, whereas Unity's eulerAngles returns
    /// them within 0 to 360, here 315.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;

    public static float Abs(float f) => Math.Abs(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public enum KeyCode { R, LeftControl }

/// <summary>
/// The host sets axes, presses and the mouse; a press is down for the next step only.
/// </summary>
public static class Input
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly HashSet<int> held = new HashSet<int>();
    internal static readonly HashSet<object> down = new HashSet<object>();
    public static Vector3 mousePosition;

    /// <summary>
    /// Returns the set value at once, without the smoothing Unity applies to keyboard axes.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButton(int button) => held.Contains(button);

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    public static void PressButton(string buttonName) => down.Add(buttonName);
    public static void PressKey(KeyCode key) => down.Add(key);

    public static void SetMouseButton(int button, bool hold)
    {
        if (hold) held.Add(button);
        else held.Remove(button);
    }
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct RaycastHit2D
{
    public Vector2 point;
    public Collider2D collider;

    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Application
{
    public static bool isPlaying { get; private set; } = true;
    public static string loadedLevelName { get; internal set; }

    public static void Quit() => isPlaying = false;
}

public class TextAreaAttribute : Attribute
{
    public TextAreaAttribute(int minLines, int maxLines)
    {
    }
}
