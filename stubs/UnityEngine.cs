// Stand-in for the Unity engine (UnityEngine): objects and components with their lifecycle, frames,
// timers, coroutines, scene loading, Resources, PlayerPrefs and the maths the game's scripts call.
// Not the engine: a plain host for the scripts. Host is the hook the console player (play/) uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: registers scenes and prefabs, presses keys, runs frames.</summary>
    public static class Host
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        public static readonly List<string> Lines = new List<string>();
        public static bool Quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
        internal static readonly List<(float at, Object o)> doomed = new List<(float, Object)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string pendingScene;
        internal static bool building;

        public static void Print(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        public static void Press(KeyCode key) { keys.Add(key); }

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => o.transform.parent == null && !o.asset).ToList(); }
        }

        public static void Frame(float dt = 0.1f)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.realtimeSinceStartup += dt;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live)
                if (!b.started && b.Running) { b.started = true; Call(b, "Start"); }
            foreach (var b in live)
                if (b.started && b.Running) Call(b, "Update");
            float now = Time.time + 0.001f;
            var due = timers.FindAll(t => t.at <= now);
            timers.RemoveAll(t => t.at <= now);
            foreach (var t in due) t.act();
            DG.Tweening.DOTween.Step(dt);
            keys.Clear();
            var gone = doomed.FindAll(d => d.at <= now);
            doomed.RemoveAll(d => d.at <= now);
            foreach (var d in gone) DestroyNow(d.o);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Destroys all but the DontDestroyOnLoad objects, then builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (var o in Roots.Where(o => !o.keep)) DestroyNow(o);
            Application.loadedLevelName = name;
            Print("[scene] " + name);
            Action build;
            if (Scenes.TryGetValue(name ?? "", out build)) build();
            else Print("[scene] no scene named " + name);
        }

        /// <summary>Back to a blank engine: no objects, timers, tweens or saved prefs.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) DestroyNow(o);
            loaded.Clear();
            timers.Clear();
            doomed.Clear();
            keys.Clear();
            Lines.Clear();
            PlayerPrefs.DeleteAll();
            DG.Tweening.DOTween.tweens.Clear();
            Time.time = Time.realtimeSinceStartup = 0;
            pendingScene = null;
            Quit = false;
        }

        internal static void DestroyNow(Object o)
        {
            var g = o as GameObject;
            if (g != null)
            {
                g.destroyed = true;
                g.Refresh();
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components) { if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy"); c.destroyed = true; }
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else if (o is Component c && c.go != null)
            {
                c.destroyed = true;
                (c as MonoBehaviour)?.Refresh(false);
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static Object Load(string path, Type type)
        {
            Object o;
            if (loaded.TryGetValue(type.Name + ":" + path, out o)) return o;
            Func<GameObject> make;
            // A Sprite path, or any path no prefab is registered for, gives a new blank object,
            // cached per type and path. Unity's Resources.Load returns null when nothing is at the
            // path.
            if (type == typeof(Sprite)) o = new Sprite();
            else if (Prefabs.TryGetValue(path, out make))
            {
                building = true;
                try { o = make(); } finally { building = false; }
            }
            else
            {
                building = true;
                o = new GameObject(Path.GetFileName(path));
                building = false;
            }
            o.name = o.name ?? Path.GetFileName(path);
            return loaded[type.Name + ":" + path] = o;
        }

        internal static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = Clone(source, map, true);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.SetActive(source.active);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, bool top = false)
        {
            var copy = new GameObject(source.name);
            copy.active = !top && source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        // Copies what Unity would serialize (public fields that are not readonly); links into
        // the copied hierarchy point at the copy.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    // Values that are not engine objects are assigned by reference, so a List or
                    // plain class field on the copy is shared with the original, where Unity's
                    // serialized copy gets its own. Private [SerializeField] fields are not copied
                    // at all, though Unity copies them.
                    object v = f.GetValue(from);
                    Object linked;
                    if (v is Object && map.TryGetValue((Object)v, out linked)) v = linked;
                    else if (v is Object[])
                    {
                        var array = (Array)((Array)v).Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) is Object e && map.TryGetValue(e, out linked)) array.SetValue(linked, i);
                        v = array;
                    }
                    f.SetValue(to, v);
                }
        }

        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo none = null;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var p = m.GetParameters();
                    if (p.Length == 1 && value != null && (p[0].ParameterType.IsInstanceOfType(value) || value is IConvertible && p[0].ParameterType.IsPrimitive))
                        return m;
                    if (none == null && (p.Length == 0 || p.Length == 1 && value == null && p[0].IsOptional)) none = m;
                }
            return none;
        }

        internal static void Invoke(object target, MethodInfo m, object value)
        {
            var p = m.GetParameters();
            object[] args = p.Length == 0 ? null : new[] { value == null ? p[0].DefaultValue : value is IConvertible ? Convert.ChangeType(value, p[0].ParameterType) : value };
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Call(object target, string method)
        {
            var m = Find(target.GetType(), method, null);
            if (m != null) Invoke(target, m, null);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner || !owner.gameObject.activeInHierarchy || !routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            timers.Add((Time.time + (wait == null ? 0 : wait.seconds), () => Step(owner, routine)));
        }
    }

    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public static void Destroy(Object o, float t = 0)
        {
            if (!(o is null)) Host.doomed.Add((Time.time + t, o));
        }
        public static Object Instantiate(Object original) { return Host.Instantiate(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original); }
        public static void DontDestroyOnLoad(Object o)
        {
            // Given a child, this walks up and marks the root, so the whole hierarchy survives
            // scene loads. Unity honours only root objects and warns otherwise.
            var g = o as GameObject ?? ((Component)o).gameObject;
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            g.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return Host.objects.Where(o => includeInactive ? !o.Root.asset : o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            asset = Host.building;
            transform = Attach(new RectTransform());
            Host.objects.Add(this);
        }

        internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (destroyed) return;
            active = value;
            Refresh();
        }

        internal void Refresh()
        {
            bool on = activeInHierarchy;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Refresh(on);
            foreach (var child in transform.children.ToList()) child.gameObject.Refresh();
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            (c as MonoBehaviour)?.Refresh(activeInHierarchy);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>Calls the method on every component that has it: no parameter, or one that takes the value.</summary>
        public void SendMessage(string method, object value = null)
        {
            bool received = false;
            foreach (var c in components.ToList())
            {
                var m = Host.Find(c.GetType(), method, value);
                if (m == null) continue;
                received = true;
                Host.Invoke(c, m, value);
            }
            if (!received) Host.Print("[error] SendMessage " + method + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; (this as MonoBehaviour)?.Refresh(go.activeInHierarchy); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledNow, started;
        internal bool Running { get { return !destroyed && enabled && go.activeInHierarchy; } }

        internal void Refresh(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Host.Call(this, "Awake");
            }
            bool want = on && enabled && !destroyed;
            if (want == enabledNow) return;
            enabledNow = want;
            Host.Call(this, want ? "OnEnable" : "OnDisable");
        }

        public void Invoke(string method, float time)
        {
            Host.timers.Add((Time.time + time, () => { if (this) Host.Call(this, method); }));
        }

        /// <summary>
        /// Returns nothing and offers no way to stop the routine, where Unity returns a Coroutine.
        /// Any yielded value other than WaitForSeconds, null included, adds no delay. A routine
        /// started during Update therefore resumes in that same frame's timer pass, not on the next
        /// frame as Unity's yield null does.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Host.Step(this, routine); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }

        /// <summary>
        /// worldPositionStays is ignored. A child's position, rotation and scale never follow its
        /// parent, and InverseTransformPoint uses only this transform, unlike Unity's hierarchy.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            go.Refresh();
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { if (value.magnitude > 0) rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var v = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material own;
        public Material material { get { return own ?? (own = new Material()); } }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Plain fields only: no physics step reads them, so velocity never moves the transform as
        /// it would in Unity.
        /// </summary>
        public Vector3 velocity, angularVelocity;
    }

    public class Collider : Component { }

    /// <summary>Keeps the state it was told to play; no animation runs.</summary>
    public class Animator : Component
    {
        public string state;
        public float speed = 1, normalizedTime;
        public void Play(string stateName, int layer = -1, float time = 0) { state = stateName; normalizedTime = time; }
        public void CrossFade(string stateName, float duration) { state = stateName; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>No colliders exist here, so a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            return false;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { None, C, V, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Only prints and sets Host.Quit, so nothing stops here; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Host.Print("[app] quit");
            Host.Quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print("[log] " + message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T fallback) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    /// <summary>Prefabs registered by the host by path; the data file from the Resources folder; anything
    /// else is a blank placeholder (missing art).</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Host.Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(TextAsset)) return Host.Load(path, typeof(T)) as T;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in Unity, the scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
