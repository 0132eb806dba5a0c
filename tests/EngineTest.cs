using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts and ends with the engine stand-in unloaded; scenes are built through Make.
public abstract class EngineTest : IDisposable
{
    /// <summary>
    /// Host keeps objects, coroutines and time in static fields, so each test resets them, and
    /// tests in the assembly don't run in parallel.
    /// </summary>
    protected EngineTest() { Host.Reset(); }

    public void Dispose() { Host.Reset(); }

    // An object at a world position under parent, with the given components added.
    protected static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, params Type[] components)
    {
        var go = PlayScene.Add(name, parent, x, y, z);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    // An inactive root to build a scene under, as Unity loads one.
    protected static GameObject Root(string name = "Scene")
    {
        var root = new GameObject(name);
        // While the root is inactive, nothing under it gets Awake or OnEnable until
        // SetActive(true).
        root.SetActive(false);
        return root;
    }

    // The inspector's part: private fields, by name.
    protected static void Set(object target, params object[] pairs)
    {
        // The pairs alternate name and value. Only non-public instance fields are searched; a name
        // that is not found gives null, and setting it then throws.
        for (int i = 0; i < pairs.Length; i += 2)
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, pairs[i + 1]);
    }

    // An animator whose controller has the given states, 1 s each; the first is the default.
    protected static Animator Anim(GameObject go, params string[] states)
    {
        var a = go.AddComponent<Animator>();
        a.runtimeAnimatorController = new RuntimeAnimatorController();
        foreach (var s in states) a.runtimeAnimatorController.AddState(s, 1);
        return a;
    }

    // Each state's clip bears the state's name.
    protected static bool Playing(Animator a, string state) => a.GetCurrentAnimatorClipInfo(0)[0].clip.name == state;
}
