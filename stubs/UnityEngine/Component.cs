// Stand-in for the Unity engine (not Unity's code): Component, Behaviour, MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour b && gameObject.inWorld && !destroyed) Host.SyncOne(b);
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public static void print(object message) => Console.WriteLine(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || !gameObject.inWorld)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int lastFrame;
        internal double until = -1;
        internal Coroutine waitFor;

        internal bool Ready()
        {
            if (done || lastFrame == Host.frame) return false;
            if (waitFor != null && !waitFor.done) return false;
            if (until >= 0) return Time.timeD >= until - 1e-6;
            return true;
        }

        internal void Step()
        {
            lastFrame = Host.frame;
            bool more;
            // An exception from the routine ends the coroutine and reaches the caller here, while
            // Unity logs it and stops only that coroutine.
            try { more = routine.MoveNext(); }
            catch { done = true; throw; }
            if (!more) { done = true; return; }
            if (done) return;
            object y = routine.Current;
            until = -1;
            waitFor = null;
            // Any other yielded value, an AsyncOperation included, resumes on the next frame here,
            // while Unity waits for an AsyncOperation to finish.
            if (y is WaitForSeconds w) { until = Time.timeD + w.seconds; }
            else if (y is Coroutine co) waitFor = co;
            else if (y is IEnumerator e) waitFor = owner.StartCoroutine(e);
        }
    }
}
