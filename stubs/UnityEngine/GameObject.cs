// Stand-in for the Unity engine (not Unity's code): GameObject (activeness, tags, components, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inWorld, keep;
        public Transform transform { get; internal set; }
        public bool activeSelf { get; internal set; } = true;
        public string tag { get; set; } = "Untagged";

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            if (register) { inWorld = true; Host.objects.Add(this); }
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (inWorld) Host.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is MonoBehaviour) Serialized(c);
            components.Add(c);
            if (inWorld && c is MonoBehaviour b) Host.SyncOne(b);
            return c;
        }

        // As the engine's serializer does, a serialized list, array or string field is never null.
        static void Serialized(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        // Depth-first list of this object and every descendant.
        internal List<GameObject> Tree(List<GameObject> into = null)
        {
            into ??= new List<GameObject>();
            into.Add(this);
            foreach (Transform c in transform.children) c.gameObject.Tree(into);
            return into;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            foreach (GameObject g in Tree())
                if (includeInactive || g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is T t) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too here, while Unity's GetComponentInParent skips
            // components on inactive objects unless asked to include them.
            for (Transform t = transform; t != null; t = t.parentT)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method no component has is skipped silently here, while Unity's SendMessage logs
            // an error by default when nothing receives it.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Host.Call(b, methodName, value);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (GameObject g in Host.objects)
            {
                if (!g.activeInHierarchy || g.name != parts[^1]) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i > 0 && t.parentT != null && t.parentT.name == parts[i - 1]) { t = t.parentT; i--; }
                if (i == 0 && (!name.StartsWith("/") || t.parentT == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag just matches nothing here, while Unity throws for a tag its tag manager
        /// does not define.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
