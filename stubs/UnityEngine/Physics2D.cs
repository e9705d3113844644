// Stand-in for the Unity engine (not Unity's code): 2D colliders as boxes, OverlapPoint, Raycast, Collision2D, RaycastHit2D.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Size => Vector2.one;

        /// <summary>
        /// The box ignores rotation and has no offset, both of which Unity's box colliders take
        /// into account.
        /// </summary>
        internal void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Size.x * Math.Abs(s.x), Size.y * Math.Abs(s.y)) / 2;
            Vector2 c = (Vector2)transform.position;
            min = c - half;
            max = c + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
    }

    public static class Physics2D
    {
        static Collider2D[] Colliders()
        {
            var r = new System.Collections.Generic.List<Collider2D>();
            foreach (GameObject g in Host.objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is Collider2D col && col.enabled) r.Add(col);
            return r.ToArray();
        }

        // The collider whose box holds the point; with several, the one with the lowest z.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders())
            {
                c.Box(out Vector2 min, out Vector2 max);
                if (point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y
                    && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
            }
            return best;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var hit = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                c.Box(out Vector2 min, out Vector2 max);
                float t0 = 0, t1 = distance;
                if (!Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1)) continue;
                if (t0 < bestT)
                {
                    bestT = t0;
                    // Only collider is filled in, while Unity's hit also carries point, normal,
                    // distance and fraction.
                    hit = new RaycastHit2D { collider = c };
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
