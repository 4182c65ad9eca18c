// Stand-in for the Unity engine (UnityEngine): the player loop that the example host drives, with Time,
// Input, Screen, Application, SceneManager, PlayerPrefs and Debug. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    // The host's side of the engine: it registers scene builders, loads a scene and plays frames.
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        // Scene builders by scene name; a builder makes the scene's objects and sets their fields.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene;
        static long frame;
        internal static double clock;

        public static string SceneName { get; private set; }

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        // A fresh engine: no scene, time 0, no input, empty PlayerPrefs and no registered prefabs.
        public static void Reset()
        {
            Unload();
            Scenes.Clear();
            SceneName = null;
            pendingScene = null;
            frame = 0;
            clock = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Reset();
            Screen.width = 1280;
            Screen.height = 720;
            PlayerPrefs.values.Clear();
            Resources.Reset();
            AndroidJavaObject.answers.Clear();
        }

        // Unloads the scene and builds the named one; Awake runs once the builder has set every field.
        public static bool LoadScene(string name)
        {
            Console.WriteLine("scene: " + name);
            Action build;
            if (!Scenes.TryGetValue(name, out build))
            {
                Console.WriteLine("scene " + name + " is not in this build");
                return false;
            }
            Unload();
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            SceneName = name;
            foreach (GameObject obj in objects.ToArray())
            {
                Wake(obj);
            }
            return true;
        }

        // Takes a built object out of the scene and serves it as a prefab at that Resources path.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MakePrefab(prefab);
            Resources.prefabs[path.ToLowerInvariant()] = prefab;
        }

        // Takes a built object out of the scene: a prefab that a field points at, for Instantiate.
        public static void MakePrefab(GameObject prefab)
        {
            foreach (Transform t in Descendants(prefab.transform))
            {
                t.gameObject.asset = true;
                objects.Remove(t.gameObject);
                foreach (Component component in t.gameObject.components)
                {
                    components.Remove(component);
                }
            }
        }

        public static void SetMouse(Vector3 screenPoint, bool pressed)
        {
            Input.mousePosition = screenPoint;
            Input.held = pressed;
        }

        /// <summary>
        /// Each frame here runs Start, Update, coroutines and 2D physics only; Unity also sends
        /// FixedUpdate, LateUpdate, OnEnable and OnDisable, which this stub never calls.
        /// </summary>
        public static void Frame()
        {
            frame++;
            clock += FrameTime;
            Time.time = (float)clock;
            Time.deltaTime = FrameTime;
            Input.BeginFrame();
            foreach (Component component in components.ToArray())
            {
                if (component.awoken && !component.started && !component.destroyed && component.gameObject.activeInHierarchy)
                {
                    component.started = true;
                    IEnumerator routine = Invoke(component, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine((MonoBehaviour)component, routine);
                    }
                }
            }
            foreach (Component component in components.ToArray())
            {
                if (component.started && !component.destroyed && component.gameObject.activeInHierarchy)
                {
                    Invoke(component, "Update");
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                else if (Ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
            Physics2D.Step();
            FlushDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        static void Unload()
        {
            foreach (Component component in components.ToArray())
            {
                if (component.awoken && !component.destroyed)
                {
                    Invoke(component, "OnDestroy");
                }
            }
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
                foreach (Component component in obj.components)
                {
                    component.destroyed = true;
                }
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Physics2D.contacts.Clear();
        }

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed)
                {
                    continue;
                }
                GameObject go = obj as GameObject;
                if (go != null)
                {
                    List<Transform> tree = Descendants(go.transform);
                    foreach (Transform t in tree)
                    {
                        foreach (Component component in t.gameObject.components.ToArray())
                        {
                            DestroyComponent(component);
                        }
                    }
                    go.transform.SetParentRaw(null);
                    foreach (Transform t in tree)
                    {
                        t.gameObject.destroyed = true;
                        objects.Remove(t.gameObject);
                    }
                }
                else if (!(obj is Transform))
                {
                    Component component = (Component)obj;
                    DestroyComponent(component);
                    component.gameObject.components.Remove(component);
                }
            }
        }

        static void DestroyComponent(Component component)
        {
            if (component.awoken)
            {
                Invoke(component, "OnDestroy");
            }
            component.destroyed = true;
            components.Remove(component);
        }

        // Awake on every component of the object's active hierarchy that has not woken yet.
        internal static void Wake(GameObject obj)
        {
            if (building || obj.asset || !obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in obj.components.ToArray())
            {
                if (!component.awoken && !component.destroyed)
                {
                    component.awoken = true;
                    Invoke(component, "Awake");
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static List<Transform> Descendants(Transform root)
        {
            List<Transform> all = new List<Transform> { root };
            for (int i = 0; i < all.Count; i++)
            {
                all.AddRange(all[i].children);
            }
            return all;
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component && !(o is Transform))
                {
                    Remap((Component)o, map);
                }
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.tag = source.tag;
            go.SetActive(source.activeSelf);
            Transform t = go.transform;
            t.SetParentRaw(parent);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = t;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component c = component.Copy();
                c.gameObject = go;
                go.components.Add(c);
                components.Add(c);
                map[component] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, t, map);
            }
            return go;
        }

        // Fields that point into the copied hierarchy point at the copies, as Unity's Instantiate does.
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object value = field.GetValue(component) as Object;
                    Object mapped;
                    if (!(value is null) && map.TryGetValue(value, out mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done)
            {
                coroutines.Add(co);
            }
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitFor is WaitForSeconds)
            {
                return clock + 1e-6 >= co.resumeAt;
            }
            if (co.waitFor is Coroutine)
            {
                return ((Coroutine)co.waitFor).done;
            }
            if (co.waitFor is AsyncOperation)
            {
                return ((AsyncOperation)co.waitFor).isDone;
            }
            return frame > co.frame;
        }

        static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            co.waitFor = co.routine.Current;
            co.frame = frame;
            WaitForSeconds wait = co.waitFor as WaitForSeconds;
            if (wait != null)
            {
                co.resumeAt = clock + wait.seconds;
            }
        }

        // Calls a message method found by name whatever its visibility; returns what it returns.
        internal static object Invoke(Component component, string method, params object[] args)
        {
            Type type = component.GetType();
            string key = type.FullName + "." + method + "/" + args.Length;
            MethodInfo info;
            if (!methods.TryGetValue(key, out info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == method && m.GetParameters().Length == args.Length)
                        {
                            info = m;
                            break;
                        }
                    }
                }
                methods[key] = info;
            }
            if (info == null)
            {
                return null;
            }
            try
            {
                return info.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // Set by the host through Engine.SetMouse; the button edges hold for one frame.
    public static class Input
    {
        internal static bool held;
        static bool wasHeld;
        static bool down;
        static bool up;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// The held mouse button counts as one touch here; in Unity the mouse adds no touches, so
        /// touchCount stays 0 without a touchscreen.
        /// </summary>
        public static int touchCount
        {
            get { return held ? 1 : 0; }
        }

        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        /// <summary>
        /// The index is ignored and the mouse position is returned, whereas Unity throws for an
        /// index outside the current touches.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch { position = mousePosition };
        }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
        }

        internal static void Reset()
        {
            held = wasHeld = down = up = false;
            mousePosition = Vector3.zero;
        }
    }

    public enum ScreenOrientation
    {
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }

    /// <summary>
    /// These are plain fields that the host sets; in Unity width and height are read-only and
    /// report the real window size.
    /// </summary>
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft;
        public static bool autorotateToLandscapeRight;
        public static bool autorotateToPortrait;
        public static bool autorotateToPortraitUpsideDown;
    }

    public static class Application
    {
        /// <summary>
        /// This is fixed at false here; Unity gives true when running on a mobile platform.
        /// </summary>
        public static bool isMobilePlatform
        {
            get { return false; }
        }

        /// <summary>
        /// This only prints the address; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }

        // The scene is built at the end of the frame, as SceneManager.LoadScene does.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            // Nothing sets isDone on this operation, so it stays false; Unity's becomes true once
            // the load ends.
            return new AsyncOperation();
        }
    }

    /// <summary>
    /// Values are kept in memory only and are lost when the process ends; Unity saves them between
    /// runs.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes at the end of the frame: the old one is unloaded and the host builds the new one.
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
