// Stand-in for the Unity engine: scene loading, carried out by Engine.Step with the builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    internal static string pending;

    public static void Register(string sceneName, Action build) => builders[sceneName] = build;

    /// <summary>
    /// Takes effect at the next step.
    /// </summary>
    public static void LoadScene(string sceneName) => pending = sceneName;
}
