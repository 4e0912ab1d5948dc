// Stand-in for Unity, not Unity: objects and components, the lifecycle found by name, Invoke and
// coroutines in game time, scene loading, and the host's side (build list, frames, quit). Draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Only GameObjects can be passed here, and a component throws InvalidCastException, while
        /// Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // Wie in Unity: ein zerstörtes Objekt ist gleich null
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Alive(Object o) => o is null || o.destroyed ? null : o;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Sync();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is RectTransform rect)
                components[0] = transform.MoveTo(rect);
            else
                components.Add(component);
            if (component is MonoBehaviour behaviour)
                Host.behaviours.Add(behaviour);
            Host.Sync();
            return component;
        }

        Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Inactive children are included, while Unity's overload without arguments leaves them
        /// out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// A method name that no behaviour has is ignored, while Unity by default logs an error
        /// when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var behaviour in GetComponents<MonoBehaviour>())
                behaviour.Call(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        // Weltposition; Kinder folgen ihrem Elternteil hier nicht
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>
        /// worldPositionStays is ignored; positions are world values here, so an object never moves
        /// when it is reparented.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            Host.Sync();
        }

        internal RectTransform MoveTo(RectTransform rect)
        {
            rect.position = position;
            rect.rotation = rotation;
            rect.parent = parent;
            if (parent != null)
                parent.children[parent.children.IndexOf(this)] = rect;
            foreach (var child in children)
                child.parent = rect;
            rect.children.AddRange(children);
            return rect;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled { get => on; set { on = value; Host.Sync(); } }
        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        readonly List<(string method, double time)> invokes = new List<(string, double)>();
        readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Host.time + time));
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routines.Remove(routine);

        void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
                routines.Remove(c);
            else
                c.time = Host.time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal void RunDue()
        {
            foreach (var i in invokes.ToArray())
                if (i.time <= Host.time && invokes.Remove(i))
                    Call(i.method);
            foreach (var c in routines.ToArray())
                if (c.time <= Host.time && routines.Contains(c))
                    Step(c);
        }

        // Unity findet Awake, Update usw. am Namen, auch private
        internal void Call(string method)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                info?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal double time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Die Seite des Players: Build-Liste, Frames, Tasten, Maus, Beenden
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static (string name, Action build)[] scenes;
        internal static string nextScene;
        internal static double time;
        static bool building, syncing, dirty;
        public static string scene { get; private set; }
        public static bool quit { get; internal set; }

        public static void Start(params (string name, Action build)[] buildList)
        {
            foreach (var go in objects.ToArray())
                Remove(go);
            Time.timeScale = 1f;
            Application.targetFrameRate = -1;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            InputSystem.Keyboard.current = new InputSystem.Keyboard();
            InputSystem.Mouse.current = new InputSystem.Mouse();
            doomed.Clear();
            quit = false;
            time = 0;
            nextScene = null;
            scenes = buildList;
            Load(buildList[0].name);
        }

        public static void Release() => InputSystem.Keyboard.current.Hold(new string[0]);
        public static void MoveMouse(Vector2 position) => InputSystem.Mouse.current.position.value = position;

        public static void Frame(params string[] keys)
        {
            InputSystem.Keyboard.current.Hold(keys);
            // deltaTime is a fixed step: at timeScale 1 with no target frame rate it is 1/60, and
            // at 30 frames it is 1/30. Unity measures the real frame time.
            Time.deltaTime = Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            time += Time.deltaTime;
            foreach (var b in behaviours.ToArray())
                if (b.live && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started)
                    b.Call("Update");
            // Only live behaviours run their invokes and coroutines, so deactivating an object
            // pauses them and reactivating resumes them, where Unity stops a deactivated object's
            // coroutines.
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started)
                    b.RunDue();
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started)
                    b.Call("LateUpdate");
            foreach (var go in doomed.ToArray())
                Remove(go);
            doomed.Clear();
            if (nextScene != null)
                Load(nextScene);
        }

        static void Load(string name)
        {
            foreach (var go in objects.ToArray())
                if (!Root(go).kept)
                    Remove(go);
            nextScene = null;
            scene = name;
            building = true;
            Array.Find(scenes, s => s.name == name).build();
            building = false;
            Sync();
        }

        static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);

        static void Remove(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (var b in go.GetComponents<MonoBehaviour>())
            {
                if (b.live)
                {
                    b.live = false;
                    b.Call("OnDisable");
                }
                if (b.awoken)
                    b.Call("OnDestroy");
                b.destroyed = true;
                behaviours.Remove(b);
            }
            foreach (var child in go.transform.children.ToArray())
                Remove(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        // Awake beim ersten Aktivsein, OnEnable/OnDisable bei jedem Wechsel, in der Reihenfolge der Erzeugung
        internal static void Sync()
        {
            dirty = true;
            if (building || syncing)
                return;
            syncing = true;
            while (dirty)
            {
                dirty = false;
                foreach (var b in behaviours.ToArray())
                {
                    if (!b.awoken && b.gameObject.activeInHierarchy)
                    {
                        b.awoken = true;
                        b.Call("Awake");
                    }
                    bool live = b.awoken && !b.destroyed && b.isActiveAndEnabled;
                    if (live != b.live)
                    {
                        b.live = live;
                        b.Call(live ? "OnEnable" : "OnDisable");
                    }
                }
            }
            syncing = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;
        /// <summary>
        /// Returns no AsyncOperation and, like LoadScene here, loads at the end of the current
        /// frame.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Host.nextScene = Host.scenes[sceneBuildIndex].name;
    }
}
