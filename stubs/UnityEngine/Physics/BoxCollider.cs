// Stand-in for the Unity engine (UnityEngine): a box collider (size and centre in local space,
// scaled and rotated by its transform).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        internal Vector3 m_center;
        internal Vector3 m_size = Vector3.one;

        public Vector3 center { get { return m_center; } set { m_center = value; } }

        public Vector3 size { get { return m_size; } set { m_size = value; } }

        internal override bool GetShape(out PhysicsShape shape)
        {
            Transform t = transform;
            Vector3 half = PhysicsShape.Abs(Vector3.Scale(m_size, t.lossyScale)) * 0.5f;
            shape = PhysicsShape.Box(t.TransformPoint(m_center), t.rotation, half);
            return true;
        }
    }
}
