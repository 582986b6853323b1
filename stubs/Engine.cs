// Stand-in for the Unity engine (UnityEngine): not Unity. A plain runtime that runs the game's scripts on .NET:
// objects, components, the lifecycle, coroutines, Invoke, Instantiate and the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The frame loop and the scene's objects; the host program drives it.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<(float at, MonoBehaviour target, string method, float repeat)> invokes = new List<(float, MonoBehaviour, string, float)>();
        /// <summary>While true (the host builds a scene), components wait for <see cref="Activate"/> to come to life.</summary>
        public static bool Loading;
        public static DateTime Clock = DateTime.UtcNow;
        public static Action SceneBuilder;
        internal static int sceneToLoad = -1;
        static readonly List<(float at, Action action)> later = new List<(float, Action)>();

        /// <summary>Runs an action after some seconds of game time, as an SDK delivers an answer that comes later.</summary>
        public static void Later(float seconds, Action action) => later.Add((Time.time + seconds, action));

        public static IEnumerable<GameObject> Objects => sceneObjects.Where(g => g != null);

        /// <summary>Brings every scene object to life as a scene load does: Awake and OnEnable for all, then Start at the first frame.</summary>
        public static void Activate()
        {
            Loading = false;
            foreach (var go in sceneObjects.ToList())
                if (go != null && go.activeInHierarchy) foreach (var c in go.components.ToList()) (c as MonoBehaviour)?.Wake();
            foreach (var go in sceneObjects.ToList())
                if (go != null && go.activeInHierarchy) foreach (var c in go.components.ToList()) (c as MonoBehaviour)?.Enable();
        }

        /// <summary>Runs one frame of dt seconds of game time: Start, Update, coroutines, Invoke, LateUpdate, destruction.</summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Clock = Clock.AddSeconds(dt);
            var answers = later.Where(l => l.at <= Time.time).ToList();
            later.RemoveAll(l => l.at <= Time.time);
            foreach (var a in answers) a.action();
            var live = Behaviours();
            foreach (var b in live) if (b.Alive) b.EnsureStarted();
            // Only Start, Update and LateUpdate go out each frame. This stub never sends
            // FixedUpdate, which Unity calls on each fixed physics step.
            foreach (var b in live) if (b.Alive) b.Message("Update");
            foreach (var b in live) if (b.gameObject != null) b.RunCoroutines();
            RunInvokes();
            LeanTween.Tick(Time.deltaTime);
            foreach (var b in live) if (b.Alive) b.Message("LateUpdate");
            Input.EndFrame();
            FlushDestroy();
            if (sceneToLoad >= 0) ReloadScene();
        }

        /// <summary>The live, enabled scripts of the scene (the engine's own components get no messages).</summary>
        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in sceneObjects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour m && m.enabled && c.GetType().Assembly != typeof(Engine).Assembly) list.Add(m);
            return list;
        }

        static void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var inv = invokes[i];
                if (inv.target == null) { invokes.RemoveAt(i--); continue; }
                if (inv.at > Time.time) continue;
                if (inv.repeat > 0) invokes[i] = (inv.at + inv.repeat, inv.target, inv.method, inv.repeat);
                else invokes.RemoveAt(i--);
                inv.target.Message(inv.method);
            }
        }

        /// <summary>Sends a message to every live behaviour of the scene, such as OnApplicationPause or OnApplicationQuit.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Behaviours().ToList()) b.Message(message, args);
            PlayerPrefs.Save();
        }

        internal static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) o.DestroyNow();
            }
        }

        /// <summary>Destroys the whole scene but what DontDestroyOnLoad keeps, and builds it again through SceneBuilder.</summary>
        internal static void ReloadScene()
        {
            sceneToLoad = -1;
            foreach (var go in sceneObjects.ToList())
                if (go != null && go.transform.parent == null && !go.keep) Object.Destroy(go);
            FlushDestroy();
            invokes.RemoveAll(i => i.target == null);
            LeanTween.Clear();
            Loading = true;
            SceneBuilder?.Invoke();
            Activate();
        }

        /// <summary>Forgets every object, for a new start in the same process.</summary>
        public static void Reset()
        {
            foreach (var go in sceneObjects.ToList()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            sceneObjects.Clear(); pendingDestroy.Clear(); invokes.Clear(); later.Clear(); LeanTween.Clear();
            Time.time = 0; Time.timeScale = 1; sceneToLoad = -1; Loading = false; Camera.main = null;
        }
    }

    public class Object
    {
        internal bool destroyed;
        public string name;

        internal bool Alive => !destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";
        /// <summary>
        /// The ID here is the object's default hash code, which two objects can share. Unity gives
        /// each loaded object its own instance ID.
        /// </summary>
        public int GetInstanceID() => base.GetHashCode();

        internal virtual void DestroyNow() { destroyed = true; }

        public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);
    }


    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keep;
        internal bool isPrefab;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.sceneObjects.Add(this);
        }

        /// <summary>Makes this object and its children a prefab: kept out of the scene, copied by Instantiate.</summary>
        public void MarkPrefab()
        {
            isPrefab = true;
            Engine.sceneObjects.Remove(this);
            foreach (Transform c in transform) c.gameObject.MarkPrefab();
        }

        /// <summary>Gives the object a RectTransform in place of its Transform, as a UI object has.</summary>
        public RectTransform MakeRect()
        {
            if (transform is RectTransform r) return r;
            var old = transform;
            r = new RectTransform();
            r.Attach(this);
            r.CopyFrom(old);
            components[components.IndexOf(old)] = r;
            transform = r;
            return r;
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was == now || isPrefab || Engine.Loading) return;
            if (now) WakeTree(this); else SleepTree(this);
        }

        internal static void WakeTree(GameObject go)
        {
            if (!go.activeSelfValue) return;
            foreach (var c in go.components.ToList()) if (c is MonoBehaviour m) m.Wake();
            foreach (var c in go.components.ToList()) if (c is MonoBehaviour m) m.Enable();
            foreach (Transform ch in go.transform.Children()) WakeTree(ch.gameObject);
        }

        internal static void SleepTree(GameObject go)
        {
            foreach (var c in go.components.ToList()) if (c is MonoBehaviour m) m.Disable();
            foreach (Transform ch in go.transform.Children()) if (ch.gameObject.activeSelfValue) SleepTree(ch.gameObject);
        }


        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform)) return MakeRect();
            var c = (Component)Activator.CreateInstance(t, true);
            c.Attach(this);
            components.Add(c);
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.type) == null) AddComponent(rc.type);
            if (c is MonoBehaviour m && !Engine.Loading && !isPrefab && activeInHierarchy) { m.Wake(); m.Enable(); }
            return c;
        }

        public T GetComponent<T>() => transform.GetComponent<T>();
        public Component GetComponent(Type t) => transform.GetComponent(t);
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponents<T>() => transform.GetComponents<T>();

        /// <summary>Calls the method of that name on every live script of the object, as the engine sends OnMouseDrag.</summary>
        public void SendMessage(string methodName)
        {
            // A name that no script on the object defines is ignored silently here. Unity's
            // SendMessage, with its default RequireReceiver option, logs an error in that case.
            foreach (var c in components.ToList()) if (c is MonoBehaviour m && m.Alive) m.Message(methodName);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform ch in transform.Children().ToList()) ch.gameObject.DestroyNow();
            if (activeInHierarchy && !isPrefab) foreach (var c in components.ToList()) (c as MonoBehaviour)?.Disable();
            foreach (var c in components.ToList()) { if (c is MonoBehaviour m && m.awoken) m.Message("OnDestroy"); c.destroyed = true; }
            transform.SetParent(null);
            destroyed = true;
            Engine.sceneObjects.Remove(this);
        }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        internal virtual void Attach(GameObject go) { owner = go; name = go.name; }

        public T GetComponent<T>() { foreach (var c in owner.components) if (c is T t && c.Alive) return t; return default; }
        public Component GetComponent(Type type) => owner.components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.Alive);
        public T[] GetComponents<T>() => owner.components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.activeSelf) return;
                list.AddRange(t.gameObject.components.OfType<T>());
                foreach (Transform c in t) Walk(c);
            }
            Walk(transform);
            return list.ToArray();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is MonoBehaviour m && owner.activeInHierarchy) { m.Disable(); if (m.awoken) m.Message("OnDestroy"); }
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour m && gameObject.activeInHierarchy && !Engine.Loading && !gameObject.isPrefab)
                { if (value) { m.Wake(); m.Enable(); } else m.Disable(); }
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, isEnabled;
        readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();


        internal void Wake() { if (awoken) return; awoken = true; Message("Awake"); }
        internal void Enable() { if (isEnabled || !enabled || !awoken || !gameObject.activeInHierarchy) return; isEnabled = true; Message("OnEnable"); }
        internal void Disable()
        {
            if (!isEnabled) return;
            isEnabled = false;
            StopAllCoroutines();
            Message("OnDisable");
        }
        internal void EnsureStarted() { if (started || !awoken) return; started = true; Message("Start"); }

        static MethodInfo Find(Type t, string name, int argCount)
        {
            lock (methods)
            {
                if (methods.TryGetValue((t, name, argCount), out var m)) return m;
                for (var ty = t; ty != null && m == null; ty = ty.BaseType)
                    m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
                methods[(t, name, argCount)] = m;
                return m;
            }
        }

        /// <summary>Calls a method by name as the engine does for its messages, Invoke and animation events.</summary>
        internal object Message(string name, params object[] args)
        {
            var m = Find(GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                var r = m.Invoke(this, args);
                if (r is IEnumerator e && name == "Start") StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
        }

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        /// <summary>
        /// A method name that the script lacks gives null here without any log. Unity logs that the
        /// coroutine couldn't be started.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) => Begin(Message(methodName) as IEnumerator, methodName);
        public Coroutine StartCoroutine(string methodName, object value) => Begin(Message(methodName, value) as IEnumerator, methodName);

        Coroutine Begin(IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        public void StopCoroutine(string methodName) { foreach (var c in coroutines.Where(c => c.methodName == methodName).ToList()) Stop(c); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines.Where(c => c.stack.Contains(routine)).ToList()) Stop(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Stop(routine); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToList()) Stop(c); }
        void Stop(Coroutine c) { c.done = true; coroutines.Remove(c); }

        internal void RunCoroutines()
        {
            if (coroutines.Count == 0) return;
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!Ready(co)) continue;
                Advance(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case Coroutine other: return other.done;
                case WWW w: return w.isDone;
                // WaitForFixedUpdate falls through to this case, so the coroutine resumes at the
                // next frame's coroutine pass. In Unity it resumes after a physics step.
                default: return true;
            }
        }

        void Advance(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); break; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); co.waitFor = null; continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName, 0));
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Data assets: plain objects that the host fills from the game's data file.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// No Awake or OnEnable is sent to the new instance. Unity calls both when CreateInstance
        /// makes a ScriptableObject.
        /// </summary>
        public static ScriptableObject CreateInstance(Type t) { var o = (ScriptableObject)Activator.CreateInstance(t, true); o.name = t.Name; return o; }
    }
}
