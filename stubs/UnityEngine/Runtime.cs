// Stand-in for Unity's player loop and its static services (scene loading, Time, Input, Application,
// PlayerPrefs, Resources, Debug, Random). Not Unity: the example host fills the scene table and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build settings' scene list, filled by the host: index 0 is the first scene.
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static string current { get; private set; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool loading;
        static int pending = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void LoadScene(int index)
        {
            if (index >= 0 && index < scenes.Count) pending = index;
            else Debug.LogError($"Scene with build index: {index} couldn't be loaded because it has not been added to the build settings.");
        }
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index >= 0) pending = index;
            else Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
        }

        public static GameObject[] GetRootGameObjects() => objects.Where(g => g.Alive && g.transform.parent == null).ToArray();
        internal static IEnumerable<T> All<T>() => objects.ToList().Where(g => g.Alive && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

        // One frame of Unity's player loop: Start, Update, coroutines and invokes, then the engine's own systems.
        public static void Frame()
        {
            Time.Advance();
            var live = All<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            // No FixedUpdate or LateUpdate is ever called here, unlike Unity's player loop.
            foreach (var b in live.Where(b => b.started && b.isActiveAndEnabled)) Call(b, "Update");
            foreach (var c in coroutines.ToList().Where(c => !c.done && c.frame < Time.frameCount && c.resume <= Time.time + 1e-4f))
                if (c.owner && c.owner.gameObject.activeInHierarchy) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToList().Where(i => i.time <= Time.time + 1e-4f))
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            foreach (var c in All<Component>().ToList()) if (!(c is Behaviour b) || b.enabled) c.Tick(Time.deltaTime);
            foreach (var o in doomed.ToList()) Remove(o);
            doomed.Clear();
            if (pending >= 0) Load();
        }

        static void Load()
        {
            // Objects dropped by a scene load get no OnDisable or OnDestroy message here, unlike
            // Unity.
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            (current, var build) = scenes[pending];
            pending = -1;
            loading = true;
            build();
            loading = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Activate(g);
        }

        static void Remove(Object o)
        {
            // Destroy sends no OnDestroy message here, unlike Unity.
            o.destroyed = true;
            if (o is Component c) { c.gameObject.components.Remove(c); return; }
            var g = (GameObject)o;
            g.transform.parent = null;
            foreach (var d in g.GetComponentsInChildren<Transform>(true)) { d.gameObject.destroyed = true; objects.Remove(d.gameObject); }
        }

        internal static void Activate(GameObject g)
        {
            if (!g.activeSelf) return;
            foreach (var b in g.components.OfType<Behaviour>().ToList()) Wake(b);
            foreach (var child in g.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled) Call(b, "OnEnable");
        }

        // Calls a script's message by name; an exception is logged as Unity logs it and the frame goes on.
        internal static void Call(Component target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            try { m?.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static GameObject Clone(GameObject original)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var cc = c.Copy();
                cc.gameObject = copy;
                if (cc is Behaviour b) b.awoken = b.started = false;
                copy.components.Add(cc);
            }
            foreach (var child in original.transform.children.ToList())
            {
                var cc = Clone(child.gameObject);
                cc.transform.parent = copy.transform;
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
            }
            return copy;
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    public static class Time
    {
        /// <summary>
        /// Each frame lasts exactly 1/30 s here, unlike Unity, where deltaTime follows the real
        /// frame time.
        /// </summary>
        public static float deltaTime => 1f / 30f;
        static double now;
        public static float time => (float)now;
        public static int frameCount { get; private set; }
        internal static void Advance() { frameCount++; now += 1.0 / 30.0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        static bool down, held, up;
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only button 0 is modelled, so buttons 1 and 2 always read false, whereas Unity reports
        /// them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        // The host's part: the device's input for the next frame.
        public static void Set(bool buttonDown, bool buttonHeld, bool buttonUp, Vector3 position, params Touch[] fingers)
        {
            (down, held, up, mousePosition, touches) = (buttonDown, buttonHeld, buttonUp, position, fingers);
        }
    }

    public static class Application
    {
        public static event Action quitting;
        public static string loadedLevelName => SceneManager.current;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// Quit only raises quitting and the program keeps running, unlike a Unity player, which
        /// closes.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine(url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program ends, unlike Unity, which saves
        /// them.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Loads from the Resources folders that the projects copy beside the program; audio becomes an AudioClip.
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var asset)) return asset;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(full);
            // Only .wav files are found, so any other path yields null, and that null is cached.
            // Unity loads any asset type kept under Resources.
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".wav").FirstOrDefault() : null;
            if (file != null)
            {
                byte[] wav = File.ReadAllBytes(file);
                int byteRate = 0, pos = 12;
                while (pos + 8 <= wav.Length)
                {
                    string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
                    int size = BitConverter.ToInt32(wav, pos + 4);
                    if (id == "fmt ") byteRate = BitConverter.ToInt32(wav, pos + 16);
                    if (id == "data") { asset = new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (float)size / byteRate }; break; }
                    pos += 8 + size + size % 2;
                }
            }
            return loaded[path] = asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Only the exception's type and message are printed, without the stack trace that Unity
        /// logs.
        /// </summary>
        public static void LogException(Exception e) => Console.WriteLine($"{e.GetType().Name}: {e.Message}");
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }
}
