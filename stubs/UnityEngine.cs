// A stand-in for the Unity engine: the members that src/ calls, with a frame loop, plain 2D
// physics and scenes that the start (example/Program.cs) runs them with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);

        // A new object with the original's tag and new instances of its components, their public
        // and [SerializeField] fields copied.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var go = new GameObject(original.name + "(Clone)") { tag = original.tag };
            go.transform.position = position;
            foreach (var c in original.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                foreach (var f in c.GetType().GetFields(Engine.instance).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    f.SetValue(copy, f.GetValue(c));
                }
                copy.gameObject = go;
                go.components.Add(copy);
            }
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        // A new object goes into the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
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

    public class Transform
    {
        public Vector3 position;
        public Transform parent;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class EdgeCollider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct Vector2(float x, float y)
    {
        public float x = x, y = y;
    }

    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public const float deltaTime = 1f / 60;
    }

    public static class Input
    {
        // What the host holds for each axis.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
    }

    public static class Application
    {
        public static bool quitted;

        public static void Quit() => quitted = true;
    }

    // The loaded scene's objects and the frame loop that the host calls.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyed = new List<Object>();
        internal const BindingFlags instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // Start for new behaviours, Update for all, physics, then the destroyed objects leave.
        public static void Frame()
        {
            var scene = objects;
            var behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            if (!Call(behaviours.Where(started.Add).ToList(), "Start") || !Call(behaviours, "Update")) return;
            // Bodies are 1 x 1 boxes; a wall is a one-unit horizontal line that no box crosses.
            var bodies = scene.Where(o => o.GetComponent<Rigidbody2D>() != null).ToList();
            var walls = scene.Where(o => o.GetComponent<EdgeCollider2D>() != null).Select(o => o.transform.position).ToList();
            foreach (var o in bodies)
            {
                var p = o.transform.position;
                var v = o.GetComponent<Rigidbody2D>().velocity;
                float x = p.x + v.x * Time.deltaTime, y = p.y + v.y * Time.deltaTime;
                foreach (var w in walls.Where(w => Math.Abs(w.x - x) < 1))
                {
                    if (p.y + .5f <= w.y && y + .5f > w.y) y = w.y - .5f;
                    if (p.y - .5f >= w.y && y - .5f < w.y) y = w.y + .5f;
                }
                o.transform.position = new Vector3(x, y, p.z);
            }
            foreach (var a in bodies)
            {
                var p = a.transform.position;
                foreach (var b in bodies.Where(b => b != a && Math.Abs(b.transform.position.x - p.x) < 1 && Math.Abs(b.transform.position.y - p.y) < 1))
                {
                    if (!Call(a.components.OfType<MonoBehaviour>(), "OnCollisionStay2D", new Collision2D { gameObject = b })) return;
                }
            }
            scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
        }

        // Calls the method by name where a behaviour has it; false once a scene load ends the frame.
        static bool Call(IEnumerable<MonoBehaviour> behaviours, string method, params object[] args)
        {
            var scene = objects;
            foreach (var b in behaviours)
            {
                b.GetType().GetMethod(method, instance)?.Invoke(b, args);
                if (scene != objects) return false;
            }
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loaded;

        // Unloads the scene's objects and makes name the loaded scene.
        public static void LoadScene(string name)
        {
            Engine.objects = new List<GameObject>();
            loaded = name;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
