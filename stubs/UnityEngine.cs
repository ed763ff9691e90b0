// Stand-in for the UnityEngine core (objects, components, transforms, lifecycle, coroutines,
// resources and scene loading). Unity can't run here, so this plain replacement does what the
// game's scripts expect of the engine, and Engine gives the host program the player's part.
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
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Makes a fresh copy of a prefab from the builder that the host registered for its path.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            bool wasBuilding = Engine.building;
            Engine.building = true;
            GameObject copy;
            try { copy = Engine.Prefabs[((GameObject)original).prefabPath](); }
            finally { Engine.building = wasBuilding; }
            if (!wasBuilding) Engine.Awaken(Engine.Scripts(copy));
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>
        /// Takes effect at the end of the frame, as in Unity.
        /// </summary>
        public static void Destroy(Object obj) { Engine.toDestroy.Add((GameObject)obj); }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string prefabPath;
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Listing typeof(RectTransform) gives the object a RectTransform, as in Unity.
        /// </summary>
        public GameObject(string name, params Type[] components) : this(name, (string)null)
        {
            if (components.Contains(typeof(RectTransform)))
                this.components[0] = transform = new RectTransform { gameObject = this };
            Engine.roots.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        internal GameObject(string name, string prefabPath)
        {
            this.name = name;
            this.prefabPath = prefabPath;
            components.Add(transform = new Transform { gameObject = this });
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) Engine.StopCoroutines(this);
            else if (!was && activeInHierarchy && !Engine.building) Engine.Awaken(Engine.Scripts(this));
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Depth first from this object, on active objects only, as in Unity.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return Engine.Tree(this).Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                if (!Engine.building && activeInHierarchy) Engine.Awaken(new[] { b });
            }
            return c;
        }

        /// <summary>
        /// Calls the named method on every script of this object; a method that takes no parameter
        /// is called without the value, as in Unity.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(b.GetType(), methodName);
                if (m == null) continue;
                received = true;
                try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine up to its first yield at once; Engine.Frame resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.routines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) Engine.Finish(routine);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator body;
        internal bool done;
        internal object wait;
        internal float resumeAt;
        internal int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; this.body = body; }

        internal bool Ready
        {
            get
            {
                if (Engine.frameCount <= yieldFrame) return false;
                if (wait is WaitForSeconds) return Time.time >= resumeAt;
                if (wait is Coroutine inner) return inner.done;
                return true;
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get { return _parent; } }
        public int childCount { get { return children.Count; } }
        public Vector3 lossyScale { get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        /// <summary>
        /// The world position follows the parents' positions and scales (there is no rotation).
        /// </summary>
        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent is null ? value : Divide(value - _parent.position, _parent.lossyScale); }
        }

        /// <summary>
        /// Keeps the world position and scale, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            if (_parent is null) Engine.roots.Remove(gameObject); else _parent.children.Remove(this);
            _parent = p;
            if (p is null) Engine.roots.Add(gameObject); else p.children.Add(this);
            position = pos;
            localScale = p is null ? scale : Divide(scale, p.lossyScale);
        }

        // A zero scale, as on a hidden panel, is left out of the division.
        static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? v.x : v.x / s.x, s.y == 0 ? v.y : v.y / s.y, s.z == 0 ? v.z : v.z / s.z);
        }

        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetSiblingIndex(int index)
        {
            if (_parent is null)
            {
                Engine.roots.Remove(gameObject);
                Engine.roots.Insert(Math.Clamp(index, 0, Engine.roots.Count), gameObject);
                return;
            }
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
        }
    }

    /// <summary>
    /// The pivot is the centre; sizeDelta is the rectangle's size in local units.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right, as in Unity.
        /// </summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Vector3 half = Vector3.Scale(lossyScale, new Vector3(sizeDelta.x, sizeDelta.y)) / 2;
            Vector3 c = position;
            fourCornersArray[0] = new Vector3(c.x - half.x, c.y - half.y, c.z);
            fourCornersArray[1] = new Vector3(c.x - half.x, c.y + half.y, c.z);
            fourCornersArray[2] = new Vector3(c.x + half.x, c.y + half.y, c.z);
            fourCornersArray[3] = new Vector3(c.x + half.x, c.y - half.y, c.z);
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load<GameObject>(path); }

        /// <summary>
        /// A prefab comes from the builder the host registered for its path. The game's art is
        /// missing here, so a Sprite or an AudioClip is a blank placeholder named after its path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return Engine.Prefabs.ContainsKey(path) ? (T)(Object)new GameObject(path, path) : null;
            T art = (T)Activator.CreateInstance(typeof(T), true);
            art.name = path;
            return art;
        }

        /// <summary>
        /// The sprite sheets are missing art too, so they hold no sprites.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
    }

    public class Sprite : Object { Sprite() { } }

    public class AudioClip : Object { AudioClip() { } }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The host's side of the stand-in: it builds scenes and prefabs, steps frames, clicks and
    /// pauses, as the Unity player would.
    /// </summary>
    public static class Engine
    {
        /// <summary>Builds the named scene's objects and wires their fields.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Builders of the prefabs that Resources.Load serves, by path.</summary>
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        /// <summary>What a device would show or sound: sounds, vibrations and ads, for the host to show.</summary>
        public static readonly List<string> Happened = new List<string>();

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static bool building;
        internal static int frameCount;
        internal static string pendingScene;

        /// <summary>True while a Start, a coroutine, a destroy or a scene load is pending.</summary>
        public static bool Busy
        {
            get { return routines.Count > 0 || toDestroy.Count > 0 || pendingScene != null || behaviours.Any(b => !b.started && b.isActiveAndEnabled); }
        }

        /// <summary>
        /// Ends every object of the old scene, builds the new one, then wakes its scripts.
        /// </summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in roots.ToList()) Kill(go);
            roots.Clear();
            building = true;
            try { SceneBuilder(name); }
            finally { building = false; }
            Awaken(Objects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList());
        }

        /// <summary>
        /// One frame: Start and Update of the active scripts, then the coroutines that may resume,
        /// then the destroys and a scene load asked for during the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in behaviours.ToList().Where(b => !b.destroyed && b.isActiveAndEnabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.ToList().Where(b => !b.destroyed && b.isActiveAndEnabled && b.started))
                Call(b, "Update");
            foreach (Coroutine c in routines.ToList().Where(c => !c.done && c.Ready))
                Step(c);
            Input.EndFrame();
            foreach (GameObject go in toDestroy.ToList()) Kill(go);
            toDestroy.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>
        /// Runs a click or another host call; an exception is logged and ends only that call.
        /// </summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>What a phone sends when the app goes to the background.</summary>
        public static void Pause()
        {
            foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.isActiveAndEnabled))
                Call(b, "OnApplicationPause", true);
        }

        /// <summary>Quitting writes the player prefs, as Unity does.</summary>
        public static void Quit() { PlayerPrefs.Save(); }

        internal static IEnumerable<GameObject> Objects() { return roots.ToList().SelectMany(Tree); }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }

        internal static List<MonoBehaviour> Scripts(GameObject go)
        {
            return Tree(go).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Awake once, when the object is first active, then OnEnable.
        /// </summary>
        internal static void Awaken(IEnumerable<MonoBehaviour> scripts)
        {
            foreach (MonoBehaviour b in scripts.Where(b => b.gameObject.activeInHierarchy))
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.isActiveAndEnabled) Call(b, "OnEnable");
            }
        }

        internal static void StopCoroutines(GameObject go)
        {
            HashSet<GameObject> tree = new HashSet<GameObject>(Tree(go));
            foreach (Coroutine c in routines.Where(c => tree.Contains(c.owner.gameObject)).ToList())
                Finish(c);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            StopCoroutines(go);
            foreach (GameObject o in Tree(go).ToList())
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            behaviours.RemoveAll(b => b.destroyed);
            roots.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.body.MoveNext())
                {
                    Finish(c);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(c);
                return;
            }
            c.wait = c.body.Current;
            c.yieldFrame = frameCount;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        internal static void Finish(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
                methods[(type, name)] = found = FindMethod(type, name);
            return found;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        static void Call(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
