// A plain stand-in for the Unity engine, not Unity: only the members that src/ and example/ call.
// The host (example/) sets the scene, Time.deltaTime and Input.mousePosition and sends the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds its components, tag, layer, active state and Transform.
    /// </summary>
    public class GameObject
    {
        public string tag;
        public int layer;
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        private readonly List<Component> components = new List<Component>();

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is BoxCollider collider)
            {
                Physics.colliders.Add(collider);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Calls the method of that name, private or public, on each component.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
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

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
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

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public record struct Vector3(float x, float y, float z)
    {
        /// <summary>Steps by at most maxDistanceDelta, and returns target itself once within reach.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var x = target.x - current.x;
            var y = target.y - current.y;
            var z = target.z - current.z;
            var distance = MathF.Sqrt(x * x + y * y + z * z);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            var step = maxDistanceDelta / distance;
            return new Vector3(current.x + x * step, current.y + y * step, current.z + z * step);
        }
    }

    /// <summary>
    /// Holds Euler angles in degrees and turns them towards a target.
    /// </summary>
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(new Vector3(x, y, z));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            return new Quaternion(Vector3.MoveTowards(from.eulerAngles, to.eulerAngles, maxDegreesDelta));
        }
    }

    public class Sprite
    {
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Camera : Component
    {
        public static Camera main;

        /// <summary>Casts straight ahead from the camera through the screen point, one world unit to a pixel.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = transform.position;
            return new Ray
            {
                origin = new Vector3(origin.x + position.x, origin.y + position.y, origin.z),
                direction = new Vector3(0, 0, 1)
            };
        }
    }

    public static class Physics
    {
        internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();

        /// <summary>Hits the nearest box whose layer is in layerMask, within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var nearest = float.MaxValue;
            foreach (var collider in colliders.Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = maxDistance;
                var origin = Axes(ray.origin);
                var direction = Axes(ray.direction);
                var center = Axes(collider.transform.position);
                var size = Axes(collider.size);
                for (int i = 0; i < 3; i++)
                {
                    float low = center[i] - size[i] / 2, high = center[i] + size[i] / 2;
                    if (direction[i] == 0)
                    {
                        if (origin[i] < low || origin[i] > high)
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hitInfo.point = new Vector3(origin[0] + direction[0] * near, origin[1] + direction[1] * near,
                        origin[2] + direction[2] * near);
                }
            }
            return nearest != float.MaxValue;
        }

        private static float[] Axes(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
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

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    /// <summary>
    /// The leaderboard service: nobody is signed in here, so every report calls back false.
    /// </summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }
    }
}
