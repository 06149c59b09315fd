// Stand-in for Unity's physics (colliders, raycasts, overlap queries, rigidbodies): written for this project,
// not Unity's code. No collision response: a falling body with gravity stops on the collider below it, nothing more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        /// <summary>
        /// Neither friction value is read anywhere in this stub's physics, unlike Unity, where they
        /// slow sliding contacts.
        /// </summary>
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
    }

    public abstract class Collider : Component
    {
        [SerializeField] private bool _enabled = true;
        public PhysicMaterial material;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        /// <summary>Hit distance along a unit direction, or -1; a ray that starts inside reports nothing.</summary>
        internal abstract float Intersect(Vector3 origin, Vector3 direction, out Vector3 normal);
        internal abstract Vector3 ClosestPoint(Vector3 point);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override float Intersect(Vector3 origin, Vector3 direction, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformDirection(direction);
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < -hs[i] || os[i] > hs[i]) return -1;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) { near = t1; axis = i; }
                far = Math.Min(far, t2);
            }
            if (near > far || far < 0 || near < 0) return -1;
            float[] n = new float[3];
            n[axis] = -Math.Sign(ds[axis]);
            normal = transform.TransformDirection(new Vector3(n[0], n[1], n[2]));
            return near;
        }

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 p = transform.InverseTransformPoint(point) - center;
            p = new Vector3(Mathf.Clamp(p.x, -size.x / 2, size.x / 2), Mathf.Clamp(p.y, -size.y / 2, size.y / 2), Mathf.Clamp(p.z, -size.z / 2, size.z / 2));
            return transform.TransformPoint(p + center);
        }
    }

    /// <summary>Upright (along local Y) capsule.</summary>
    public class CapsuleCollider : Collider
    {
        /// <summary>
        /// There is no direction setting, and the radius is never scaled by the transform, unlike
        /// Unity's capsule, which can lie along X, Y or Z and scales its radius with the object.
        /// </summary>
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        void Segment(out Vector3 a, out Vector3 b)
        {
            float half = Math.Max(height / 2 - radius, 0);
            a = transform.TransformPoint(center - Vector3.up * half);
            b = transform.TransformPoint(center + Vector3.up * half);
        }
        static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len = ab.sqrMagnitude;
            return len < 1e-8f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
        }

        internal override float Intersect(Vector3 origin, Vector3 direction, out Vector3 normal)
        {
            normal = Vector3.zero;
            Segment(out Vector3 a, out Vector3 b);
            if ((origin - OnSegment(a, b, origin)).magnitude <= radius) return -1;
            float best = -1;
            Vector3 axis = (b - a).normalized;
            Vector3 oa = origin - a;
            // the side: the ray against the infinite cylinder, kept between the two ends
            Vector3 dp = direction - axis * Vector3.Dot(direction, axis), op = oa - axis * Vector3.Dot(oa, axis);
            float qa = dp.sqrMagnitude, qb = 2 * Vector3.Dot(dp, op), qc = op.sqrMagnitude - radius * radius;
            if (qa > 1e-8f && qb * qb - 4 * qa * qc >= 0)
            {
                float t = (-qb - Mathf.Sqrt(qb * qb - 4 * qa * qc)) / (2 * qa);
                float along = Vector3.Dot(oa + direction * t, axis);
                if (t >= 0 && along >= 0 && along <= (b - a).magnitude) best = t;
            }
            foreach (Vector3 end in new[] { a, b })
            {
                Vector3 oc = origin - end;
                float hb = Vector3.Dot(direction, oc), h = hb * hb - (oc.sqrMagnitude - radius * radius);
                if (h < 0) continue;
                float t = -hb - Mathf.Sqrt(h);
                if (t >= 0 && (best < 0 || t < best)) best = t;
            }
            if (best >= 0)
            {
                Vector3 p = origin + direction * best;
                normal = (p - OnSegment(a, b, p)).normalized;
            }
            return best;
        }

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Segment(out Vector3 a, out Vector3 b);
            Vector3 s = OnSegment(a, b, point);
            Vector3 d = point - s;
            return d.magnitude <= radius ? point : s + d.normalized * radius;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~4;

        static IEnumerable<Collider> Queried(int layerMask)
        {
            foreach (Collider c in Host.Live<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, layerMask, null);
        }
        /// <summary>The nearest hit, leaving out the colliders under ignored (a body's own).</summary>
        internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Transform ignored)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider c in Queried(layerMask))
            {
                if (ignored != null && c.transform.root == ignored.root) continue;
                float t = c.Intersect(origin, dir, out Vector3 normal);
                if (t < 0 || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = c };
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Queried(layerMask))
                if ((c.ClosestPoint(position) - position).magnitude <= radius) list.Add(c);
            return list.ToArray();
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// The change lands in velocity at once, while Unity gathers forces and applies them in the
        /// next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        /// <summary>Gravity, then the move by velocity; with gravity on, a move down stops on the top it would pass into.</summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            // constraints is never read, so frozen axes still move, unlike Unity.
            if (useGravity) velocity += Physics.gravity * dt;
            Vector3 move = velocity * dt;
            // The ray starts at the transform's position, and that point is set on the surface, so
            // the pivot rather than the collider's bottom lands there, unlike Unity, where the
            // colliders meet.
            if (useGravity && move.y < 0 && Physics.Raycast(transform.position, move, out RaycastHit hit, move.magnitude, ~0, transform) && hit.normal.y > 0.5f)
            {
                transform.position = hit.point;
                velocity = Vector3.zero;
                return;
            }
            transform.position += move;
        }
    }
}
