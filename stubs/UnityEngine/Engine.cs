// Stand-in for the Unity engine's player loop and scene loading (Unity can't be had here). The
// start program and the tests drive it: they register scene builders and assets, start the first
// scene and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int loading;
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Ignore Raycast", 2 }, { "UI", 5 } };
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static float fixedStep;

        public static void Register(int buildIndex, string name, Action build) => SceneManager.builders[buildIndex] = Tuple.Create(name, build);
        public static void AddResource(string path, Object asset) => Resources.assets[path] = asset;
        public static void NameLayer(int layer, string name) => layers[name] = layer;

        /// <summary>Loads the first scene, then runs the methods marked to run on load.</summary>
        public static void Start(int firstScene)
        {
            SceneManager.Load(firstScene);
            // Every marked static method runs here once the first scene has loaded, whatever load
            // type its attribute names, while Unity runs methods marked BeforeSceneLoad before the
            // first scene loads.
            foreach (var m in typeof(Engine).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) m.Invoke(null, null);
        }

        /// <summary>Drops every object, scene, routine and input, and sets the clocks back.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear(); routines.Clear(); pendingDestroy.Clear();
            SceneManager.Reset();
            Input.Clear();
            Time.time = Time.unscaledTime = Time.fixedTime = fixedStep = 0;
            Time.timeScale = 1;
        }

        public static void Run(int frames) { for (var i = 0; i < frames; i++) Frame(1 / 60f); }
        public static void RunSeconds(float seconds) => Run((int)Math.Round(seconds * 60));

        /// <summary>One frame: scene loads finish, Start, fixed steps, Update, LateUpdate, the
        /// routines of each part, then destroys.</summary>
        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            SceneManager.Complete();
            foreach (var m in Scripts().Where(m => !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
            // Fixed steps are not capped per frame in this stub, so a long frame runs as many
            // FixedUpdate calls as fit into it, unlike Unity, which limits the time it catches up
            // per frame by Time.maximumDeltaTime.
            for (fixedStep += Time.deltaTime; fixedStep >= Time.fixedDeltaTime - 1e-6f; fixedStep -= Time.fixedDeltaTime)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Call("FixedUpdate");
                Resume("fixed");
            }
            Call("Update");
            Resume("update");
            Call("LateUpdate");
            Resume("end");
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                list.ForEach(DestroyNow);
            }
        }

        static List<MonoBehaviour> Scripts() => objects.Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken && m.enabled).ToList();
        static void Call(string message) { foreach (var m in Scripts()) if (m && m.isActiveAndEnabled) Send(m, message); }
        static void Resume(string part)
        {
            foreach (var c in routines.ToList()) if (c.Ready(part)) c.Step();
            routines.RemoveAll(c => c.done);
        }

        /// <summary>Calls an engine message by name on a script, private ones too.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m;
            var key = c.GetType().FullName + "." + message;
            if (!messages.TryGetValue(key, out m))
            {
                for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                messages[key] = m;
            }
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Awake (once) and OnEnable for the scripts of a tree that has just become active,
        /// or OnDisable for one that has just gone inactive.</summary>
        internal static void Activate(GameObject g, bool on)
        {
            foreach (var m in Reached(g).SelectMany(x => x.components.OfType<MonoBehaviour>()).ToList())
                if (on) Wake(m);
                else if (m.awoken && m.enabled) Send(m, "OnDisable");
        }
        static IEnumerable<GameObject> Reached(GameObject g) =>
            new[] { g }.Concat(g.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Reached(c.gameObject)));

        internal static void Wake(GameObject g) { if (g.activeInHierarchy) Activate(g, true); }
        internal static void Wake(Component c)
        {
            var m = c as MonoBehaviour;
            if (m == null || !m.gameObject.activeInHierarchy) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            var g = o as GameObject;
            var c = o as Component;
            var tree = g != null ? g.Tree().ToList() : new List<GameObject>();
            tree.ForEach(x => objects.Remove(x));
            var scripts = g != null ? tree.SelectMany(x => x.components).ToList() : new List<Component> { c };
            foreach (var m in scripts.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
            {
                if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnDisable");
                Send(m, "OnDestroy");
            }
            foreach (var x in scripts) x.destroyed = true;
            tree.ForEach(x => x.destroyed = true);
            loading++;
            if (g != null) g.transform.SetParent(null, false);
            loading--;
            c?.gameObject.components.Remove(c);
            o.destroyed = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        internal int index;
        internal string name;
    }

    public struct Scene
    {
        internal SceneData data;
        public int buildIndex => data?.index ?? -1;
        public string name => data?.name;
        public bool isLoaded => data != null && SceneManager.loaded.Contains(data);
    }

    /// <summary>Scenes by build index and name, built by the builders that the start program
    /// registers; loads and unloads finish on a later frame.</summary>
    public static class SceneManager
    {
        internal static readonly SortedDictionary<int, Tuple<string, Action>> builders = new SortedDictionary<int, Tuple<string, Action>>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active, creating;
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

        public static int sceneCountInBuildSettings => builders.Count;
        public static Scene GetActiveScene() => new Scene { data = active };
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene.data;
            return true;
        }
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene { data = loaded.FirstOrDefault(d => d.index == buildIndex) };
        public static Scene[] GetAllScenes() => loaded.Select(d => new Scene { data = d }).ToArray();

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) =>
            LoadSceneAsync(builders.FirstOrDefault(b => b.Value.Item1 == sceneName).Key, mode);
        public static AsyncOperation LoadSceneAsync(int buildIndex, LoadSceneMode mode)
        {
            if (!builders.ContainsKey(buildIndex)) throw new ArgumentException("Scene " + buildIndex + " is not in the build");
            // The mode is ignored, so Single keeps the other scenes loaded just as Additive does,
            // unlike Unity, which unloads every loaded scene for Single.
            return Begin(() => Load(buildIndex));
        }
        public static AsyncOperation UnloadSceneAsync(int buildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(buildIndex));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) throw new ArgumentException("Scene to unload is invalid");
            return Begin(() => Unload(scene.data));
        }
        static AsyncOperation Begin(Action finish)
        {
            var op = new AsyncOperation { finish = finish };
            operations.Add(op);
            return op;
        }

        internal static void Complete()
        {
            foreach (var op in operations.Where(o => o.frame < Time.frameCount).ToList())
            {
                operations.Remove(op);
                op.finish();
                op.progress = 1;
                op.isDone = true;
            }
        }

        internal static void Load(int buildIndex)
        {
            var d = new SceneData { index = buildIndex, name = builders[buildIndex].Item1 };
            creating = d;
            Engine.loading++;
            try { builders[buildIndex].Item2(); }
            finally { Engine.loading--; creating = null; }
            loaded.Add(d);
            if (active == null) active = d;
            Console.WriteLine("Scene loaded: " + d.name);
            foreach (var g in Engine.objects.Where(g => g.sceneData == d && g.transform.parent == null).ToList()) Engine.Wake(g);
        }

        static void Unload(SceneData d)
        {
            loaded.Remove(d);
            if (active == d) active = loaded.FirstOrDefault();
            foreach (var g in Engine.objects.Where(g => g.sceneData == d && g.transform.parent == null).ToList()) Engine.DestroyNow(g);
            Console.WriteLine("Scene unloaded: " + d.name);
        }

        internal static void Reset()
        {
            loaded.Clear();
            operations.Clear();
            active = creating = null;
        }
    }
}
