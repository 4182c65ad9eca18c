// Stand-in for the Unity engine (UnityEngine): 2D physics without forces (bodies, colliders, point queries
// and contact messages) and the 3D box raycast. Shapes are axis-aligned and sized by the object's lossy scale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Bodies never move here: gravityScale and isKinematic are only stored and nothing reads them,
    /// unlike Unity, where a dynamic Rigidbody2D falls under gravity and is pushed apart from the
    /// colliders it hits.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public bool isKinematic;
        public bool simulated = true;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        // In physics: alive, active, not zero-scaled and not on a body that is out of the simulation.
        internal bool live
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Rigidbody2D rb = body;
                return !destroyed && gameObject.activeInHierarchy && s.x != 0 && s.y != 0 && (rb == null || rb.simulated);
            }
        }

        internal Vector2 center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }

        // Half extents of the box, or the radius (x) of the circle.
        internal virtual Vector2 extent
        {
            get { return Vector2.zero; }
        }

        internal virtual bool Contains(Vector2 point)
        {
            Vector2 c = center;
            Vector2 e = extent;
            return Math.Abs(point.x - c.x) <= e.x && Math.Abs(point.y - c.y) <= e.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = center;
            Vector2 b = other.center;
            float dx = Math.Abs(a.x - b.x);
            float dy = Math.Abs(a.y - b.y);
            CircleCollider2D circleA = this as CircleCollider2D;
            CircleCollider2D circleB = other as CircleCollider2D;
            if (circleA != null && circleB != null)
            {
                float r = extent.x + other.extent.x;
                return dx * dx + dy * dy < r * r;
            }
            if (circleA == null && circleB == null)
            {
                return dx < extent.x + other.extent.x && dy < extent.y + other.extent.y;
            }
            Collider2D box = circleA == null ? this : other;
            Collider2D circle = circleA == null ? other : this;
            Vector2 bc = box.center;
            Vector2 be = box.extent;
            Vector2 cc = circle.center;
            float nx = Math.Max(bc.x - be.x, Math.Min(cc.x, bc.x + be.x)) - cc.x;
            float ny = Math.Max(bc.y - be.y, Math.Min(cc.y, bc.y + be.y)) - cc.y;
            return nx * nx + ny * ny < circle.extent.x * circle.extent.x;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box stays axis-aligned whatever the object's rotation, unlike Unity, where a
        /// BoxCollider2D turns with its transform.
        /// </summary>
        internal override Vector2 extent
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 extent
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }

        internal override bool Contains(Vector2 point)
        {
            Vector2 c = center;
            float dx = point.x - c.x;
            float dy = point.y - c.y;
            return dx * dx + dy * dy <= extent.x * extent.x;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<long> contacts = new HashSet<long>();

        // With a zero direction: the collider under the point, the nearest to the camera (the newest on a tie).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D[] hits = OverlapPointAll(origin);
            return new RaycastHit2D { collider = hits.Length > 0 ? hits[0] : null };
        }

        // Every collider under the point, nearest to the camera first.
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Live())
            {
                if (c.Contains(point))
                {
                    hits.Add(c);
                }
            }
            hits.Reverse();
            return hits.OrderBy(c => c.transform.position.z).ToArray();
        }

        static List<Collider2D> Live()
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Component c in Engine.components)
            {
                Collider2D collider = c as Collider2D;
                if (collider != null && collider.live)
                {
                    live.Add(collider);
                }
            }
            return live;
        }

        // Two colliders that have just come to overlap, at least one on a simulated body, message both objects.
        internal static void Step()
        {
            List<Collider2D> live = Live();
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i];
                    Collider2D b = live[j];
                    Rigidbody2D ba = a.body;
                    Rigidbody2D bb = b.body;
                    if ((ba == null && bb == null) || ba == bb || !a.Overlaps(b))
                    {
                        continue;
                    }
                    long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!contacts.Contains(key))
                    {
                        entered.Add(new[] { a, b });
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (Collider2D[] pair in entered)
            {
                Send(pair[0], pair[1]);
                Send(pair[1], pair[0]);
            }
        }

        static void Send(Collider2D self, Collider2D other)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    if (trigger)
                    {
                        Engine.Invoke(c, "OnTriggerEnter2D", other);
                    }
                    else
                    {
                        Engine.Invoke(c, "OnCollisionEnter2D", new Collision2D { collider = other });
                    }
                }
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest box along the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Component c in Engine.components)
            {
                BoxCollider box = c as BoxCollider;
                if (box == null || !box.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Vector3 s = box.transform.lossyScale;
                Vector3 mid = box.transform.position + Vector3.Scale(box.center, s);
                Vector3 half = Vector3.Scale(box.size, s) / 2;
                // With near starting at 0, a box around the origin is hit at distance 0, unlike
                // Unity, which does not report a collider the ray starts inside; rotation is
                // ignored here as well.
                float near = 0;
                float far = float.MaxValue;
                bool hit = Slab(ray.origin.x, ray.direction.x, mid.x, Math.Abs(half.x), ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, mid.y, Math.Abs(half.y), ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, mid.z, Math.Abs(half.z), ref near, ref far);
                if (hit && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float dir, float mid, float half, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-6f)
            {
                return Math.Abs(origin - mid) <= half;
            }
            float t1 = (mid - half - origin) / dir;
            float t2 = (mid + half - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
