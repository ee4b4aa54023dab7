// Stand-in for the Unity engine's player loop, scenes, time, saved settings and the rest of the
// static engine services that the game's scripts call. The host registers each scene's builder,
// starts the first scene and runs the frames; nothing is rendered or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene, nextScene, pressed;
        internal static System.Random random;
        public static bool quit;
        public static string prefsFile = "playerprefs.txt";

        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>A fresh world: every object goes, time starts at 0, and the scene loads.</summary>
        public static void Start(string scene)
        {
            foreach (var g in objects.ToList()) Kill(g);
            doomed.Clear(); invokes.Clear(); routines.Clear();
            CnControls.CnInputManager.axes.Clear();
            Time.now = 0; Time.timeScale = 1;
            random = new System.Random(1);
            quit = false; nextScene = null;
            Load(scene);
        }

        public static GameObject Any(string name) => objects.FirstOrDefault(g => g.name == name);

        public static void Run(double seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02); i++) Frame();
        }

        /// <summary>One 0.02 s frame; a touch or a GUI button pressed by the host is handled in it.</summary>
        public static void Frame(Action touch = null, string guiButton = null)
        {
            Time.now += Time.deltaTime;
            Awaken();
            foreach (var c in Live().Where(c => !c.started).ToList())
            {
                c.started = true;
                if (Call(c, "Start") is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }
            // FixedUpdate runs exactly once per frame, before Update, and not at all while
            // timeScale is 0. Unity runs it on its own fixed timestep, zero or more times a frame.
            if (Time.timeScale > 0) Each("FixedUpdate");
            touch?.Invoke();
            Each("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.now).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (r.routine.Current is WaitForSeconds w && w.until > Time.now) continue;
                if (!r.routine.MoveNext()) routines.Remove(r);
            }
            pressed = guiButton;
            Each("OnGUI");
            pressed = null;
            Flush();
            if (nextScene != null)
            {
                foreach (var g in objects.ToList()) if (!g.transform.root.gameObject.kept) Kill(g);
                Flush();
                Load(nextScene);
                nextScene = null;
            }
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        static IEnumerable<Component> Live() => Active().SelectMany(g => g.components).Where(c => c.awake && (!(c is Behaviour b) || b.enabled)).ToList();

        static void Each(string method)
        {
            foreach (var c in Live()) if (c && c.started && c.gameObject.activeInHierarchy) Call(c, method);
        }

        internal static object Call(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null)?.Invoke(c, args);

        static void Load(string scene)
        {
            activeScene = scene;
            scenes[scene]();
            Awaken();
        }

        // Awake, then OnEnable, for the components of active objects that have not woken yet.
        static void Awaken()
        {
            var fresh = Active().SelectMany(g => g.components).Where(c => !c.awake).ToList();
            foreach (var c in fresh) { c.awake = true; Call(c, "Awake"); }
            foreach (var c in fresh) if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
        }

        static void Flush()
        {
            while (doomed.Count > 0) { Kill(doomed[0]); doomed.RemoveAt(0); }
        }

        static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.children.ToList()) Kill(t.gameObject);
                foreach (var c in g.components.ToList()) Kill(c);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else
            {
                var c = (Component)o;
                c.gameObject.components.Remove(c);
                if (c.awake) Call(c, "OnDestroy");
                invokes.RemoveAll(i => i.owner == c);
                routines.RemoveAll(r => r.owner == c);
            }
            o.destroyed = true;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts a fixed 0.02 s scaled by timeScale, where Unity measures real frame
        /// time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public class WaitForSeconds
    {
        internal readonly double until;
        public WaitForSeconds(float seconds) { until = Time.now + seconds; }
    }

    public static class Random
    {
        /// <summary>
        /// Reseeded with 1 on each Start, so every run gives the same sequence, unlike Unity's
        /// randomly seeded generator.
        /// </summary>
        public static int Range(int min, int max) => Engine.random.Next(min, max);
    }

    /// <summary>Saved settings, kept as key=value lines in Engine.prefsFile.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> data;

        static Dictionary<string, int> Data
        {
            get
            {
                if (file != Engine.prefsFile)
                {
                    file = Engine.prefsFile;
                    data = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                }
                return data;
            }
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static int GetInt(string key) => Data.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value)
        {
            Data[key] = value;
            // Each SetInt rewrites the whole file, where Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(file, data.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Engine.quit = true;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        /// <summary>
        /// The position is ignored; the button counts as pressed only when its text equals the
        /// host's pressed label for this frame.
        /// </summary>
        public static bool Button(Rect position, string text) => Engine.pressed == text;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public class GUIStyle
    {
        public int fontSize;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
