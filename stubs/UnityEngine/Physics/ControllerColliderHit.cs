// Stand-in for the Unity engine (UnityEngine): what OnControllerColliderHit receives when a
// CharacterController's Move runs into a collider.
namespace UnityEngine
{
    public class ControllerColliderHit
    {
        readonly CharacterController m_controller;
        readonly Collider m_collider;
        readonly Vector3 m_point;
        readonly Vector3 m_normal;

        internal ControllerColliderHit(CharacterController controller, Collider collider, Vector3 point, Vector3 normal)
        {
            m_controller = controller;
            m_collider = collider;
            m_point = point;
            m_normal = normal;
        }

        public CharacterController controller { get { return m_controller; } }

        public Collider collider { get { return m_collider; } }

        public GameObject gameObject { get { return m_collider == null ? null : m_collider.gameObject; } }

        public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }

        /// <summary>Contact point on the hit collider's surface.</summary>
        public Vector3 point { get { return m_point; } }

        /// <summary>Surface normal at the contact, pointing towards the controller.</summary>
        public Vector3 normal { get { return m_normal; } }
    }
}
