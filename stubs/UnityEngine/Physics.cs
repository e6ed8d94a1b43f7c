// Stand-in for the Unity engine (UnityEngine API used by AI Designer); plain, no renderer. Colliders, queries, triggers, rigidbodies, NavMesh.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Vector3 localCenter => Vector3.zero;
        internal virtual Vector3 localSize => Vector3.zero;
        internal virtual float sphereRadius => -1f;
        /// <summary>
        /// The size is not rotated here, unlike Unity, whose bounds enclose the rotated collider in
        /// world space.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position + transform.rotation * localCenter, localSize);
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
        internal override Vector3 localCenter => center;
        internal override Vector3 localSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 localCenter => center;
        internal override Vector3 localSize => new Vector3(2f * radius, 2f * radius, 2f * radius);
        internal override float sphereRadius => radius;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Vector3 localCenter => center;
        internal override Vector3 localSize => new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);
    }

    public class Joint : Component { }
    /// <summary>
    /// Exists only so the code compiles; unlike Unity, no joint constrains any body.
    /// </summary>
    public class CharacterJoint : Joint { public bool enableProjection { get; set; } }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        internal float mass = 1f;

        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            // As in Unity: the distance is measured from the explosion point; upwardsModifier only tilts the push upwards,
            // as if the explosion were that far below its point.
            float dist = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 d = transform.position - (explosionPosition - new Vector3(0f, upwardsModifier, 0f));
            AddForce((d.sqrMagnitude > 0f ? d.normalized : Vector3.up) * (explosionForce * falloff));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // A collider's world shape at the time of the query: a sphere (radius >= 0) or an axis-aligned box.
        struct Shape
        {
            internal Collider c; internal Vector3 center, min, max; internal float radius;
            internal Shape(Collider col)
            {
                c = col;
                Vector3 local = col.localCenter;
                // Boxes keep their world axes whatever the rotation, and capsules are boxes,
                // unlike Unity, whose colliders turn with their transform.
                center = col.transform.position + (local.sqrMagnitude == 0f ? local : col.transform.rotation * local);
                Vector3 half = col.localSize * 0.5f;
                min = center - half; max = center + half; radius = col.sphereRadius;
            }
            internal Vector3 Closest(Vector3 p)
            {
                if (radius >= 0f)
                {
                    Vector3 d = p - center;
                    // Inside the sphere the point itself is returned, so its distance is 0.
                    return d.sqrMagnitude <= radius * radius ? p : center + d.normalized * radius;
                }
                return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            }
            // The height of the shape's top straight above or below p, or -infinity where p is not over the shape.
            internal float Top(Vector3 p)
            {
                if (radius >= 0f)
                {
                    float h = radius * radius - (p.x - center.x) * (p.x - center.x) - (p.z - center.z) * (p.z - center.z);
                    return h >= 0f ? center.y + (float)Math.Sqrt(h) : float.NegativeInfinity;
                }
                return p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z ? max.y : float.NegativeInfinity;
            }
        }

        static List<Shape> All()
        {
            var list = new List<Shape>();
            foreach (var g in Scene.objects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is Collider col && col.enabled) list.Add(new Shape(col));
            return list;
        }

        static bool Overlap(in Shape a, in Shape b)
        {
            if (a.radius >= 0f) return (b.Closest(a.center) - a.center).sqrMagnitude <= a.radius * a.radius;
            if (b.radius >= 0f) return Overlap(b, a);
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        // Distance along the unit ray to the shape grown by r, or -1 if missed or started inside.
        static float Cast(in Shape s, Vector3 o, Vector3 dir, float r)
        {
            if (s.radius >= 0f)
            {
                float rad = s.radius + r;
                Vector3 m = o - s.center;
                float b = Vector3.Dot(m, dir), cc = m.sqrMagnitude - rad * rad;
                if (cc <= 0f) return -1f;
                float disc = b * b - cc;
                if (disc < 0f || b > 0f) return -1f;
                return -b - (float)Math.Sqrt(disc);
            }
            Vector3 grow = new Vector3(r, r, r), min = s.min - grow, max = s.max + grow;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return -1f; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax && tmin > 0f ? tmin : -1f;
        }

        static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float radius, float maxDistance)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var s in All())
            {
                float t = Cast(s, origin, dir, radius);
                if (t >= 0f && t <= maxDistance) hits.Add(new RaycastHit { collider = s.c, distance = t, point = origin + dir * t });
            }
            return hits;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (var s in All()) if ((s.Closest(position) - position).sqrMagnitude <= radius * radius) found.Add(s.c);
            return found.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, Mathf.Infinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = Hits(origin, direction, 0f, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, (end - start).magnitude);
        // As in Unity, colliders the sphere overlaps at the start are returned too (distance 0, point zero).
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction) => SphereCastAll(origin, radius, direction, Mathf.Infinity);
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) =>
            All().Where(s => (s.Closest(origin) - origin).sqrMagnitude <= radius * radius).Select(s => new RaycastHit { collider = s.c })
                .Concat(Hits(origin, direction, radius, maxDistance)).ToArray();

        // Moves each non-kinematic body by its velocity, after gravity if it uses it. A body (its position, the feet, as
        // Awareness' ground check takes it) that goes down through the top of a non-trigger collider stops on that top.
        internal static void Simulate(float dt)
        {
            // Apart from landing on tops, solid colliders never push each other apart, unlike
            // Unity, which resolves every contact.
            var ground = All().Where(s => !s.c.isTrigger && (s.c.GetComponent<Rigidbody>() is not Rigidbody r || r.detectCollisions)).ToArray();
            foreach (var g in Scene.objects.ToArray())
                if (g.activeInHierarchy && g.GetComponent<Rigidbody>() is Rigidbody rb && !rb.isKinematic)
                {
                    if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
                    Vector3 from = rb.transform.position, to = from + rb.velocity * dt;
                    if (rb.velocity.y < 0f && rb.detectCollisions)
                        foreach (var s in ground)
                        {
                            float top = s.Top(to);
                            // Landing needs the top between the old feet height and the new one.
                            // Example: from y 1.0 falling to 0.8 over a box top at 0.9 stops the
                            // body at 0.9, with its vertical speed set to 0.
                            if (top <= from.y + 1e-4f && top > to.y && !Related(s.c.gameObject, g))
                            {
                                to = new Vector3(to.x, top, to.z);
                                rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
                            }
                        }
                    rb.transform.position = to;
                }
            var cols = All().Where(s => s.c.GetComponent<Rigidbody>() is not Rigidbody r || r.detectCollisions).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            // Any trigger overlap counts, even when neither collider has a Rigidbody, unlike
            // Unity, which needs one on a pair.
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                    if ((cols[i].c.isTrigger || cols[j].c.isTrigger) && Overlap(cols[i], cols[j]) && !Related(cols[i].c.gameObject, cols[j].c.gameObject))
                        now.Add((cols[i].c, cols[j].c));
            // Only OnTriggerEnter is ever sent: there is no OnTriggerStay, OnTriggerExit or
            // OnCollision message as in Unity.
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray())
            {
                if (a.Live && b.Live) Scene.Send(Receivers(a), "OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (a.Live && b.Live) Scene.Send(Receivers(b), "OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
            touching = now;
        }

        static bool Related(GameObject a, GameObject b) => a == b || a.transform.parent != null && Related(a.transform.parent.gameObject, b) || b.transform.parent != null && Related(a, b.transform.parent.gameObject);

        // The collider's GameObject, and the GameObject of the Rigidbody it belongs to (as Unity sends trigger messages).
        static GameObject[] Receivers(Collider c)
        {
            var rb = c.gameObject.GetComponentInParent<Rigidbody>();
            return rb == null || rb.gameObject == c.gameObject ? new[] { c.gameObject } : new[] { c.gameObject, rb.gameObject };
        }

        internal static void Reset() => touching.Clear();
    }
}

namespace UnityEngine.AI
{
    public sealed class NavMeshPath { public Vector3[] corners { get; internal set; } = new Vector3[0]; }
    public struct NavMeshHit { public Vector3 position { get; internal set; } }

    public static class NavMesh
    {
        /// <summary>
        /// Always returns a straight two-corner path and true, unlike Unity, which routes around
        /// the baked mesh and can fail.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
        // A test may bound the baked mesh that SamplePosition finds to a rectangle (x, z) of the ground; by default it is everywhere.
        public static Rect? area;
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            Vector3 p = sourcePosition;
            if (area is Rect r) p = new Vector3(Mathf.Clamp(p.x, r.x, r.x + r.width), p.y, Mathf.Clamp(p.z, r.y, r.y + r.height));
            bool found = Vector3.Distance(p, sourcePosition) <= maxDistance;
            hit = new NavMeshHit { position = found ? p : new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity) };
            return found;
        }
    }
}
