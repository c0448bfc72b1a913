// A plain stand-in for the Unity engine, not Unity: only the members that src/ and example/ call.
// The host (example/) builds the scene, sets Time and Input and sends the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public string tag;
    public int layer;
    public Transform transform = new Transform();
    public bool activeSelf { get; private set; } = true;
    private readonly List<Component> components = new List<Component>();

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        if (component is Collider collider)
        {
            Physics.colliders.Add(collider);
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the method of that name, private or public, on each component, as the engine calls Awake.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components)
        {
            var method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
}

public class Transform
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 eulerAngles => rotation.eulerAngles;
}

public class Rigidbody : Component
{
    public bool isKinematic;
}

// A box of size around its transform's position.
public class Collider : Component
{
    public Vector3 size;
}

public record struct Vector3(float x, float y, float z)
{
    public float this[int index] => index == 0 ? x : index == 1 ? y : z;

    // Returns target itself once it is within reach.
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float x = target.x - current.x, y = target.y - current.y, z = target.z - current.z;
        var distance = MathF.Sqrt(x * x + y * y + z * z);
        if (distance <= maxDistanceDelta)
        {
            return target;
        }
        var step = maxDistanceDelta / distance;
        return new Vector3(current.x + x * step, current.y + y * step, current.z + z * step);
    }
}

// Holds Euler angles in degrees and turns them towards a target.
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) =>
        new Quaternion(Vector3.MoveTowards(from.eulerAngles, to.eulerAngles, maxDegreesDelta));
}

public class Sprite
{
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public record struct Ray(Vector3 origin, Vector3 direction);

public struct RaycastHit
{
    public Vector3 point;
}

public class Camera : Component
{
    public static Camera main;

    // Casts straight ahead from the camera through the screen point, one world unit to a pixel.
    public Ray ScreenPointToRay(Vector3 position) => new Ray(
        new Vector3(transform.position.x + position.x, transform.position.y + position.y, transform.position.z),
        new Vector3(0, 0, 1));
}

public static class Physics
{
    internal static readonly List<Collider> colliders = new List<Collider>();

    // Hits the nearest box whose layer is in layerMask, within maxDistance.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        Vector3 origin = ray.origin, direction = ray.direction;
        var nearest = float.MaxValue;
        foreach (var collider in colliders.Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
        {
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                var low = (collider.transform.position[i] - collider.size[i] / 2 - origin[i]) / direction[i];
                var high = (collider.transform.position[i] + collider.size[i] / 2 - origin[i]) / direction[i];
                // NaN: the ray runs along this axis inside the box's slab, which bounds nothing.
                if (!float.IsNaN(low + high))
                {
                    near = Math.Max(near, Math.Min(low, high));
                    far = Math.Min(far, Math.Max(low, high));
                }
            }
            nearest = near <= far ? Math.Min(nearest, near) : nearest;
        }
        hitInfo = new RaycastHit { point = new Vector3(origin.x + direction.x * nearest,
            origin.y + direction.y * nearest, origin.z + direction.z * nearest) };
        return nearest != float.MaxValue;
    }
}

public static class Input
{
    public static Vector3 mousePosition;
}

public static class Time
{
    public static float deltaTime;
}

public static class Screen
{
    public static int sleepTimeout;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

public static class PlayerPrefs
{
    private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
    public static int GetInt(string key) => values.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => values[key] = value;
}

// The leaderboard service: nobody is signed in here, so every report calls back false.
public static class Social
{
    public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
}
