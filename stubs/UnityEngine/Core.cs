// Stand-in for the Unity engine (Unity can't be had here): objects, components, the hierarchy,
// scripts and routines, as the game's scripts and UniRx's Unity bridge use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Clone(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var c = Clone(original, parent, true);
            var t = (c as GameObject)?.transform ?? (c as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            return c;
        }

        /// <summary>Clones a GameObject tree with its components (references inside the tree
        /// pointing at the copies, events copied), then wakes it; other assets are copied.</summary>
        static T Clone<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var go = (original as GameObject) ?? (original as Component)?.gameObject;
            if (go == null)
                return (T)original.MemberwiseClone();
            var map = new Dictionary<Object, Object>();
            Engine.loading++;
            var clone = go.CloneTree(map);
            clone.name = go.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                        else if (v is Events.UnityEventBase e) f.SetValue(c, e.Copy());
                    }
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            Engine.loading--;
            Engine.Wake(clone);
            return (T)map[original];
        }

        public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = (obj as GameObject) ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.sceneData = null;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneManagement.SceneData sceneData = SceneManagement.SceneManager.creating ?? SceneManagement.SceneManager.active;
        public bool activeSelf { get; private set; } = true;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var go = new GameObject(name) { activeSelf = activeSelf, layer = layer, tag = tag };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1))
                map[c] = go.Add(c.Copy());
            foreach (var child in transform.children)
                child.gameObject.CloneTree(map).transform.SetParent(go.transform, false);
            return go;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = Add((Component)System.Activator.CreateInstance(type, true));
            if (activeInHierarchy && Engine.loading == 0) Engine.Wake(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && Engine.loading == 0) Engine.Activate(this, value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.GetComponents<T>()) return c;
            return default(T);
        }
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        public static T FindObjectOfType<T>() where T : Object => Object.FindObjectOfType<T>();
    }

    public class MissingReferenceException : Exception { public MissingReferenceException(string m) : base(m) { } }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => destroyed ? throw new MissingReferenceException(GetType().Name + " has been destroyed") : gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public bool IsChildOf(Transform p) => this == p || _parent != null && _parent.IsChildOf(p);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var pos = position;
            var rot = rotation;
            var was = gameObject.activeInHierarchy;
            var scene = root.gameObject.sceneData;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (p == null) gameObject.sceneData = scene;
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy && Engine.loading == 0) Engine.Activate(gameObject, !was);
        }

        /// <summary>A child by name, or a path of names split by '/'.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
                if ((t = t?.children.FirstOrDefault(c => c.name == n)) == null) return null;
            return t;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            return c;
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.routines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal int frame = Time.frameCount;
        internal Action finish;
    }

    /// <summary>A running routine: nested routines stack up; what it waits for decides in which
    /// part of the frame it goes on.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal bool done;

        internal void Step()
        {
            while (!done)
            {
                if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    wait = null;
                    continue;
                }
                wait = stack.Peek().Current;
                if (wait is IEnumerator e2) { stack.Push(e2); continue; }
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                return;
            }
        }

        /// <summary>Whether what it waits for lets it go on in this part of the frame.</summary>
        internal bool Ready(string part)
        {
            if (done) return false;
            if (wait is WaitForFixedUpdate) return part == "fixed";
            if (wait is WaitForEndOfFrame) return part == "end";
            if (part != "update") return false;
            if (wait is WaitForSeconds) return Time.time >= until - 1e-5f;
            if (wait is AsyncOperation a) return a.isDone;
            if (wait is Coroutine c) return c.done;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public class PropertyAttribute : Attribute { }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class CreateAssetMenuAttribute : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class DisallowMultipleComponent : Attribute { }
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime, fixedTime, fixedDeltaTime = .02f, timeScale = 1;
        public static int frameCount;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message, Object context = null) => Console.WriteLine(message);
        public static void LogWarning(object message, Object context = null) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message, Object context = null) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e, Object context = null) => Console.WriteLine("Exception: " + e);
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
    }

    /// <summary>Pointer and axes as the start program or a test sets them; a press is "down" for
    /// one frame and held until its release.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Queue<Action> script = new Queue<Action>();

        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void Tap(float x, float y)
        {
            script.Enqueue(() => { mousePosition = new Vector3(x, y); down = held = true; });
            script.Enqueue(() => held = false);
        }
        /// <summary>A swipe from the screen centre, spread over ten frames.</summary>
        public static void Drag(float dx, float dy)
        {
            script.Enqueue(() => { mousePosition = new Vector3(Screen.width / 2, Screen.height / 2); down = held = true; });
            for (var i = 0; i < 10; i++)
                script.Enqueue(() => mousePosition += new Vector3(dx / 10, dy / 10));
            script.Enqueue(() => held = false);
        }
        internal static void NextFrame()
        {
            down = false;
            if (script.Count > 0) script.Dequeue()();
        }
        internal static void Clear() { script.Clear(); axes.Clear(); held = down = false; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object { Object o; return assets.TryGetValue(path, out o) ? o as T : null; }
        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => a.Key == path || a.Key.StartsWith(path + "/")).OrderBy(a => a.Key).Select(a => a.Value).OfType<T>().ToArray();
    }

    /// <summary>Whole numbers by key, kept in memory and written to a plain key=value file.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string _path;
        public static string path
        {
            get { return _path; }
            set
            {
                _path = value;
                values = new Dictionary<string, int>();
                if (value != null && System.IO.File.Exists(value))
                    foreach (var l in System.IO.File.ReadAllLines(value).Select(l => l.Split('=')).Where(l => l.Length == 2))
                        values[l[0]] = int.Parse(l[1]);
            }
        }
        static Dictionary<string, int> Values => values ?? (values = new Dictionary<string, int>());
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            if (_path != null) System.IO.File.WriteAllLines(_path, Values.Select(v => v.Key + "=" + v.Value));
        }
    }
}
