// Stand-in for the Unity engine (not Unity's code): Object (null-when-destroyed, Destroy, Instantiate with deep copy and reference remapping).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// Equals stays plain reference equality, so a destroyed object is not Equals(null) here,
        /// whereas Unity's Equals compares the way its == does.
        /// </summary>
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Uses the short type name, as in "Player (Transform)", while Unity's ToString gives the
        /// full name, such as UnityEngine.Transform.
        /// </summary>
        public override string ToString() => (name ?? "") + " (" + GetType().Name + ")";

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Host.pending.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original);

        static T Clone<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                // An object that is neither a GameObject nor a Component is copied shallowly and
                // keeps its name as it is, while Unity's Instantiate adds "(Clone)" to the name
                // here too.
                var copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                return (T)copy;
            }
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                for (Type t = to.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(from);
                        object nv = Fix(v, map);
                        if (!ReferenceEquals(v, nv) || (v != null && v.GetType().IsValueType)) f.SetValue(to, nv);
                    }
                }
            }
            foreach (GameObject g in root.Tree()) { g.inWorld = true; Host.objects.Add(g); }
            Host.Sync(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.activeSelf = src.activeSelf;
            map[src] = go;
            foreach (Component c in src.components)
            {
                // MemberwiseClone carries over every field, private and unserialized ones
                // included, while Unity's Instantiate copies only serialized fields and leaves the
                // rest at their initial values.
                var n = (Component)c.MemberwiseClone();
                n.gameObject = go;
                n.destroyed = false;
                if (n is MonoBehaviour mb) mb.awoken = mb.started = mb.live = false;
                if (n is Transform tr) { tr.children = new List<Transform>(); tr.parentT = null; go.transform = tr; }
                go.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map, pairs);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Fix(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.Namespace == "UnityEngine" && t.IsValueType) return v;
            if (v is Delegate d)
            {
                if (d.Target != null && d.GetInvocationList().Length == 1 && map.TryGetValue(d.Target, out object nt))
                    return Delegate.CreateDelegate(t, nt, d.Method);
                return v;
            }
            if (!t.IsValueType && map.TryGetValue(v, out object done)) return done;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Fix(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(Fix(e, map));
                return nl;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in (IDictionary)v) nd[Fix(e.Key, map)] = Fix(e.Value, map);
                return nd;
            }
            bool serial = t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.");
            if (!t.IsValueType && !serial) return v;
            object copy = t.IsValueType ? v : memberwise.Invoke(v, null);
            if (!t.IsValueType) map[v] = copy;
            for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, Fix(f.GetValue(copy), map));
            return copy;
        }
    }
}
