// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which cannot be had here:
// only the members that the game's scripts call, and the engine's loop and device input in Engine.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unity also destroys a component passed here, at the end of the frame. This stub removes
        /// a GameObject from the scene at once and ignores a component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.scene.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Only sets the flag, unlike Unity, where OnEnable or OnDisable also runs.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Unlike Unity, Awake and OnEnable are not called here; the engine stub calls only Start
        /// and Update.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            // Unity's serializer leaves a public list of a scene object empty, not null.
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localEulerAngles;

        public void Rotate(float x, float y, float z)
        {
            localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
        }

        /// <summary>
        /// Unity also sets the child's parent and detaches it from an old one; this stub only
        /// appends it to the new parent's children.
        /// </summary>
        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A plain settable field here; in Unity, main is a read-only property that finds the
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main;

        // The camera looks straight down on the board: screen point (x, y) is world point (x, z).
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(new Vector3(pos.x, transform.position.y, pos.y), new Vector3(0, -1, 0));
        }
    }

    public class Renderer : Component
    {
    }

    public class Collider : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // no sound device here
        }
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // A straight-down ray hits the highest active collider, one unit square each, under its point.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (GameObject go in GameObject.scene)
            {
                Collider c = go.GetComponent<Collider>();
                Vector3 p = go.transform.position;
                if (c != null && go.activeSelf && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.z - ray.origin.z) <= 0.5f
                    && p.y < ray.origin.y && (hit.collider == null || p.y > hit.collider.transform.position.y))
                {
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return rng.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length)
        {
            return length - Math.Abs(t % (2 * length) - length);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }
}
