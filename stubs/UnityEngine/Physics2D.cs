// Stand-in for the Unity engine: plain 2D physics - Rigidbody2D integration, collider bounds, trigger messages, raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    /// <summary>Moves its transform by velocity; Dynamic bodies also take gravity and forces.</summary>
    public class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        public float mass = 1f, gravityScale = 1f, angularDrag = 0.05f;
        /// <summary>
        /// Stored only: mass stays whatever was set and is not computed from the colliders' density
        /// and area, as Unity does when this is on.
        /// </summary>
        public bool useAutoMass;
        Vector2 m_Velocity, force;

        public RigidbodyType2D bodyType { get => m_BodyType; set { m_BodyType = value; if (value == RigidbodyType2D.Static) m_Velocity = Vector2.zero; } }
        public Vector2 velocity { get => m_Velocity; set { if (m_BodyType != RigidbodyType2D.Static) m_Velocity = value; } }
        /// <summary>A continuous force, applied over the next step (Dynamic bodies only).</summary>
        public void AddForce(Vector2 f) { if (m_BodyType == RigidbodyType2D.Dynamic) force += f; }

        internal void step(float dt)
        {
            if (m_BodyType == RigidbodyType2D.Dynamic)
                m_Velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            if (m_BodyType != RigidbodyType2D.Static) transform.position += (Vector3)(m_Velocity * dt);
        }
    }

    /// <summary>A collider is its world-space bounding box here.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal abstract Vector2[] local_points();
        public Bounds bounds
        {
            get
            {
                Vector2[] p = local_points();
                var b = new Bounds(transform.TransformPoint(p[0]), Vector3.zero);
                foreach (Vector2 x in p) b.Encapsulate(transform.TransformPoint(x));
                b.center = new Vector3(b.center.x, b.center.y, transform.position.z);
                b.extents = new Vector3(b.extents.x, b.extents.y, 0);
                return b;
            }
        }
        internal static Vector2[] box(Vector2 c, Vector2 half) => new[] { c - half, c + half, new Vector2(c.x - half.x, c.y + half.y), new Vector2(c.x + half.x, c.y - half.y) };
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2[] local_points() => box(offset, size / 2f);
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Each axis is scaled on its own through TransformPoint, so a non-uniform scale turns the
        /// circle's box into a rectangle; Unity scales a circle collider's radius by the larger of
        /// the x and y scales, so it stays a circle.
        /// </summary>
        internal override Vector2[] local_points() => box(offset, new Vector2(radius, radius));
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        /// <summary>Rays skip the "Ignore Raycast" layer (2) unless a mask asks for it.</summary>
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> colliders(IEnumerable<GameObject> objects = null) => (objects ?? EngineHost.all_objects().Where(g => g.activeInHierarchy))
            .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        /// <summary>Nearest collider box along the ray; a ray starting inside a box hits it at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        /// <summary>Every collider box along the ray, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float tmin = 0, tmax = distance;
                Vector2 n = -d;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, dir = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                    if (Math.Abs(dir) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tmin) { tmin = t1; n = axis == 0 ? new Vector2(-Math.Sign(dir), 0) : new Vector2(0, -Math.Sign(dir)); }
                    tmax = Math.Min(tmax, t2);
                    miss = tmin > tmax;
                }
                if (!miss)
                    hits.Add(new RaycastHit2D { collider = c, distance = tmin, point = origin + d * tmin, normal = n });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>Trigger pairs: bounds overlap, one of the two is a trigger and one has a non-Static body; colliders of one body never pair.</summary>
        internal static void step(float dt, List<GameObject> active)
        {
            active = active.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
            foreach (GameObject g in active)
                foreach (Rigidbody2D r in g.GetComponents<Rigidbody2D>()) r.step(dt);
            List<Collider2D> all = colliders(active);
            var boxes = all.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Pairs where neither collider is a trigger are dropped, so no contact is
                    // tracked or reported for them; in Unity such pairs collide and receive
                    // OnCollisionEnter2D, OnCollisionStay2D and OnCollisionExit2D messages.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Bounds x = boxes[i], y = boxes[j];
                    if (x.min.x > y.max.x || x.max.x < y.min.x || x.min.y > y.max.y || x.max.y < y.min.y) continue;
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    if ((ra == null || ra.bodyType == RigidbodyType2D.Static) && (rb == null || rb.bodyType == RigidbodyType2D.Static)) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            var old = contacts.ToList();
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (var p in old) if (!now.Contains(p)) notify(p, "OnTriggerExit2D");
            foreach (var p in now) notify(p, old.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }
        static void notify((Collider2D a, Collider2D b) p, string message) { tell(p.a, p.b, message); tell(p.b, p.a, message); }
        /// <summary>Sent to scripts on the collider's object and on its attached body's object (disabled scripts too).</summary>
        static void tell(Collider2D c, Collider2D other, string message)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            Rigidbody2D r = c.attachedRigidbody;
            var targets = new List<GameObject> { c.gameObject };
            if (r != null && r.gameObject != c.gameObject) targets.Add(r.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) if (!m.destroyed) EngineHost.send(m, message, other);
        }
    }
}
