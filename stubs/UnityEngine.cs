// Plain stand-in for the Unity engine (UnityEngine), which is not rebuilt: one scene of GameObjects
// with components, transforms that follow their parent's position, messages sent by reflection and
// trigger events from box bounds. No rendering and no solid collisions; rotations turn about y only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UIElements
{
}

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute
    {
    }

    public enum FindObjectsSortMode
    {
        None
    }

    public class Object
    {
        public string name;

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) =>
            GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

        public static T FindFirstObjectByType<T>() => FindObjectsByType<T>(FindObjectsSortMode.None).FirstOrDefault();

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class GameObject : Object
    {
        // The current scene: every GameObject made since the last NewScene.
        public static List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public GameObject gameObject => this;

        public static void NewScene()
        {
            scene = new List<GameObject>();
            Physics.touching.Clear();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake and OnEnable as soon as a component is added, but this stub runs
            // neither, so scripts start only when the host sends Start.
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes here. Unity would also call OnDisable or OnEnable and take the
        /// object out of physics, but Physics.Simulate still counts inactive objects.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string value) => tag == value;

        // Calls the method of that name, private ones included, on each component that has one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A component without the method is skipped silently, while Unity's default
                // SendMessage logs an error when no component receives it.
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, while Unity applies both.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward => new Vector3(MathF.Sin(localRotation.yaw), 0, MathF.Cos(localRotation.yaw));
        public Vector3 right => new Vector3(MathF.Cos(localRotation.yaw), 0, -MathF.Sin(localRotation.yaw));
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public Vector3 angularVelocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        public Bounds bounds => new Bounds(transform.position + center, size);
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public bool Contains(Vector3 point) =>
            MathF.Abs(point.x - center.x) <= size.x / 2 && MathF.Abs(point.y - center.y) <= size.y / 2 && MathF.Abs(point.z - center.z) <= size.z / 2;

        /// <summary>
        /// Edges that only touch do not count here, unlike Unity's Bounds.Intersects, which
        /// includes them.
        /// </summary>
        public bool Intersects(Bounds other) =>
            MathF.Abs(other.center.x - center.x) < (size.x + other.size.x) / 2 && MathF.Abs(other.center.y - center.y) < (size.y + other.size.y) / 2 && MathF.Abs(other.center.z - center.z) < (size.z + other.size.z) / 2;
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // Moves each Rigidbody by its velocity, then sends each trigger's object OnTriggerEnter, Stay
        // or Exit for each collider with a Rigidbody that begins, goes on or stops overlapping it.
        public static void Simulate(float step)
        {
            var objects = GameObject.scene.ToList();
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.position += body.linearVelocity * step;
            }
            var colliders = objects.Select(o => o.GetComponent<BoxCollider>()).Where(c => c != null).ToList();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (var other in colliders.Where(c => c != trigger && c.GetComponent<Rigidbody>() != null))
                {
                    bool was = touching.Contains((trigger, other));
                    bool now = trigger.bounds.Intersects(other.bounds);
                    if (now)
                    {
                        touching.Add((trigger, other));
                    }
                    else
                    {
                        touching.Remove((trigger, other));
                    }
                    if (now || was)
                    {
                        // Only the trigger's object gets the message, and only when the other
                        // collider has the Rigidbody. Unity sends it to both objects and also
                        // fires when only the trigger has one.
                        trigger.gameObject.SendMessage(now ? (was ? "OnTriggerStay" : "OnTriggerEnter") : "OnTriggerExit", other);
                    }
                }
            }
        }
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    // Keeps only the turn about y, in radians: the scripts turn their agents about y alone.
    public struct Quaternion
    {
        public float yaw;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { yaw = euler.y * MathF.PI / 180 };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }
}
