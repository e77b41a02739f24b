// Stand-in for the Unity player's main loop and scene manager (host-facing; Unity's own API has no such class).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static Action<int, string> sceneLoader;   // builds a scene: (build index or -1, scene name or null)
        public static Action<Component> fieldFiller;     // for each component added to a placeholder object, before Awake
        public static string persistentDataPath;
        public static readonly List<string> log = new List<string>();
        public static event Action<string> onLog;

        internal static readonly List<GameObject> objects = new List<GameObject>();       // live, creation order, prefabs too
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> delayedDestroy = new List<KeyValuePair<Object, double>>();
        static bool loadPending;
        static int loadIndex;
        static string loadName;
        static AsyncOperation loadOp;

        public static void Log(string line)
        {
            log.Add(line);
            onLog?.Invoke(line);
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.onEnableDone && !mb.destroyed && !mb.startDone)
                {
                    mb.startDone = true;
                    if (Message(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            // FixedUpdate runs exactly once per frame here whenever timeScale is above zero; Unity
            // runs it zero or more times per frame, as its fixed timestep accumulates.
            if (Time.timeScale > 0f) Dispatch("FixedUpdate");
            Dispatch("Update");
            RunCoroutines(false);
            Dispatch("LateUpdate");
            RunCoroutines(true);
            coroutines.RemoveAll(c => c.done);

            for (int i = 0; i < delayedDestroy.Count; i++)
                if (Time.scaledTime >= delayedDestroy[i].Value - 1e-5) { pendingDestroy.Add(delayedDestroy[i].Key); delayedDestroy.RemoveAt(i--); }
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }

            if (loadOp != null)
            {
                // In this stub, progress moves by fixed steps, 0.3, 0.6 and then 0.9, one step per
                // frame. The scene loads on the first frame that has reached 0.9 with
                // allowSceneActivation set. In Unity, progress follows the actual loading work.
                if (loadOp.steps < 3) loadOp.progress = ++loadOp.steps == 3 ? 0.9f : loadOp.steps * 0.3f;
                if (loadOp.steps == 3 && loadOp.allowSceneActivation)
                {
                    AsyncOperation op = loadOp;
                    loadOp = null;
                    Load(loadIndex, loadName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            else if (loadPending)
            {
                loadPending = false;
                Load(loadIndex, loadName);
            }
            Input.EndFrame();
        }

        static void Dispatch(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.onEnableDone && mb.startDone && !mb.destroyed) Message(mb, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Step();
        }

        // Immediate load (the host's first scene); the same path as Application.LoadLevel.
        public static void LoadScene(int index) { Load(index, null); }

        internal static AsyncOperation QueueLoad(int index, string name, AsyncOperation op)
        {
            loadPending = op == null;
            loadOp = op;
            loadIndex = index;
            loadName = name;
            return op;
        }

        static void Load(int index, string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.isPrefab && !go.dontDestroy) DestroyNow(go);
            Application.loadedLevel = index;
            sceneLoader?.Invoke(index, name);
        }

        // Drops every object (no messages), the log, time, input and pending work; keeps the host's hooks.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            loadPending = false;
            loadOp = null;
            Application.loadedLevel = 0;
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            AudioListener.volume = 1f;
            UnityEngine.EventSystems.EventSystem.current = null;
            log.Clear();
        }

        // An object outside the scene: no lifecycle for it or its children, not found by Find; Instantiate gives scene copies.
        public static GameObject NewPrefab(string name)
        {
            return new GameObject(name) { isPrefab = true };
        }

        public static void SetPlaceholder(GameObject go, bool on) { go.placeholder = on; }

        // Scene objects, roots in creation order, each followed by its children (depth first), inactive ones too.
        public static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (!go.destroyed && go.transform.parent == null && !go.isPrefab) AddTree(go, list);
            return list;
        }
        static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children) AddTree(child.gameObject, list);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!obj) return;
            if (delay > 0f) delayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.scaledTime + delay));
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored in this stub; Unity also refuses to
            // destroy a Transform, but it logs an error.
            if (obj is null || obj.destroyed || obj is Transform) return;
            var dead = new List<Component>();
            var trees = new List<GameObject>();
            if (obj is GameObject go) { trees.Add(go); for (int i = 0; i < trees.Count; i++) foreach (Transform t in trees[i].transform.children) trees.Add(t.gameObject); }
            foreach (GameObject g in trees) dead.AddRange(g.components);
            if (obj is Component comp) dead.Add(comp);
            foreach (Component c in dead)
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.onEnableDone) { mb.onEnableDone = false; Message(mb, "OnDisable"); }
                }
            foreach (Component c in dead)
                if (c is MonoBehaviour mb && mb.awakeDone) Message(mb, "OnDestroy");
            foreach (Component c in dead) { c.destroyed = true; c.gameObject.components.Remove(c); }
            foreach (GameObject g in trees) g.destroyed = true;
            if (obj is GameObject root) root.transform.parentField?.children.Remove(root.transform);
            else if (!(obj is Component)) obj.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true;
        }

        // Brings a component's Awake/OnEnable/OnDisable up to date with its object's activation and its enabled flag.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (!active) StopCoroutines(mb);
            if (active && !mb.awakeDone)
            {
                mb.awakeDone = true;
                Message(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.gameObject.activeInHierarchy;
            }
            bool on = active && mb.enabled;
            if (on && !mb.onEnableDone) { mb.onEnableDone = true; Message(mb, "OnEnable"); }
            else if (!on && mb.onEnableDone) { mb.onEnableDone = false; Message(mb, "OnDisable"); }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (Transform child in go.transform) RefreshTree(child.gameObject);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // An instance method of any access, declared on the type or a base class below MonoBehaviour, with that many parameters.
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) { found = m; break; }
            methods[key] = found;
            return found;
        }

        static object Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            return m == null ? null : Call(mb, m, null);
        }

        // Game code's exceptions are logged like Unity's console does, and the loop goes on.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (Exception e)
            {
                LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e, m.DeclaringType.Name + "." + m.Name);
                return null;
            }
        }

        internal static void LogException(Exception e, string where)
        {
            Log("Exception: " + e.GetType().Name + ": " + e.Message + " at " + where);
        }
    }
}
