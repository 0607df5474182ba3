// Stand-in for the Unity engine (UnityEngine), which is not on these machines: only the members
// that the game's scripts call, with the scene, input, screen and time set by the host program.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null counts as false in this stub; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = null)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only sets a flag here; no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here when a component is added, whereas Unity calls it at once on an
            // active object.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component c in components)
                    if (c is T) found.Add((T)(object)c);
                foreach (Transform child in transform.children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        // Calls the named method, public or not, on each script of this object, as the engine does.
        public void SendMessage(string methodName)
        {
            foreach (Component c in components)
            {
                // A method that no script has is skipped silently here, while Unity's SendMessage
                // reports an error by default.
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null) m.Invoke(c, null);
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain world position: moving a parent here does not move its children, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator *(Vector3 v, float k) { return new Vector3(v.x * k, v.y * k, v.z * k); }
    }

    public struct Rect
    {
        public Vector2 position, size;

        public Rect(float x, float y, float width, float height) { position = new Vector2(x, y); size = new Vector2(width, height); }

        public static bool operator ==(Rect a, Rect b) { return a.position.x == b.position.x && a.position.y == b.position.y && a.size.x == b.size.x && a.size.y == b.size.y; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
        public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
        public override int GetHashCode() { return position.x.GetHashCode() ^ size.x.GetHashCode(); }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 extents { get { return size * 0.5f; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static readonly Color white = new Color(1, 1, 1, 1);
        public static readonly Color gray = new Color(0.5f, 0.5f, 0.5f, 1);

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    // The sprite's size in world units is set by the host, as the imported art would give it.
    public class SpriteRenderer : Component
    {
        public Vector3 size;
        public Color color = Color.white;

        /// <summary>
        /// Ignores localScale, so a scaled object keeps the same bounds; Unity's bounds scale with
        /// the object.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class Camera : Component
    {
        public static readonly Camera main = new Camera();
        public float orthographicSize = 5;

        // An orthographic camera at the origin.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = orthographicSize * 2 / Screen.height;
            return new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown, mouseButtonUp;

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>
        /// Never 1 here, while Unity's Random.value can return 1.
        /// </summary>
        public static float value { get { return (float)rng.NextDouble(); } }

        // The upper bound is left out.
        public static int Range(int min, int max) { return rng.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Sounds: no audio device here, so a clip is only named and playing it is logged.
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Debug.Log("[audio] play " + clip.name + " at volume " + volume);
        }
    }

    // The game's assets are not here: a loaded asset is a blank placeholder with the asked name.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    // The platform's score service (Game Center, Google Play) is not here: nobody is signed in.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[social] report score " + score + " to " + board + ": not signed in");
            callback(false);
        }
    }
}
