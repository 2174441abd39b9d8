// Stand-in for the Unity engine (UnityEngine): a capsule collider (height and radius along a local
// axis: 0 = X, 1 = Y, 2 = Z).
using System;

namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        internal Vector3 m_center;
        internal float m_height = 2f;
        internal float m_radius = 0.5f;
        internal int m_direction = 1;

        public Vector3 center { get { return m_center; } set { m_center = value; } }

        public float height { get { return m_height; } set { m_height = value; } }

        public float radius { get { return m_radius; } set { m_radius = value; } }

        public int direction { get { return m_direction; } set { m_direction = value; } }

        internal override bool GetShape(out PhysicsShape shape)
        {
            shape = MakeCapsule(transform, m_center, m_height, m_radius, m_direction);
            return true;
        }

        /// <summary>
        /// The world capsule: the height scales with the axis' scale, the radius with the larger
        /// of the two other scales (as Unity does).
        /// </summary>
        internal static PhysicsShape MakeCapsule(Transform t, Vector3 center, float height, float radius, int direction)
        {
            Vector3 s = PhysicsShape.Abs(t.lossyScale);
            Vector3 localAxis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            float axisScale = direction == 0 ? s.x : direction == 2 ? s.z : s.y;
            float radiusScale = direction == 0 ? Math.Max(s.y, s.z) : direction == 2 ? Math.Max(s.x, s.y) : Math.Max(s.x, s.z);
            float r = radius * radiusScale;
            float halfSegment = Math.Max(0f, height * axisScale * 0.5f - r);
            Vector3 c = t.TransformPoint(center), axis = t.rotation * localAxis;
            return PhysicsShape.Capsule(c - axis * halfSegment, c + axis * halfSegment, r);
        }
    }
}
