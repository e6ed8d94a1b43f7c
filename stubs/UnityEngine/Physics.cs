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
        internal Vector3 worldCenter => transform.position + transform.rotation * localCenter;
        public Bounds bounds => new Bounds(worldCenter, localSize);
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
    public class CharacterJoint : Joint { public bool enableProjection { get; set; } }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        internal float mass = 1f;

        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 d = transform.position - (explosionPosition - new Vector3(0f, upwardsModifier, 0f));
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce((dist > 0f ? d.normalized : Vector3.up) * (explosionForce * falloff));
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
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> All() =>
            Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();

        static Vector3 Closest(Collider c, Vector3 p)
        {
            if (c.sphereRadius >= 0f)
            {
                Vector3 d = p - c.worldCenter;
                return d.magnitude <= c.sphereRadius ? p : c.worldCenter + d.normalized * c.sphereRadius;
            }
            Bounds b = c.bounds;
            return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a.sphereRadius >= 0f) return (Closest(b, a.worldCenter) - a.worldCenter).magnitude <= a.sphereRadius;
            if (b.sphereRadius >= 0f) return Overlap(b, a);
            Bounds p = a.bounds, q = b.bounds;
            return p.min.x <= q.max.x && q.min.x <= p.max.x && p.min.y <= q.max.y && q.min.y <= p.max.y && p.min.z <= q.max.z && q.min.z <= p.max.z;
        }

        // Distance along the unit ray to the collider grown by r, or -1 if missed or started inside.
        static float Cast(Collider c, Vector3 o, Vector3 dir, float r)
        {
            if (c.sphereRadius >= 0f)
            {
                float rad = c.sphereRadius + r;
                Vector3 m = o - c.worldCenter;
                float b = Vector3.Dot(m, dir), cc = m.sqrMagnitude - rad * rad;
                if (cc <= 0f) return -1f;
                float disc = b * b - cc;
                if (disc < 0f || b > 0f) return -1f;
                return -b - (float)Math.Sqrt(disc);
            }
            Bounds bx = c.bounds;
            Vector3 grow = new Vector3(r, r, r), min = bx.min - grow, max = bx.max + grow;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < lo[i] || os[i] > hi[i]) return -1f; continue; }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax && tmin > 0f ? tmin : -1f;
        }

        static IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 direction, float radius, float maxDistance)
        {
            Vector3 dir = direction.normalized;
            foreach (var c in All())
            {
                float t = Cast(c, origin, dir, radius);
                if (t >= 0f && t <= maxDistance) yield return new RaycastHit { collider = c, distance = t, point = origin + dir * t };
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            All().Where(c => (Closest(c, position) - position).magnitude <= radius).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, Mathf.Infinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = Hits(origin, direction, 0f, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, (end - start).magnitude);
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction) => Hits(origin, direction, radius, Mathf.Infinity).ToArray();

        internal static void Simulate(float dt)
        {
            foreach (var rb in Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
                if (!rb.isKinematic && !rb.destroyed) rb.transform.position = rb.transform.position + rb.velocity * dt;
            var cols = All().Where(c => c.GetComponent<Rigidbody>() == null || c.GetComponent<Rigidbody>().detectCollisions).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                    if ((cols[i].isTrigger || cols[j].isTrigger) && cols[i].gameObject != cols[j].gameObject && Overlap(cols[i], cols[j]))
                        now.Add((cols[i], cols[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray())
            {
                if (a.Live && b.Live) Scene.Send(new[] { a.gameObject }, "OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (a.Live && b.Live) Scene.Send(new[] { b.gameObject }, "OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
            touching = now;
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
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
