// Stand-in for the Unity engine (UnityEngine): what OnCollisionEnter/Stay/Exit receive, seen from
// the receiving object (collider, gameObject, rigidbody... are the other side's).
namespace UnityEngine
{
    public class Collision
    {
        readonly Collider m_collider;
        readonly ContactPoint[] m_contacts;
        readonly Vector3 m_relativeVelocity;

        internal Collision(Collider other, ContactPoint[] contacts, Vector3 relativeVelocity)
        {
            m_collider = other;
            m_contacts = contacts;
            m_relativeVelocity = relativeVelocity;
        }

        public Collider collider { get { return m_collider; } }

        public ContactPoint[] contacts { get { return m_contacts; } }

        public GameObject gameObject { get { return m_collider == null ? null : m_collider.gameObject; } }

        public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }

        public Rigidbody rigidbody { get { return m_collider == null ? null : m_collider.attachedRigidbody; } }

        /// <summary>The other body's velocity minus this one's (a falling body hitting static ground gets an upward value).</summary>
        public Vector3 relativeVelocity { get { return m_relativeVelocity; } }
    }
}
