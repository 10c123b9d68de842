// Part of the stand-in for the Unity engine: 2D bodies, box colliders, queries, the step and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public bool usedByEffector;
        public Vector2 offset;
        internal virtual Vector2 boxSize => Vector2.zero;
        internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();

        /// <summary>The world box: the corners of the collider's box through the object's transform.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue), max = -min;
                foreach (var (sx, sy) in new[] { (-1, -1), (-1, 1), (1, -1), (1, 1) })
                {
                    Vector3 p = transform.TransformPoint(new Vector3(offset.x + sx * boxSize.x / 2, offset.y + sy * boxSize.y / 2));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 boxSize => size;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
    }

    public class PlatformEffector2D : Behaviour
    {
        public bool useOneWay;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        internal static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        static List<Collider2D> Colliders() => GameObject.All<Collider2D>().Where(c => c.enabled).ToList();

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // The angle argument is ignored in this stub, so the cast box always stays
                // axis-aligned; Unity rotates the box by that angle.
                float t = Enter(origin, direction.normalized, distance, c.bounds, size / 2);
                if (t >= 0 && t < best.distance)
                    best = new RaycastHit2D { collider = c, distance = t, point = origin + direction.normalized * t };
            }
            return best.collider == null ? new RaycastHit2D() : best;
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.normalized;
            return Colliders()
                .Select(c => new RaycastHit2D { collider = c, distance = Enter(origin, d, distance, c.bounds, Vector2.zero) })
                .Where(h => h.distance >= 0).OrderBy(h => h.distance)
                .Select(h => { h.point = origin + d * h.distance; return h; }).ToArray();
        }

        // Where a segment from o along d enters the box grown by half on each side: 0 when it starts
        // inside, -1 when it misses within distance.
        static float Enter(Vector2 o, Vector2 d, float distance, Bounds b, Vector2 half)
        {
            float tMin = 0, tMax = distance;
            float[] origin = { o.x, o.y }, dir = { d.x, d.y };
            float[] min = { b.min.x - half.x, b.min.y - half.y }, max = { b.max.x + half.x, b.max.y + half.y };
            for (int i = 0; i < 2; i++)
            {
                if (dir[i] == 0)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return -1;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return -1;
            }
            return tMin;
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Rigidbody2D> bodies = GameObject.All<Rigidbody2D>();
            foreach (Rigidbody2D r in bodies)
            {
                // Gravity in this stub is a fixed 9.81 downward, scaled by gravityScale. Unity
                // takes it from the settable Physics2D.gravity.
                if (!r.isKinematic) r.velocity.y -= 9.81f * r.gravityScale * dt;
                r.transform.position += (Vector3)(r.velocity * dt);
            }
            Dictionary<Collider2D, Rigidbody2D> solid = Colliders().Where(c => !c.isTrigger).ToDictionary(c => c, c => c.body);
            foreach (Rigidbody2D r in bodies.Where(r => !r.isKinematic))
                foreach (Collider2D own in solid.Keys.Where(c => solid[c] == r))
                    foreach (Collider2D other in solid.Keys.Where(c => solid[c] != r))
                        PushOut(r, own, other, dt);
            UpdateContacts();
        }

        static void PushOut(Rigidbody2D r, Collider2D own, Collider2D other, float dt)
        {
            Bounds a = own.bounds, b = other.bounds;
            float ox = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            float oy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            if (ox <= 0 || oy <= 0) return;
            PlatformEffector2D effector = other.GetComponent<PlatformEffector2D>();
            if (other.usedByEffector && effector != null && effector.useOneWay)
            {
                // A one-way platform only stops a body that comes down onto it from above.
                if (r.velocity.y > 0 || a.min.y - r.velocity.y * dt < b.max.y - 0.01f) return;
                ox = float.MaxValue;
            }
            // This stub resolves an overlap by shifting the body along the smaller overlap and
            // zeroing its velocity toward the other box. Unity instead runs a contact solver with
            // friction and bounce.
            if (ox < oy)
            {
                float push = a.center.x < b.center.x ? -ox : ox;
                r.transform.position += new Vector3(push, 0);
                if (r.velocity.x * push < 0) r.velocity.x = 0;
            }
            else
            {
                float push = a.center.y < b.center.y ? -oy : oy;
                r.transform.position += new Vector3(0, push);
                if (r.velocity.y * push < 0) r.velocity.y = 0;
            }
        }

        static void UpdateContacts()
        {
            var all = Colliders().OrderBy(c => c.id).Select(c => (collider: c, body: c.body, box: c.bounds)).ToList();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i].collider, b = all[j].collider;
                    if ((all[i].body == null && all[j].body == null) || all[i].body == all[j].body) continue;
                    Bounds x = all[i].box, y = all[j].box;
                    if (x.min.x <= y.max.x + 0.01f && y.min.x <= x.max.x + 0.01f && x.min.y <= y.max.y + 0.01f && y.min.y <= x.max.y + 0.01f)
                        now[(a, b)] = a.isTrigger || b.isTrigger;
                }
            foreach (var old in contacts.Where(p => !now.TryGetValue(p.Key, out bool t) || t != p.Value).ToList())
                Message(old.Key, old.Value, "Exit");
            foreach (var pair in now)
                Message(pair.Key, pair.Value, contacts.TryGetValue(pair.Key, out bool t) && t == pair.Value ? "Stay" : "Enter");
            contacts = now;
        }

        static void Message((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Host.Send(pair.a.gameObject, method, trigger ? pair.b : new Collision2D { collider = pair.b });
            Host.Send(pair.b.gameObject, method, trigger ? pair.a : new Collision2D { collider = pair.a });
        }
    }
}
