// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ calls, and
// the engine's part in running them (frames, input, scene objects). It draws and sounds nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Object
    {
        /// <summary>
        /// A live copy of the original in the scene, at that position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.objects.Add(copy);
            return copy;
        }

        /// <summary>
        /// The object leaves the scene once t seconds of game time have passed.
        /// </summary>
        public static void Destroy(GameObject obj, float t)
        {
            Engine.doomed[obj] = Engine.milliseconds + (long)Math.Round(t * 1000);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            flags[name] = value;
        }

        public bool GetBool(string name)
        {
            return flags.GetValueOrDefault(name);
        }
    }

    /// <summary>
    /// There is no sound device: Play only records that it played.
    /// </summary>
    public class AudioSource : Component
    {
        public bool played;

        public void Play()
        {
            played = true;
        }
    }

    /// <summary>
    /// Kept in memory for the run; a missing key reads as 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// What the host set for the current frame; the engine clears it when the frame ends.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseUp;
        public static string key;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetKey(string name)
        {
            return name == key;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// A box of the given size, centred on its object's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size;

        public bool Contains(Vector3 point)
        {
            Vector3 centre = gameObject.transform.position;
            return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Active().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// One screen unit is one world unit.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, 0) };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// True when the ray's point lies inside the collider of any active object.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = Engine.Under(ray.origin).FirstOrDefault() };
            return hit.collider != null;
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// A value between the two, in either order.
        /// </summary>
        public static float Range(float a, float b)
        {
            return a + (b - a) * source.NextSingle();
        }

        /// <summary>
        /// From min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? source.Next(min, max) : min;
        }
    }

    /// <summary>
    /// The engine's loop: the scene's objects, game time, and the calls Unity makes to the scripts.
    /// </summary>
    public static class Engine
    {
        public const long frameMilliseconds = 20;
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<GameObject, long> doomed = new Dictionary<GameObject, long>();
        public static long milliseconds;

        public static List<GameObject> Active()
        {
            return objects.Where(o => o.activeSelf).ToList();
        }

        static List<MonoBehaviour> Scripts()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        public static IEnumerable<BoxCollider> Under(Vector3 point)
        {
            return Active().Select(o => o.GetComponent<BoxCollider>()).Where(c => c != null && c.Contains(point));
        }

        /// <summary>
        /// Gives Start to every script of an active object that has not had it yet.
        /// </summary>
        public static void Begin()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
        }

        /// <summary>
        /// A mouse press: OnMouseDown to the active objects whose collider holds the pointer.
        /// </summary>
        public static void Click(Vector3 point)
        {
            Input.mousePosition = point;
            Begin();
            foreach (BoxCollider collider in Under(point).ToList())
            {
                foreach (MonoBehaviour script in collider.gameObject.components.OfType<MonoBehaviour>())
                {
                    Send(script, "OnMouseDown");
                }
            }
        }

        /// <summary>
        /// One frame: time passes and due objects leave, then Start and Update for the scripts of
        /// the objects active as it begins; one made inactive meanwhile gets nothing more.
        /// </summary>
        public static void Frame()
        {
            milliseconds += frameMilliseconds;
            foreach (GameObject gone in doomed.Where(d => d.Value <= milliseconds).Select(d => d.Key).ToList())
            {
                objects.Remove(gone);
                doomed.Remove(gone);
            }
            Begin();
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.gameObject.activeSelf)
                {
                    Send(script, "Update");
                }
            }
            Input.touches = new Touch[0];
            Input.mouseUp = false;
            Input.key = null;
        }

        static void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, null);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A button is pressed through its object: the host runs onClick only while it is shown.
    /// </summary>
    public class Button : Component
    {
        public Action onClick;
    }
}

namespace TMPro
{
}
