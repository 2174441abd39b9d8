// Stand-in for the Unity engine (UnityEngine): the base of all colliders. A collider has a shape
// taken from its transform; it takes part in queries and trigger/collision events while it is
// enabled and its GameObject is active and not destroyed.
namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_enabled = true;
        internal bool m_isTrigger;
        internal PhysicMaterial m_sharedMaterial;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        public bool isTrigger { get { return m_isTrigger; } set { m_isTrigger = value; } }

        public PhysicMaterial sharedMaterial { get { return m_sharedMaterial; } set { m_sharedMaterial = value; } }

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>World-space axis-aligned box around the shape.</summary>
        public Bounds bounds
        {
            get
            {
                PhysicsShape shape;
                return GetShape(out shape) ? shape.Bounds : new Bounds(transform.position, Vector3.zero);
            }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            Vector3 min = b.min, max = b.max;
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
        }

        /// <summary>Casts the ray against this collider only (layers and other colliders ignored).</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            return IsLive && RaycastShape(ray.origin, ray.direction.normalized, distance, out hitInfo);
        }

        internal bool IsLive
        {
            get { return m_enabled && !m_destroyed && m_gameObject != null && m_gameObject.activeSelf; }
        }

        /// <summary>The world-space shape; false for colliders without one.</summary>
        internal virtual bool GetShape(out PhysicsShape shape)
        {
            shape = default(PhysicsShape);
            return false;
        }

        internal bool RaycastShape(Vector3 origin, Vector3 unitDirection, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            PhysicsShape shape;
            float distance;
            Vector3 normal;
            if (unitDirection.sqrMagnitude < 1e-12f || !GetShape(out shape)) return false;
            if (!shape.Raycast(origin, unitDirection, maxDistance, out distance, out normal)) return false;
            hit = new RaycastHit(this, origin + unitDirection * distance, normal, distance);
            return true;
        }
    }
}
