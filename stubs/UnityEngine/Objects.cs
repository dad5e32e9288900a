// A stand-in for the Unity engine (Unity can't run here): its objects, components and maths, under Unity's names.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>().FirstOrDefault();
}

public class GameObject : Object
{
    /// <summary>
    /// Any string is accepted as a tag here; Unity throws when a tag not defined in the project is
    /// set.
    /// </summary>
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    private readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Awake is not run here; Unity runs it at once when a component is added to an active object,
    /// while this stub sends Awake only in Engine.Load.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

    public static GameObject[] FindGameObjectsWithTag(string tag) =>
        Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

/// <summary>Position and angle are kept relative to the parent, which adds its position (not its turn).</summary>
public class Transform : Component
{
    private Transform parentTransform;
    private readonly List<Transform> children = new();
    private Vector3 localPosition;
    private float angle;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
        }
    }

    public Transform GetChild(int index) => children[index];

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Vector3 eulerAngles
    {
        get => new Vector3(0, 0, angle);
        set => angle = (value.z % 360 + 360) % 360;
    }

    public void Translate(float x, float y, float z)
    {
        float cos = System.MathF.Cos(angle * System.MathF.PI / 180), sin = System.MathF.Sin(angle * System.MathF.PI / 180);
        localPosition = localPosition + new Vector3(x * cos - y * sin, x * sin + y * cos, z);
    }

    public void Rotate(float x, float y, float z) => eulerAngles = new Vector3(0, 0, angle + z);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static float Distance(Vector3 a, Vector3 b)
    {
        var d = a - b;
        return System.MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public static class Mathf
{
    public static float Abs(float f) => System.MathF.Abs(f);

    public static float DeltaAngle(float current, float target)
    {
        float delta = ((target - current) % 360 + 360) % 360;
        return delta > 180 ? delta - 360 : delta;
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color white => new Color(1, 1, 1, 1);
    public static Color green => new Color(0, 1, 0, 1);

    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : System.Attribute
{
    public RequireComponent(System.Type type) { }
}

public class SerializeField : System.Attribute { }

public class Sprite : Object { }

public class AudioClip : Object { }

public class Collider : Component { }

public class BoxCollider : Collider
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);
}

public class Rigidbody : Component
{
    public bool useGravity = true;
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}
