// Stand-in for UnityEngine's 2D physics: Rigidbody2D, Collider2D, Box/CircleCollider2D, collisions, contacts and queries
// (the Unity engine is not available here). Colliders, circles too, are axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    // The game only pushes with impulses.
    public enum ForceMode2D
    {
        Impulse = 1
    }

    public sealed class Rigidbody2D : Component
    {
        private RigidbodyType2D type = RigidbodyType2D.Dynamic;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool simulated { get; set; } = true;

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                type = value;
                if (value == RigidbodyType2D.Static)
                {
                    velocity = Vector2.zero;
                }
            }
        }

        public bool isKinematic
        {
            get { return type == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // An impulse adds force / mass to the velocity; every body here has mass 1.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (type == RigidbodyType2D.Dynamic)
            {
                velocity += force;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        public Bounds bounds
        {
            get
            {
                Vector2 min, max;
                GetBox(out min, out max);
                return new Bounds(new Vector3((min.x + max.x) / 2f, (min.y + max.y) / 2f, transform.position.z),
                    new Vector3(max.x - min.x, max.y - min.y, 0f));
            }
        }

        internal virtual Vector2 LocalSize
        {
            get { return new Vector2(1f, 1f); }
        }

        // World box: size and offset scaled by the transform; a quarter turn swaps width and height.
        internal void GetBox(out Vector2 min, out Vector2 max)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Vector2 size = LocalSize;
            float w = MathF.Abs(size.x * s.x) / 2f, h = MathF.Abs(size.y * s.y) / 2f;
            Vector3 o = t.rotation * new Vector3(offset.x * s.x, offset.y * s.y, 0f);
            float z = ((t.eulerAngles.z % 180f) + 180f) % 180f;
            if (z > 45f && z < 135f)
            {
                float k = w;
                w = h;
                h = k;
            }
            Vector3 p = t.position;
            min = new Vector2(p.x + o.x - w, p.y + o.y - h);
            max = new Vector2(p.x + o.x + w, p.y + o.y + h);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Vector2 LocalSize
        {
            get { return size; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 LocalSize
        {
            get { return new Vector2(radius * 2f, radius * 2f); }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        internal ContactPoint2D[] points;

        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint2D[] contacts { get { return points; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        private const float Skin = 0.01f;
        private const float Slop = 0.0001f;
        private const float Gravity = -9.81f;

        public static bool queriesStartInColliders { get; set; } = true;

        private sealed class Touch
        {
            public bool trigger;
            public Collision2D forA, forB;
        }

        private sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            }

            public int GetHashCode((Collider2D, Collider2D) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) * 397 ^ RuntimeHelpers.GetHashCode(p.Item2);
            }
        }

        private static Dictionary<(Collider2D, Collider2D), Touch> touching = new Dictionary<(Collider2D, Collider2D), Touch>(new PairComparer());

        static Physics2D()
        {
            Engine.Resetting += () =>
            {
                touching.Clear();
                queriesStartInColliders = true;
            };
        }

        // One physics step (Unity's manual simulation; Engine.Step calls it each frame).
        public static bool Simulate(float step)
        {
            List<Collider2D> cols = new List<Collider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            Live(cols, bodies);
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // Only dynamic bodies move here: a static or kinematic one stays where it is set.
                if (!rb.simulated || rb.bodyType != RigidbodyType2D.Dynamic)
                {
                    continue;
                }
                Vector2 v = new Vector2(rb.velocity.x, rb.velocity.y + Gravity * rb.gravityScale * step);
                rb.velocity = v;
                Move(rb, v.x * step, 0f, cols, bodies);
                Move(rb, 0f, v.y * step, cols, bodies);
            }
            Contacts(cols, bodies);
            return true;
        }

        // The enabled colliders on active objects (FindObjectsOfType finds only those objects) and their bodies.
        private static void Live(List<Collider2D> cols, List<Rigidbody2D> bodies)
        {
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled)
                {
                    continue;
                }
                Rigidbody2D r = c.attachedRigidbody;
                if (r != null && !r.simulated)
                {
                    continue;
                }
                cols.Add(c);
                bodies.Add(r);
            }
        }

        private static float Overlap(float amin, float amax, float bmin, float bmax)
        {
            return MathF.Min(amax, bmax) - MathF.Max(amin, bmin);
        }

        // Moves a dynamic body, then pushes it out of solid colliders along the axis of least penetration.
        private static void Move(Rigidbody2D rb, float dx, float dy, List<Collider2D> cols, List<Rigidbody2D> bodies)
        {
            Vector2 p = rb.position;
            rb.position = new Vector2(p.x + dx, p.y + dy);
            for (int i = 0; i < cols.Count; i++)
            {
                if (cols[i].isTrigger || !ReferenceEquals(bodies[i], rb))
                {
                    continue;
                }
                for (int j = 0; j < cols.Count; j++)
                {
                    if (cols[j].isTrigger || ReferenceEquals(bodies[j], rb))
                    {
                        continue;
                    }
                    Vector2 amin, amax, bmin, bmax;
                    cols[i].GetBox(out amin, out amax);
                    cols[j].GetBox(out bmin, out bmax);
                    float ox = Overlap(amin.x, amax.x, bmin.x, bmax.x), oy = Overlap(amin.y, amax.y, bmin.y, bmax.y);
                    if (ox <= Slop || oy <= Slop)
                    {
                        continue;
                    }
                    Vector2 v = rb.velocity;
                    p = rb.position;
                    if (ox < oy)
                    {
                        float s = amin.x + amax.x < bmin.x + bmax.x ? -1f : 1f;
                        rb.position = new Vector2(p.x + s * ox, p.y);
                        if (v.x * s < 0f)
                        {
                            rb.velocity = new Vector2(0f, v.y);
                        }
                    }
                    else
                    {
                        float s = amin.y + amax.y < bmin.y + bmax.y ? -1f : 1f;
                        rb.position = new Vector2(p.x, p.y + s * oy);
                        if (v.y * s < 0f)
                        {
                            rb.velocity = new Vector2(v.x, 0f);
                        }
                    }
                }
            }
        }

        private static bool Dynamic(Rigidbody2D rb)
        {
            return rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
        }

        // Finds touching pairs (within Skin) and sends Enter/Stay to both sides.
        private static void Contacts(List<Collider2D> cols, List<Rigidbody2D> bodies)
        {
            Dictionary<(Collider2D, Collider2D), Touch> now = new Dictionary<(Collider2D, Collider2D), Touch>(new PairComparer());
            Vector2[] mins = new Vector2[cols.Count], maxs = new Vector2[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                cols[i].GetBox(out mins[i], out maxs[i]);
            }
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Trigger pairs pass here even when neither side has a Rigidbody2D. In Unity a
                    // trigger message needs a Rigidbody2D on at least one side.
                    if (!trigger && !Dynamic(bodies[i]) && !Dynamic(bodies[j]))
                    {
                        continue;
                    }
                    Vector2 amin = mins[i], amax = maxs[i], bmin = mins[j], bmax = maxs[j];
                    float ox = Overlap(amin.x, amax.x, bmin.x, bmax.x), oy = Overlap(amin.y, amax.y, bmin.y, bmax.y);
                    if (ox <= -Skin || oy <= -Skin)
                    {
                        continue;
                    }
                    Touch t = new Touch { trigger = trigger };
                    if (!trigger)
                    {
                        t.forA = Hit(a, b, amin, amax, bmin, bmax, ox < oy);
                        t.forB = Hit(b, a, bmin, bmax, amin, amax, ox < oy);
                    }
                    now[(a, b)] = t;
                }
            }
            foreach (KeyValuePair<(Collider2D, Collider2D), Touch> pair in now)
            {
                Touch t;
                string stage = touching.TryGetValue(pair.Key, out t) && t.trigger == pair.Value.trigger ? "Stay" : "Enter";
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value.trigger, stage, pair.Value.forA);
                Send(pair.Key.Item2, pair.Key.Item1, pair.Value.trigger, stage, pair.Value.forB);
            }
            // Pairs that stop touching are simply dropped with no message. Unity sends
            // OnCollisionExit2D or OnTriggerExit2D for them.
            touching = now;
        }

        // The collision as self sees it: normal out of the other collider, points at the ends of the touching edge.
        private static Collision2D Hit(Collider2D self, Collider2D other, Vector2 smin, Vector2 smax, Vector2 omin, Vector2 omax, bool alongX)
        {
            Vector2 n;
            Vector2 p0, p1;
            if (alongX)
            {
                n = new Vector2(smin.x + smax.x > omin.x + omax.x ? 1f : -1f, 0f);
                float x = n.x > 0f ? omax.x : omin.x;
                p0 = new Vector2(x, MathF.Max(smin.y, omin.y));
                p1 = new Vector2(x, MathF.Min(smax.y, omax.y));
            }
            else
            {
                n = new Vector2(0f, smin.y + smax.y > omin.y + omax.y ? 1f : -1f);
                float y = n.y > 0f ? omax.y : omin.y;
                p0 = new Vector2(MathF.Max(smin.x, omin.x), y);
                p1 = new Vector2(MathF.Min(smax.x, omax.x), y);
            }
            return new Collision2D
            {
                collider = other,
                points = new[] { new ContactPoint2D { point = p0, normal = n }, new ContactPoint2D { point = p1, normal = n } }
            };
        }

        // Calls OnCollision*2D / OnTrigger*2D on every MonoBehaviour of self's object, disabled ones too.
        private static void Send(Collider2D self, Collider2D other, bool trigger, string stage, Collision2D collision)
        {
            if (self == null || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            GameObject go = self.gameObject;
            string name = (trigger ? "OnTrigger" : "OnCollision") + stage + "2D";
            object arg = trigger ? (object)other : collision;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb == null || !go.activeInHierarchy)
                {
                    continue;
                }
                Engine.Send(mb, name, arg);
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, 0f, 0f, direction, distance, layerMask);
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The angle argument is ignored, so the swept box stays axis-aligned. Unity rotates
            // the cast box by that angle.
            return Cast(origin, size.x / 2f, size.y / 2f, direction, distance, layerMask);
        }

        private static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
        {
            if (MathF.Abs(d) < 1e-8f)
            {
                return o >= lo && o <= hi;
            }
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            if (t1 > t2)
            {
                float k = t1;
                t1 = t2;
                t2 = k;
            }
            tmin = MathF.Max(tmin, t1);
            tmax = MathF.Min(tmax, t2);
            return tmin <= tmax;
        }

        // A box of half size (hx, hy) swept from origin (a ray when zero); the nearest collider in the mask is hit.
        private static RaycastHit2D Cast(Vector2 origin, float hx, float hy, Vector2 direction, float distance, int layerMask)
        {
            float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = len > 0f ? new Vector2(direction.x / len, direction.y / len) : new Vector2(0f, 0f);
            RaycastHit2D best = default(RaycastHit2D);
            List<Collider2D> cols = new List<Collider2D>();
            Live(cols, new List<Rigidbody2D>());
            foreach (Collider2D c in cols)
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector2 min, max;
                c.GetBox(out min, out max);
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, min.x - hx, max.x + hx, ref tmin, ref tmax)
                    || !Slab(origin.y, d.y, min.y - hy, max.y + hy, ref tmin, ref tmax)
                    || tmax < 0f || tmin > distance)
                {
                    continue;
                }
                if (tmin < 0f)
                {
                    if (!queriesStartInColliders)
                    {
                        continue;
                    }
                    tmin = 0f;
                }
                if (best.collider != null && best.distance <= tmin)
                {
                    continue;
                }
                float px = Math.Clamp(origin.x + d.x * tmin, min.x, max.x), py = Math.Clamp(origin.y + d.y * tmin, min.y, max.y);
                best = new RaycastHit2D { collider = c, point = new Vector2(px, py), distance = tmin };
            }
            return best;
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            List<Collider2D> cols = new List<Collider2D>(), found = new List<Collider2D>();
            Live(cols, new List<Rigidbody2D>());
            foreach (Collider2D c in cols)
            {
                Vector2 min, max;
                c.GetBox(out min, out max);
                // As in BoxCast, angle is unused here, so the query box stays axis-aligned, while
                // Unity rotates it by that angle.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(min.x, max.x, point.x - size.x / 2f, point.x + size.x / 2f) >= 0f
                    && Overlap(min.y, max.y, point.y - size.y / 2f, point.y + size.y / 2f) >= 0f)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
