// Stand-in for the Unity engine's player loop: lifecycle, frame step, destroy queue (host/test hooks; the Unity engine is not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s of unscaled time, instead of a measured frame time as
        /// in Unity, so game time here depends only on how many times Step is called.
        /// </summary>
        const float FrameTime = 1f / 60f;
        /// <summary>host/test hook: where Debug.Log lines and sounds go.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>host/test hook: set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>Raised by Reset so other stand-ins clear their static state.</summary>
        internal static event Action Resetting;
        /// <summary>Raised at the end of each frame's LateUpdate with the scaled delta time.</summary>
        internal static event Action<float> FrameEnd;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Component> pending = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static bool building;
        internal static double time;

        internal class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
        }

        /// <summary>host/test hook: every live scene object (not prefabs), in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && !go.prefab) yield return go;
            }
        }

        /// <summary>host/test hook: takes an object and its children out of the scene as a prefab.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            MarkPrefab(go.transform);
            return go;
        }
        static void MarkPrefab(Transform t)
        {
            t.gameObject.prefab = true;
            foreach (Transform c in t.children) MarkPrefab(c);
        }

        /// <summary>host/test hook: runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            // A coroutine started during this frame ran to its first yield already; it resumes next frame.
            Coroutine[] running = coroutines.ToArray();

            foreach (Component c in components.ToArray())
            {
                if (!c.started && c.awoken && Live(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            // One fixed step a frame: FixedUpdate, then the physics step with its collision callbacks.
            if (Time.timeScale > 0f)
            {
                // One FixedUpdate and one physics step run per frame, using that frame's scaled
                // delta. Unity instead runs them at Time.fixedDeltaTime, zero or several times per
                // frame.
                Run("FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
            }
            Run("Update");

            // Destroying or deactivating an object has already stopped its coroutines.
            foreach (Coroutine co in running)
                if (!co.done && !co.Waiting) co.Advance();
            coroutines.RemoveAll(co => co.done);

            foreach (Pending p in invokes.ToArray())
            {
                if (p.at > time + 1e-6 || !invokes.Contains(p)) continue;
                invokes.Remove(p);
                if (!p.owner.destroyed) Call(p.owner, p.method);
            }

            Run("LateUpdate");
            FrameEnd?.Invoke(Time.deltaTime);

            DestroyDue();
            SceneManagement.SceneManager.LoadPending();
            Input.EndFrame();
        }

        /// <summary>Destroys what Destroy queued for now or earlier (also right after a scene's build).</summary>
        internal static void DestroyDue()
        {
            List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(d => d.Value <= time + 1e-6);
            destroyQueue.RemoveAll(d => d.Value <= time + 1e-6);
            foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static bool Live(Component c)
        {
            return !c.destroyed && c.IsOn && c.gameObject.activeInHierarchy;
        }

        static void Run(string method)
        {
            // Only what is live as the pass begins: an object switched on during it waits for the next frame.
            foreach (Component c in components.FindAll(c => c.started && Live(c)))
                if (Live(c)) Call(c, method);
        }

        /// <summary>host/test hook: destroys everything and clears the engine's static state.</summary>
        public static void Reset(string persistentDataPath)
        {
            building = false;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            components.Clear();
            pending.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            time = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            QuitRequested = false;
            Input.Clear();
            Screen.Clear();
            QualitySettings.vSyncCount = 1;
            Application.targetFrameRate = -1;
            SceneManagement.SceneManager.Clear();
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Load();
            Resetting?.Invoke();
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (building)
            {
                if (!pending.Contains(c)) pending.Add(c);
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c.destroyed || !c.gameObject.activeInHierarchy || !c.IsOn || c.enableCalled) return;
            c.enableCalled = true;
            Call(c, "OnEnable");
        }

        internal static void Sleep(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Call(c, "OnDisable");
        }

        internal static void WakePending()
        {
            while (pending.Count > 0)
            {
                Component[] list = pending.ToArray();
                pending.Clear();
                foreach (Component c in list)
                    if (c.gameObject.activeInHierarchy) Wake(c);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                Sleep(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                Transform p = go.transform.parent;
                DestroyTree(go);
                if (p != null) p.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here. Unity logs an error and leaves
                // the Transform in place.
                if (c is Transform) return;
                Kill(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Kill(c);
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.destroyed = true;
        }

        // Stops the component's coroutines, sends OnDisable if it was enabled, then OnDestroy if it woke.
        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            Sleep(c);
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

        internal static MethodInfo Method(Type type, string name, Type arg)
        {
            if (methods.TryGetValue((type, name, arg), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsAssignableFrom(arg)) { found = m; break; }
                    if (ps.Length == 0 && found == null) found = m;
                }
            }
            methods[(type, name, arg)] = found;
            return found;
        }

        internal static void Call(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name, null);
            if (m != null) Invoke(c, m, null);
        }

        /// <summary>Calls a message method by name with an optional argument, when there is one.</summary>
        internal static void Send(Component c, string name, object arg)
        {
            MethodInfo m = Method(c.GetType(), name, arg?.GetType());
            if (m != null) Invoke(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
