// Small working replacement for the DOTween tweening library (not its code): tweens and sequences driven by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InQuint }

    public enum RotateMode { LocalAxisAdd }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            Host.Ticked += Tick;
            Host.Resetting += KillAll;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>
        /// Real DOTween's KillAll takes an optional complete flag and returns the number of tweens
        /// killed. This stub takes no argument and returns nothing.
        /// </summary>
        public static void KillAll()
        {
            foreach (Tween t in active) t.killed = true;
            active.Clear();
        }

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        // Root tweens advance on their own clock; tweens owned by a sequence are moved by it.
        static void Tick(float dt, float unscaledDt)
        {
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed && t.owner == null)
                {
                    t.elapsed += t.unscaled ? unscaledDt : dt;
                    t.GoTo(t.elapsed);
                }
                if (t.killed || t.done || t.owner != null) active.Remove(t);
            }
        }

        internal static float Eval(Ease ease, float x)
        {
            if (x >= 1) return 1;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InQuint: return x * x * x * x * x;
                default: return 1 - (1 - x) * (1 - x); // OutQuad, DOTween's default for tweeners
            }
        }
    }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease;
        internal bool unscaled, started, done, killed;
        internal Sequence owner;
        internal TweenCallback onStart, onComplete;

        /// <summary>
        /// includeLoops is ignored because this stub has no loops. Real DOTween multiplies the
        /// duration by the loop count when the flag is true.
        /// </summary>
        public float Duration(bool includeLoops = true)
        {
            return duration;
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !done) GoTo(duration);
            killed = true;
        }

        // Moves the tween to local time t: starts it the first time, completes it at its end.
        internal void GoTo(float t)
        {
            if (killed || done) return;
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            if (Gone)
            {
                killed = true;
                return;
            }
            Render(Math.Min(t, duration));
            if (killed || t < duration) return;
            done = true;
            onComplete?.Invoke();
        }

        internal virtual bool Gone => false;
        internal virtual void Startup() { }
        internal abstract void Render(float t);
    }

    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal bool isFrom, setUp;
        internal Action<bool> setup;
        internal Action<float> apply;

        internal Tweener()
        {
            ease = Ease.OutQuad;
        }

        internal override bool Gone => target == null;

        internal override void Startup()
        {
            if (setUp || Gone) return;
            setUp = true;
            setup(isFrom);
        }

        internal override void Render(float t)
        {
            apply(DOTween.Eval(ease, duration > 0 ? t / duration : 1));
        }

        // Reads the start value when the tween starts (or at once for From) and interpolates to the end.
        internal static Tweener Make<T>(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, T> end, float d, Func<T, T, float, T> lerp)
        {
            T a = default(T), b = default(T);
            var tw = new Tweener { target = target, duration = d };
            tw.setup = from =>
            {
                T cur = get();
                T e = end(cur);
                if (from) { a = e; b = cur; } else { a = cur; b = e; }
                if (from) set(a);
            };
            tw.apply = k => set(k >= 1 ? b : lerp(a, b, k));
            return DOTween.Add(tw);
        }
    }

    public class Sequence : Tween
    {
        class Entry
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Entry> entries = new List<Entry>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        void Put(float at, Tween t, TweenCallback cb)
        {
            if (t != null)
            {
                t.owner = this;
                duration = Math.Max(duration, at + t.duration);
            }
            int i = entries.Count;
            while (i > 0 && entries[i - 1].at > at) i--;
            entries.Insert(i, new Entry { at = at, tween = t, callback = cb });
        }

        public Sequence Append(Tween t)
        {
            Put(duration, t, null);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            Put(atPosition, t, null);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            Put(duration, null, callback);
            return this;
        }

        // The sequence's ease shapes its whole timeline; a child whose target is gone stops the sequence.
        internal override void Render(float t)
        {
            bool end = t >= duration;
            float p = duration > 0 ? DOTween.Eval(ease, t / duration) * duration : t;
            foreach (Entry e in entries.ToArray())
            {
                if (!end && p < e.at) break;
                if (e.tween != null)
                {
                    e.tween.GoTo(end ? e.tween.duration : p - e.at);
                    if (e.tween.killed && !e.tween.done)
                    {
                        Kill();
                        return;
                    }
                }
                else if (!e.fired)
                {
                    e.fired = true;
                    e.callback();
                }
                if (killed) return;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Play returns the tween unchanged. Tweens in this stub are never paused, whereas real
        /// DOTween's Play resumes a paused tween.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        // The target jumps to the given value at once and tweens back to where it was.
        public static Tweener From(this Tweener t)
        {
            t.isFrom = true;
            t.Startup();
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
        }

        /// <summary>
        /// snapping is ignored. In real DOTween, snapping rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(target, () => target.position, v => target.position = v, s => endValue, duration, Lerp);
        }

        /// <summary>
        /// snapping is ignored here too, so y is never rounded as it is in real DOTween.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, s => endValue, duration, (a, b, k) => a + (b - a) * k);
        }

        // Works on localEulerAngles: LocalAxisAdd adds endValue.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Vector3, Vector3> end = s => new Vector3(s.x + endValue.x, s.y + endValue.y, s.z + endValue.z);
            return Tweener.Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, end, duration, Lerp);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tweener.Make(target, () => target.color, c => target.color = c, s => endValue, duration,
                (a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.color.a, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            }, s => endValue, duration, (a, b, k) => a + (b - a) * k);
        }
    }

    /// <summary>
    /// An empty body: in real DOTween this component holds an animation set in the inspector and
    /// plays it. This stub sets up and plays nothing.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
    }
}
