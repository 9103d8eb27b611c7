// Stand-in for Unity's 2D physics: axis-aligned box colliders, bodies with gravity, triggers,
// collisions pushed out along the shallower axis, and the queries the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 center => (min + max) / 2;
    }

    public class Collider2D : Behaviour
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds { min = transform.position, max = transform.position };
        internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();
        internal bool live => enabled && gameObject.activeInHierarchy;

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int count = 0;
            foreach (var other in Physics2D.Colliders(contactFilter.layerMask))
            {
                float z = other.transform.position.z;
                if (other != this && !other.isTrigger && z >= contactFilter.minDepth && z <= contactFilter.maxDepth
                    && Physics2D.Overlap(bounds, other.bounds, out var dx, out var dy) && dx > 0 && dy > 0 && count < results.Length)
                    results[count++] = other;
            }
            return count;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                // Rotation is ignored, so the box stays axis-aligned, unlike Unity's
                // BoxCollider2D, which turns with the transform.
                Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, offset);
                var half = new Vector3(Math.Abs(s.x) * size.x, Math.Abs(s.y) * size.y) / 2;
                return new Bounds { min = c - half, max = c + half };
            }
        }
    }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;
        internal bool moves => constraints != RigidbodyConstraints2D.FreezeAll;
        public void AddForce(Vector2 force) => this.force += force;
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
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactFilter2D
    {
        internal int layerMask;
        internal float minDepth, maxDepth;
        public void SetLayerMask(LayerMask mask) => layerMask = mask;
        public void SetDepth(float minDepth, float maxDepth) { this.minDepth = minDepth; this.maxDepth = maxDepth; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Pairs can only be added here, while Unity's third argument, ignore, can turn a pair back
        /// on.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        internal static List<Collider2D> Colliders(int layerMask = -1) => Engine.All()
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.live && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

        /// <summary>True when the boxes overlap or touch; dx, dy are the depths of the overlap.</summary>
        internal static bool Overlap(Bounds a, Bounds b, out float dx, out float dy)
        {
            dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            return dx >= -1e-4f && dy >= -1e-4f;
        }

        static bool Meet(Collider2D a, Collider2D b)
        {
            Rigidbody2D ab = a.body, bb = b.body;
            return (ab != null || bb != null) && ab != bb && !ignored.Contains((a.gameObject.layer, b.gameObject.layer));
        }

        internal static void Step(float dt)
        {
            foreach (var body in Engine.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                if (body.moves)
                {
                    // Gravity is fixed at 9.81 downward here, unlike Unity's settable
                    // Physics2D.gravity, and there is no drag.
                    body.velocity += new Vector2(0, -9.81f * body.gravityScale * dt) + body.force * (dt / body.mass);
                    body.transform.position += (Vector3)(body.velocity * dt);
                }
                body.force = Vector2.zero;
            }

            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Several passes, as Unity's solver iterates, so a body resting on the ground passes on
            // what lands on it.
            for (int pass = 0; pass < 8; pass++)
                for (int i = 0; i < colliders.Count; i++)
                    for (int j = i + 1; j < colliders.Count; j++)
                    {
                        Collider2D a = colliders[i], b = colliders[j];
                        if (!Meet(a, b) || !Overlap(a.bounds, b.bounds, out var dx, out var dy)) continue;
                        now.Add((a, b));
                        if (!a.isTrigger && !b.isTrigger) PushOut(a, b, dx, dy);
                    }

            var before = contacts;
            contacts = now;
            // Collisions only get enter messages; OnCollisionStay2D and OnCollisionExit2D, which
            // Unity sends, never come from here.
            foreach (var (a, b) in now)
            {
                if (a.isTrigger || b.isTrigger) Tell(a, b, before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                else if (!before.Contains((a, b)))
                {
                    // The Collision2D carries only the other collider, without the contact points
                    // or relative velocity that Unity fills in.
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            foreach (var (a, b) in before.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
                Tell(a, b, "OnTriggerExit2D");
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            Send(a, message, b);
            Send(b, message, a);
        }

        static void Send(Collider2D to, string message, object argument)
        {
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (script.gameObject.activeInHierarchy && !script.destroyed) Engine.Send(script, message, argument);
        }

        /// <summary>Pushes the moving bodies apart along the shallower axis.</summary>
        static void PushOut(Collider2D a, Collider2D b, float dx, float dy)
        {
            Bounds ba = a.bounds, bb = b.bounds;
            Rigidbody2D ra = a.body, rb = b.body;
            bool am = ra != null && ra.moves, bm = rb != null && rb.moves;
            if (!am && !bm) return;
            // Contacts are resolved on the axis-aligned boxes rather than on Unity's shapes, and
            // the shallower overlap wins. With dx 0.2 and dy 0.5 the push is along x, and two
            // moving bodies each move half of it, 0.1.
            bool alongX = dx < dy;
            float sign = (alongX ? ba.center.x < bb.center.x : ba.center.y < bb.center.y) ? -1 : 1;
            float depth = Math.Max(alongX ? dx : dy, 0), share = am && bm ? 0.5f : 1;
            Vector2 axis = alongX ? Vector2.right : Vector2.up;
            float va = am ? Dot(ra.velocity, axis) : 0, vb = bm ? Dot(rb.velocity, axis) : 0;
            float shared = am && bm ? (va + vb) / 2 : 0;
            if (am)
            {
                ra.transform.position += (Vector3)(axis * (sign * depth * share));
                if ((va - vb) * sign < 0) ra.velocity += axis * (shared - va);
            }
            if (bm)
            {
                rb.transform.position -= (Vector3)(axis * (sign * depth * share));
                if ((va - vb) * sign < 0) rb.velocity += axis * (shared - vb);
            }
        }

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            var best = new RaycastHit2D { distance = float.MaxValue };
            Vector2 d = end - start;
            foreach (var c in Colliders(layerMask))
            {
                var box = c.bounds;
                float enter = 0, exit = 1;
                if (!Slab(start.x, d.x, box.min.x, box.max.x, ref enter, ref exit) || !Slab(start.y, d.y, box.min.y, box.max.y, ref enter, ref exit)) continue;
                float distance = enter * d.magnitude;
                if (distance < best.distance) best = new RaycastHit2D { collider = c, point = start + d * enter, distance = distance };
            }
            return best.collider == null ? default : best;
        }

        static bool Slab(float start, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-9f) return start >= min && start <= max;
            float t1 = (min - start) / d, t2 = (max - start) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>
        /// The ray is cut to 1e5 units here, where Unity's default distance is infinite.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            Linecast(origin, origin + (direction == Vector2.zero ? direction : direction / direction.magnitude * 1e5f));

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Colliders(layerMask).Where(c =>
            {
                var box = c.bounds;
                float x = Math.Clamp(point.x, box.min.x, box.max.x) - point.x, y = Math.Clamp(point.y, box.min.y, box.max.y) - point.y;
                return x * x + y * y <= radius * radius;
            }).ToArray();
    }
}
