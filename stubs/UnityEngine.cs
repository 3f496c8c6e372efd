// Stand-in for the Unity engine (UnityEngine and its UI, EventSystems, SceneManagement and
// Advertisements namespaces): only the members the game's scripts and the start call, each doing
// its real work on plain objects. The start drives it through Engine: it registers the scenes,
// loads the first, steps frames and reports keys and clicks. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Object {
        public string name;

        // An object of an unloaded scene is gone: it tests false and equals null.
        internal virtual bool Gone => false;
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Gone;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = original.Copy();
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.rootScene = Engine.loaded;
            Engine.loaded.roots.Add(copy);
            Engine.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal Scene rootScene; // kept on root objects only; null for a prefab
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag that isn't defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, Engine.loaded) {
            rootScene.roots.Add(this);
        }

        GameObject(string name, Scene scene) {
            this.name = name;
            rootScene = scene;
            transform = new Transform { gameObject = this };
        }

        public Scene scene => transform.parent == null ? rootScene : transform.parent.gameObject.scene;
        internal override bool Gone => scene != null && scene != Engine.loaded;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Takes this object out of its scene, to be kept as a prefab for Instantiate.</summary>
        public GameObject MakePrefab() {
            rootScene.roots.Remove(this);
            rootScene = null;
            return this;
        }

        /// <summary>
        /// Deactivating calls no OnDisable here; Unity calls it on each enabled script that stops
        /// being active.
        /// </summary>
        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : class {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children) {
                if (found == null && child.gameObject.activeSelf) {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script && Engine.Live(this)) {
                Engine.Wake(script);
            }
            return component;
        }

        public void SendMessage(string methodName, object value = null) {
            if (!activeInHierarchy) {
                return;
            }
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
                received |= Engine.Call(script, methodName, value);
            }
            if (!received) {
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects().FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal GameObject Copy() {
            GameObject copy = new GameObject(name, null) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components) {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.Gone;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        internal virtual Component CopyTo(GameObject owner) {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent {
            get => up;
            set {
                Scene scene = gameObject.scene;
                if (up == null) {
                    scene?.roots.Remove(gameObject);
                } else {
                    up.children.Remove(this);
                }
                up = value;
                if (value == null) {
                    gameObject.rootScene = scene;
                    scene?.roots.Add(gameObject);
                } else {
                    value.children.Add(this);
                }
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component {
        bool on = true;

        /// <summary>
        /// Setting false calls no OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled {
            get => on;
            set {
                bool was = on;
                on = value;
                if (!was && value && this is MonoBehaviour script && Engine.Live(gameObject)) {
                    Engine.Wake(script);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, methodName, Engine.time + time));

        internal override Component CopyTo(GameObject owner) {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    // The host's side of the stand-in: scenes in build order, frames and input.
    public static class Engine {
        internal static readonly List<Scene> build = new List<Scene>();
        internal static Scene loaded, pending;
        internal static bool building;
        internal static double time;
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes =
            new List<(MonoBehaviour, string, double)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static Vector3? click, nextClick;

        public static bool quit { get; internal set; }
        public static Scene Loaded => loaded;

        /// <summary>Forgets every scene and all engine state, as a new run of the game.</summary>
        public static void Reset() {
            build.Clear();
            invokes.Clear();
            keys.Clear();
            nextKeys.Clear();
            loaded = pending = null;
            click = nextClick = null;
            time = 0;
            quit = false;
            Time.timeScale = 1;
        }

        public static void AddScene(string name, string path, Action objects) =>
            build.Add(new Scene { name = name, path = path, buildIndex = build.Count, objects = objects });

        // Replaces the loaded scene now: its objects are built, then woken.
        static void Load(Scene scene) {
            pending = null;
            loaded = new Scene { name = scene.name, path = scene.path, buildIndex = scene.buildIndex };
            Console.WriteLine("load scene " + scene.buildIndex + " " + scene.name);
            building = true;
            try {
                scene.objects();
            } finally {
                building = false;
            }
            foreach (GameObject root in loaded.roots.ToList()) {
                Wake(root);
            }
        }

        public static void Load(int index) => Load(build[index]);

        public static void ReleaseKey(KeyCode key) => nextKeys.Add(key);
        public static void Click(float x, float y) => nextClick = new Vector3(x, y, 0);

        public static void Step(float dt) {
            Time.deltaTime = dt * Time.timeScale;
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            click = nextClick;
            nextClick = null;
            if (pending != null) {
                Load(pending);
            }
            foreach (MonoBehaviour script in Scripts()) {
                if (Runs(script) && !script.started) {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Scripts()) {
                if (Runs(script) && script.started) {
                    Call(script, "Update");
                }
            }
            time += Time.deltaTime;
            var due = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var invoke in due.Where(i => i.target)) {
                Call(invoke.target, invoke.method);
            }
        }

        static bool Runs(MonoBehaviour script) => script.enabled && Live(script.gameObject);

        internal static bool Live(GameObject o) => !building && o.scene == loaded && loaded != null && o.activeInHierarchy;

        public static IEnumerable<GameObject> Objects() => loaded == null ? Enumerable.Empty<GameObject>() : loaded.roots.ToList().SelectMany(Tree);

        static IEnumerable<GameObject> Tree(GameObject o) =>
            new[] { o }.Concat(o.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static List<MonoBehaviour> Scripts() => Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Awake for what was never woken, then OnEnable, for an object newly active and its children.
        internal static void Wake(GameObject o) {
            if (!Live(o)) {
                return;
            }
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList()) {
                Wake(script);
            }
            foreach (Transform child in o.transform.children.ToList()) {
                if (child.gameObject.activeSelf) {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void Wake(MonoBehaviour script) {
            if (!script.awoken) {
                script.awoken = true;
                Call(script, "Awake");
            }
            if (script.enabled) {
                Call(script, "OnEnable");
            }
        }

        // Calls a script's method by name, public or not; an exception is printed and play goes on.
        internal static bool Call(MonoBehaviour target, string method, object argument = null) {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) {
                return false;
            }
            try {
                info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { argument });
            } catch (Exception e) {
                Exception cause = e.InnerException ?? e;
                Console.WriteLine(cause.GetType().Name + ": " + cause.Message);
            }
            return true;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application {
        public static int loadedLevel => Engine.loaded.buildIndex;
        /// <summary>
        /// An index outside the build silently clears any pending load and queues nothing, where
        /// Unity logs an error.
        /// </summary>
        public static void LoadLevel(int index) => Engine.pending = Engine.build.ElementAtOrDefault(index);

        /// <summary>
        /// Only prints the URL; Unity opens it with the platform's handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

        public static void Quit() {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    /// <summary>
    /// Values live in PlayerPrefs.txt in the current directory, one key=value per line, rewritten
    /// on every SetInt. Unity keeps them in platform storage and writes them on Save or quit.
    /// </summary>
    public static class PlayerPrefs {
        const string Path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => !File.Exists(Path) ? new Dictionary<string, int>()
            : File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1], CultureInfo.InvariantCulture));

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// Only two of Unity's key codes exist here, with Unity's numbers for them.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input {
        public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// Only the left button (0) ever reports a press here; Unity reports the other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.click != null;
        /// <summary>
        /// This is the click point during the frame the click is seen and zero otherwise; Unity's
        /// follows the pointer at all times.
        /// </summary>
        public static Vector3 mousePosition => Engine.click ?? default;
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float this[int axis] {
            get => axis == 0 ? x : axis == 1 ? y : z;
            set {
                if (axis == 0) x = value; else if (axis == 1) y = value; else z = value;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Trailing zeros are dropped, giving (1, 2.5, 0); Unity prints a fixed number of decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion {
        public static Quaternion identity => default;
    }

    public struct Ray {
        public Vector3 origin, direction;

        /// <summary>
        /// The direction is kept as given, not normalized as Unity's Ray does. Raycast's hit point
        /// still comes out right because it scales that same direction.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Vector3 point, normal;
    }

    /// <summary>An axis-aligned box of its size around its object's position.</summary>
    public class Collider : Component {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component {
        public bool isKinematic;
    }

    /// <summary>Looks along +z from its position, 60° vertical field of view over a 640×480 screen.</summary>
    public class Camera : Behaviour {
        /// <summary>
        /// A disabled Camera still counts here; Unity's Camera.main takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects()
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 point) {
            float tan = (float)Math.Tan(Math.PI / 6);
            return new Ray(transform.position, new Vector3((point.x / 320 - 1) * tan * 640 / 480, (point.y / 240 - 1) * tan, 1));
        }
    }

    public static class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = default;
            float nearest = float.MaxValue;
            foreach (GameObject o in Engine.Objects().Where(o => o.activeInHierarchy)) {
                foreach (Collider box in o.components.OfType<Collider>()) {
                    float enter = float.MinValue, exit = float.MaxValue;
                    Vector3 normal = default;
                    for (int axis = 0; axis < 3; axis++) {
                        float start = ray.origin[axis], step = ray.direction[axis];
                        float low = (o.transform.position[axis] - box.size[axis] / 2 - start) / step;
                        float high = (o.transform.position[axis] + box.size[axis] / 2 - start) / step;
                        if (Math.Min(low, high) > enter) {
                            enter = Math.Min(low, high);
                            normal = default;
                            normal[axis] = step > 0 ? -1 : 1;
                        }
                        exit = Math.Min(exit, Math.Max(low, high));
                    }
                    if (enter >= 0 && enter <= exit && enter < nearest) {
                        nearest = enter;
                        hit = new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal };
                    }
                }
            }
            return nearest < float.MaxValue;
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }

    public class Slider : Component {
        /// <summary>
        /// Any float is kept; Unity's Slider clamps value to its minValue..maxValue range, 0 to 1
        /// by default, so 100 would read 1 there.
        /// </summary>
        public float value;
    }

    public class Button : Component {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems {
    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData {
    }
}

namespace UnityEngine.SceneManagement {
    public class Scene {
        public string name, path;
        public int buildIndex;
        internal Action objects;
        internal readonly List<GameObject> roots = new List<GameObject>();
        public GameObject[] GetRootGameObjects() => roots.ToArray();
    }

    public static class SceneManager {
        /// <summary>
        /// The index is ignored and the one loaded scene is returned; Unity throws for an index
        /// beyond the loaded scenes.
        /// </summary>
        public static Scene GetSceneAt(int index) => Engine.loaded;

        public static void LoadScene(string sceneName) {
            Scene scene = Engine.build.FirstOrDefault(s => s.name == sceneName || s.path == sceneName);
            if (scene == null) {
                Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
            } else {
                Engine.pending = scene;
            }
        }
    }
}

namespace UnityEngine.Advertisements {
}
