// Stand-in for the Unity engine and its UI: the members the game calls, and Engine, the frame loop that the example and the tests run.
// Nothing is drawn, played or simulated: what a player would see or hear is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only GameObjects are copied here, while Unity's Instantiate also takes a component and
        /// copies its whole object.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)(Object)Copy(original as GameObject, parent);

        /// <summary>
        /// The rotation is ignored in this stub, whereas Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Copy(original as GameObject, null);
            copy.transform.position = position;
            return (T)(Object)copy;
        }

        // Done at the end of the frame, or after the delay
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.Due(t)));

        // Newest first, so that a copy made this frame is found before one being destroyed
        public static T FindObjectOfType<T>() where T : Object => Engine.Live().Reverse().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        // Copies the object with its children and components; the copy's references to its own parts point at the copy
        static GameObject Copy(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Keys.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied here, private and unserialized ones included,
                    // whereas Unity's Instantiate copies only serialized fields.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(map[c], Remap(f.GetValue(c), map));
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = copy;
            foreach (Component c in original.components.Skip(1))
            {
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in original.transform)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object own))
                return own;
            // An array field keeps the original's array here, unlike Unity, which gives the copy
            // its own serialized array.
            if (!(value is IList list) || value is Array)
                return value;
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
            {
                copy.Add(Remap(item, map));
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Unlike Unity, this prints the change and calls no OnEnable or OnDisable.
            if (value != activeSelf)
                Console.WriteLine(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            // Awake waits for the next Engine.Frame in this stub; Unity calls Awake during
            // AddComponent when the object is active.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Any tag is accepted here, while Unity throws for a tag that isn't defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.Due(time)));
        public static void print(object message) => Console.WriteLine(message);
    }

    // Rotation and scale don't move the children
    public class Transform : Component, IEnumerable
    {
        Transform parentNow;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentNow; }
            set
            {
                Vector3 world = position;
                parentNow?.children.Remove(this);
                parentNow = value;
                parentNow?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentNow == null ? localPosition : parentNow.position + localPosition; }
            set { localPosition = parentNow == null ? value : value - parentNow.position; }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        // A critically damped spring towards the target, one frame at a time
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            // Unlike Unity's SmoothDamp, this has no maxSpeed limit, no check against overshooting
            // the target and no minimum smoothTime, so a smoothTime of zero divides by zero.
            float omega = 2f / smoothTime, x = omega * Time.deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = (velocity + change * omega) * Time.deltaTime;
            velocity = (velocity - temp * omega) * exp;
            return target + (change + temp) * exp;
        }

        public override string ToString() => "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// The step is fixed here, where Unity measures each frame.
    /// </summary>
    public static class Time { public static float deltaTime => 1f / 60; }

    public class Material : Object { }
    public class Renderer : Component { public Material material; }
    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public RigidbodyInterpolation interpolation;
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collider : Component { public bool enabled = true; }

    public static class LayerMask
    {
        /// <summary>
        /// Unity has more built-in layers, and its user layers start at 8; here Ground is 1 and
        /// Character is 2.
        /// </summary>
        static string[] layers = { "Default", "Ground", "Character" };
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) => Console.WriteLine(gameObject.name + ": " + stateName);
        /// <summary>
        /// The layer and normalizedTime arguments are ignored here, unlike in Unity.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine(gameObject.name + " plays " + clip?.name);
    }

    public class ParticleSystem : Component { public void Play() => Console.WriteLine(gameObject.name + " plays"); }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool quit;//ends the example's run

        public static void Quit()
        {
            Console.WriteLine("the game quits");
            quit = true;
        }
    }

    // Kept in a plain text file, a line a key; each Set is written at once
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=', 2);
                    data[pair[0]] = pair[1];
                }
            }
            return data;
        }

        public static string GetString(string key, string defaultValue) => Read().TryGetValue(key, out string value) ? value : defaultValue;
        public static int GetInt(string key, int defaultValue) => int.Parse(GetString(key, defaultValue.ToString()));
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> data = Read();
            data[key] = value;
            File.WriteAllLines(path, data.Select(d => d.Key + "=" + d.Value));
        }

        public static void Save() { }
    }

    public class HideInInspector : Attribute { }

    // The engine's loop: one Frame() is 1/60 s
    public static class Engine
    {
        internal static int frame;
        internal static List<(MonoBehaviour behaviour, string method, int due)> invokes = new List<(MonoBehaviour, string, int)>();
        internal static List<(Object obj, int due)> destroys = new List<(Object, int)>();
        static HashSet<Component> awoken = new HashSet<Component>();
        static HashSet<Component> started = new HashSet<Component>();

        internal static int Due(float seconds) => frame + (int)Math.Round(seconds / Time.deltaTime);

        // Objects under an inactive parent neither run nor are found
        internal static IEnumerable<GameObject> Live() => GameObject.all.Where(g => g.activeInHierarchy);

        public static void Frame()
        {
            frame++;
            Call("Awake", awoken);
            Call("Start", started);
            Call("Update", null);
            Call("LateUpdate", null);
            foreach (var i in invokes.Where(i => i.due <= frame).ToList())
            {
                invokes.Remove(i);
                if (i.behaviour != null)
                    Call(i.behaviour, i.method);
            }
            foreach (var d in destroys.Where(d => d.due <= frame).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
        }

        // Clears the world, so that a scene can be loaded afresh
        public static void Clear()
        {
            foreach (GameObject g in GameObject.all.ToList())
            {
                Kill(g);
            }
            invokes.Clear();
            destroys.Clear();
            awoken.Clear();
            started.Clear();
        }

        static void Call(string method, HashSet<Component> once)
        {
            foreach (MonoBehaviour b in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if ((b.enabled || method == "Awake") && (once == null || once.Add(b)))
                    Call(b, method);
            }
        }

        static void Call(MonoBehaviour b, string method)
        {
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (!(obj is GameObject g))
                return;
            g.transform.parent = null;
            GameObject.all.Remove(g);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in g.transform)
            {
                Kill(child.gameObject);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public float fillAmount; }
}
