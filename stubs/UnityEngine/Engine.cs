// A stand-in for the Unity engine (Unity can't run here): its player loop, time, input, camera, cursor, log and sound.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>The stand-in's player loop, driven by the start (example/); Unity has no such class.</summary>
public static class Engine
{
    public const float frameTime = 1f / 16;
    public static System.Action<int> buildScene;
    public static readonly List<GameObject> objects = new();
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<KeyCode> held = new(), down = new();
    public static UI.Button selected;
    public static bool quit;
    internal static int scene, pending = -1;
    private static readonly HashSet<MonoBehaviour> started = new();

    public static void Load(int buildIndex)
    {
        objects.Clear();
        started.Clear();
        selected = null;
        scene = buildIndex;
        buildScene(buildIndex);
        foreach (var script in Scripts(false)) Send(script, "Awake");
        StartScripts();
    }

    private static void StartScripts()
    {
        foreach (var script in Scripts(true))
            if (started.Add(script)) Send(script, "Start");
    }

    /// <summary>One frame: Start, OnTriggerStay, Update, then a pending load.</summary>
    public static void Frame()
    {
        StartScripts();
        var boxes = Components<BoxCollider>().ToList();
        foreach (var a in boxes)
            foreach (var b in boxes)
                if (a != b && (a.isTrigger || b.isTrigger) && Overlap(a.transform.position, a.size, b.transform.position, b.size))
                    foreach (var script in a.gameObject.GetComponents<MonoBehaviour>()) Send(script, "OnTriggerStay", b);
        foreach (var script in Scripts(true)) Send(script, "Update");
        down.Clear();
        int next = pending;
        pending = -1;
        if (next >= 0) Load(next);
    }

    /// <summary>Sends a message by name; an exception is logged and the loop goes on, as in Unity.</summary>
    public static void Send(MonoBehaviour script, string message, params object[] args)
    {
        try
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
        }
        catch (TargetInvocationException e)
        {
            System.Console.WriteLine(e.InnerException);
        }
    }

    /// <summary>The components of a type on the scene's active objects.</summary>
    internal static IEnumerable<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

    public static List<MonoBehaviour> Scripts(bool enabledOnly) => Components<MonoBehaviour>().Where(s => s.enabled || !enabledOnly).ToList();

    private static bool Overlap(Vector3 p, Vector3 s, Vector3 q, Vector3 t) =>
        System.Math.Abs(p.x - q.x) < (s.x + t.x) / 2 && System.Math.Abs(p.y - q.y) < (s.y + t.y) / 2 && System.Math.Abs(p.z - q.z) < (s.z + t.z) / 2;
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime => Engine.frameTime * timeScale;
}

public enum KeyCode { Backspace = 8, Return = 13, Escape = 27 }

public static class Input
{
    public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var value) ? value : 0;
    public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
}

/// <summary>An orthographic camera: orthographicSize is half the view's height.</summary>
public class Camera : Behaviour
{
    public float orthographicSize = 5, aspect = 16f / 9;

    public static Camera main => Object.FindObjectOfType<Camera>();

    public Vector3 WorldToViewportPoint(Vector3 position)
    {
        var d = position - transform.position;
        return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
    }
}

public enum CursorLockMode { None, Confined }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine("log: " + message);
}

/// <summary>There is no sound device: a clip played is a line naming it and its volume.</summary>
public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip, float volumeScale) => System.Console.WriteLine($"sound: {clip.name} (volume {volumeScale})");
}
