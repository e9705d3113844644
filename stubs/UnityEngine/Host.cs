// Stand-in for the Unity engine (not Unity's code): Host, the side that tests and the example drive (frames, scenes, prefabs, input) and the message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;

        public static event Action<float, float> Ticked;
        public static event Action Resetting;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterPrefab(string path, Object prefab)
        {
            prefabs[path] = prefab;
            if (prefab is GameObject go && go.inWorld) RemoveFromWorld(go);
        }

        /// <summary>
        /// No FixedUpdate or physics step runs here, while Unity also calls FixedUpdate on a fixed
        /// timestep.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.timeD += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.live && b.started) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done);
            Ticked?.Invoke(Time.deltaTime, deltaTime);
            foreach (MonoBehaviour b in Behaviours())
                if (b.live && b.started) Call(b, "LateUpdate");
            while (pending.Count > 0)
            {
                Object[] now = pending.ToArray();
                pending.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
            Input.down = false;
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            int n = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < n; i++) Frame(deltaTime);
        }

        public static void Click(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.down = true;
        }

        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            pending.Clear();
            scenes.Clear();
            prefabs.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.timeD = 0;
            Time.deltaTime = 0;
            Input.mousePosition = Vector3.zero;
            Input.down = false;
            SceneManagement.SceneManager.active = "";
            Resetting?.Invoke();
        }

        // Snapshot of the behaviours of every object in the world.
        static List<MonoBehaviour> Behaviours()
        {
            var r = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components) if (c is MonoBehaviour b) r.Add(b);
            return r;
        }

        // Calls a message by name: the first declaration found from the most-derived type up.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && !mi.IsGenericMethod) { m = mi; break; }
                methods[(type, name)] = m;
            }
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            // Any message whose method returns an IEnumerator runs as a coroutine here, while
            // Unity does this for Start but not for Update or LateUpdate.
            if (r is IEnumerator e) b.StartCoroutine(e);
        }

        internal static void Sync(GameObject root)
        {
            foreach (GameObject g in root.Tree())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b) SyncOne(b);
        }

        // Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object and flag.
        internal static void SyncOne(MonoBehaviour b)
        {
            GameObject g = b.gameObject;
            if (b.destroyed || !g.inWorld) return;
            if (g.activeInHierarchy && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            bool want = g.activeInHierarchy && b.enabled && !b.destroyed && g.inWorld;
            if (want && !b.live) { b.live = true; Call(b, "OnEnable"); }
            else if (!want && b.live) { b.live = false; Call(b, "OnDisable"); }
            if (!g.activeInHierarchy) b.StopAllCoroutines();
        }

        internal static void RemoveFromWorld(GameObject go)
        {
            foreach (GameObject g in go.Tree())
            {
                g.inWorld = false;
                objects.Remove(g);
                foreach (Component c in g.components) if (c is MonoBehaviour b) b.StopAllCoroutines();
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live) { b.live = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    b.StopAllCoroutines();
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (!(o is GameObject go)) { o.destroyed = true; return; }
            List<GameObject> tree = go.Tree();
            foreach (GameObject g in tree)
                foreach (Component x in g.components.ToArray())
                    if (x is MonoBehaviour b)
                    {
                        if (b.live) { b.live = false; Call(b, "OnDisable"); }
                        b.StopAllCoroutines();
                    }
            foreach (GameObject g in tree)
                foreach (Component x in g.components.ToArray())
                    if (x is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
            go.transform.parentT?.children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component x in g.components) x.destroyed = true;
                objects.Remove(g);
            }
        }
    }
}
