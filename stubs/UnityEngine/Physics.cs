// Stand-in for Unity's physics: colliders that rays can hit, and a Rigidbody that only keeps its values.
// Nothing is simulated: the host delivers contacts with SendMessage.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Takes no layer mask: every enabled collider of an active object can be hit, whereas Unity
    /// leaves out the Ignore Raycast layer by default.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Distance along the ray to where it enters this collider; a ray that starts inside misses.
        /// </summary>
        internal abstract float Cast(Vector3 origin, Vector3 direction);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override float Cast(Vector3 origin, Vector3 direction)
        {
            var inverse = Quaternion.Inverse(transform.rotation);
            var o = Transform.Divide(inverse * (origin - transform.position), transform.lossyScale) - center;
            var d = Transform.Divide(inverse * direction, transform.lossyScale);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-7f)
                {
                    if (Math.Abs(os[i]) > hs[i])
                    {
                        return float.NaN;
                    }
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near * direction.magnitude : float.NaN;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override float Cast(Vector3 origin, Vector3 direction)
        {
            var scale = transform.lossyScale;
            var r = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            var oc = origin - transform.TransformPoint(center);
            var b = Vector3.Dot(oc, direction.normalized);
            var disc = b * b - (Vector3.Dot(oc, oc) - r * r);
            var t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
            return disc >= 0 && t >= 0 ? t : float.NaN;
        }
    }

    /// <summary>
    /// Only holds its values: unlike Unity, nothing here moves the body by velocity or gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// The nearest enabled collider of an active object along the ray.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            hitInfo.distance = float.PositiveInfinity;
            foreach (var collider in Host._all.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Collider>()))
            {
                var distance = collider.enabled ? collider.Cast(origin, direction) : float.NaN;
                if (distance <= maxDistance && distance < hitInfo.distance)
                {
                    hitInfo.collider = collider;
                    hitInfo.distance = distance;
                    hitInfo.point = origin + direction.normalized * distance;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
