// Stand-in for the Unity engine: only the members that the game's scripts, the example and the tests call.
// No rendering, physics or audio. Objects live in one scene; Engine.Frame() is the host's part of a frame
// (Awake, Start, Update, coroutines, then a requested scene load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public enum KeyCode { Escape }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion {
        public Vector3 eulerAngles;
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application {
        /// <summary>
        /// A fixed, writable version, unlike Unity, where Application.version is read-only and
        /// comes from the player settings.
        /// </summary>
        public static string version = "1.0";
    }

    public static class Screen {
        /// <summary>
        /// A fixed 1920 by 1080 screen that code may overwrite, unlike Unity, where Screen.width
        /// and height report the real display.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Only ints, held in memory for the process, unlike Unity's PlayerPrefs, which also store
        /// floats and strings and persist to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public struct Touch {
        public Vector2 position;
    }

    // Set by the host's part before a frame.
    public static class Input {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseButtonHeld; }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
    }

    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static T Instantiate<T>(T original) where T : Object {
            // Only a GameObject can be cloned; a component passed here throws
            // InvalidCastException, unlike Unity, which clones the component's whole object.
            return (T)(Object)((GameObject)(Object)original).Clone(null);
        }

        public static void Destroy(Object obj) {
            // Destruction happens at once, unlike Unity, which destroys objects at the end of the
            // frame.
            if (obj is GameObject go) {
                go.DestroyTree();
            } else if (obj is Component c && c.gameObject != null) {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).dontDestroyOnLoad = true;
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool active = true;
        public Transform transform { get; private set; }
        public override string name { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Attach((Component)Activator.CreateInstance(type));
            all.Add(this);
        }

        void Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() {
            List<T> found = new List<T>();
            if (activeInHierarchy) {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public void SetActive(bool value) { active = value; }

        public static GameObject Find(string name) {
            return all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal GameObject Clone(Transform parent) {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""), transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            // Components are copied field by field, so references to objects inside the original
            // hierarchy still point at the originals, unlike Unity, which remaps them to the
            // copies.
            foreach (Component c in components.Where(c => !(c is Transform)))
                copy.Attach(c.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void DestroyTree() {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyTree();
            transform.SetParent(null);
            destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy() {
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour mb)
                mb.unityAwoken = mb.unityStarted = false;
            return copy;
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Vector3 position {
            // Parent scale and rotation are ignored: world position is the sum of local positions
            // up the chain, unlike Unity. A child at (10, 0, 0) under a parent scaled 2 at the
            // origin is at (10, 0, 0) here and at (20, 0, 0) in Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } }
        public Quaternion localRotation { get { return rotation; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays = true) {
            Vector3 world = position;
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class Texture2D : Object {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    // Box centred on the object, size scaled by the object's scale.
    public class BoxCollider2D : Behaviour {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point) {
            Vector3 centre = transform.position, scale = transform.localScale;
            return Math.Abs(point.x - centre.x) <= Math.Abs(size.x * scale.x) / 2 &&
                   Math.Abs(point.y - centre.y) <= Math.Abs(size.y * scale.y) / 2;
        }
    }

    public struct RaycastHit2D {
        public BoxCollider2D collider;
        public Transform transform { get { return collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D {
        /// <summary>
        /// The direction is ignored: the hit is the first enabled collider, in creation order,
        /// whose box holds the origin, unlike Unity, which casts a ray and returns the nearest hit
        /// along it.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
            return new RaycastHit2D {
                collider = GameObject.all.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<BoxCollider2D>())
                    .FirstOrDefault(c => c != null && c.enabled && c.Holds(origin))
            };
        }
    }

    // Orthographic, one world unit a pixel, the screen's centre at the camera's position.
    public class Camera : Behaviour {
        public static Camera[] allCameras {
            get { return GameObject.all.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point) {
            Vector3 centre = transform.position;
            return new Vector3(point.x - Screen.width / 2f + centre.x, point.y - Screen.height / 2f + centre.y, point.z + centre.z);
        }
    }

    public class WaitForSeconds {
        /// <summary>
        /// The wait time is ignored: a coroutine yielding this resumes on the next frame, unlike
        /// Unity.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    public class WaitForEndOfFrame {
    }

    public class Coroutine {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Behaviour {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal bool unityAwoken, unityStarted;

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            if (routine.MoveNext())
                running.Add(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        // Private messages of a base script count too, as in Unity.
        internal void Send(string message) {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) {
                    method.Invoke(this, null);
                    return;
                }
            }
        }
    }

    // The host's part: what the Unity player does each frame.
    public static class Engine {

        public static void Frame() {
            List<MonoBehaviour> behaviours = GameObject.all.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            // Awake runs in the first frame after a script is added, unlike Unity, which calls it
            // inside AddComponent.
            foreach (MonoBehaviour b in behaviours.Where(b => !b.unityAwoken).ToList()) {
                b.unityAwoken = true;
                b.Send("Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.unityStarted && b.enabled && !b.destroyed).ToList()) {
                b.unityStarted = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.unityStarted && b.enabled && !b.destroyed).ToList())
                b.Send("Update");
            foreach (Coroutine c in MonoBehaviour.running.ToList()) {
                // The yielded value is not looked at, so every yield resumes on the next frame,
                // including a yielded Coroutine, which Unity would wait for to finish.
                if (c.owner.destroyed || !c.routine.MoveNext())
                    MonoBehaviour.running.Remove(c);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        public static void Frames(int count) {
            for (int i = 0; i < count; i++)
                Frame();
        }

        // A new start of the player: no objects, input or coroutines, and a scene of the given name.
        public static void Reset(string sceneName) {
            foreach (GameObject go in GameObject.all.ToList())
                go.DestroyTree();
            MonoBehaviour.running.Clear();
            Input.touches = new Touch[0];
            Input.mouseButtonHeld = false;
            Input.keysHeld.Clear();
            SceneManagement.SceneManager.Open(sceneName);
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text;
    }

    public class Image : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement {

    public struct Scene {
        public string name;
    }

    public class AsyncOperation {
    }

    // A load replaces the scene's objects at the end of the frame; the host then builds the new scene's objects.
    public static class SceneManager {
        static string active = "";
        static string pending;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName) {
            LoadScene(sceneName);
            return new AsyncOperation();
        }

        internal static void Open(string sceneName) {
            active = sceneName;
            pending = null;
        }

        internal static void LoadPending() {
            if (pending == null)
                return;
            foreach (GameObject go in GameObject.all.Where(go => go.transform.parent == null && !go.dontDestroyOnLoad).ToList())
                go.DestroyTree();
            Debug.Log("[scene] " + pending + " loaded");
            Open(pending);
        }
    }
}

namespace UnityEngine.Assertions {

    public static class Assert {
    }
}
