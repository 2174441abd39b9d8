// Stand-in for the Unity engine (UnityEngine): the result of a raycast (a default value has no
// collider).
namespace UnityEngine
{
    public struct RaycastHit
    {
        Vector3 m_point;
        Vector3 m_normal;
        float m_distance;
        Collider m_collider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_collider = collider;
            m_point = point;
            m_normal = normal;
            m_distance = distance;
        }

        public Vector3 point { get { return m_point; } set { m_point = value; } }

        public Vector3 normal { get { return m_normal; } set { m_normal = value; } }

        public float distance { get { return m_distance; } set { m_distance = value; } }

        public Collider collider { get { return m_collider; } }

        /// <summary>
        /// Gives the collider's own transform, while Unity gives the hit rigidbody's transform when
        /// there is one.
        /// </summary>
        public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }

        public Rigidbody rigidbody { get { return m_collider == null ? null : m_collider.attachedRigidbody; } }
    }
}
