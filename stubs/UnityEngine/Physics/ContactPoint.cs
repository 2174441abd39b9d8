// Stand-in for the Unity engine (UnityEngine): one contact of a collision (normal points from the
// other collider towards this one).
namespace UnityEngine
{
    public struct ContactPoint
    {
        Vector3 m_point;
        Vector3 m_normal;
        Collider m_thisCollider;
        Collider m_otherCollider;

        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            m_point = point;
            m_normal = normal;
            m_thisCollider = thisCollider;
            m_otherCollider = otherCollider;
        }

        public Vector3 point { get { return m_point; } }

        public Vector3 normal { get { return m_normal; } }

        public Collider thisCollider { get { return m_thisCollider; } }

        public Collider otherCollider { get { return m_otherCollider; } }
    }
}
