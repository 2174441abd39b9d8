// Stand-in for the Unity engine (UnityEngine): a sphere collider (radius scaled by the largest
// axis of the transform's scale).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        internal Vector3 m_center;
        internal float m_radius = 0.5f;

        public Vector3 center { get { return m_center; } set { m_center = value; } }

        public float radius { get { return m_radius; } set { m_radius = value; } }

        internal override bool GetShape(out PhysicsShape shape)
        {
            Vector3 s = PhysicsShape.Abs(transform.lossyScale);
            float scale = System.Math.Max(s.x, System.Math.Max(s.y, s.z));
            shape = PhysicsShape.Sphere(transform.TransformPoint(m_center), m_radius * scale);
            return true;
        }
    }
}
