// Stand-in for the Unity engine (UnityEngine): a capsule moved by script. Move sweeps the capsule
// along the motion, stops before the first non-trigger collider of another object and slides the
// rest of the motion along it (a few contacts deep), then sends OnControllerColliderHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class CharacterController : Collider
    {
        internal Vector3 m_center;
        internal float m_height = 2f;
        internal float m_radius = 0.5f;
        internal Vector3 m_velocity;
        internal CollisionFlags m_collisionFlags;
        internal float m_fallSpeed;

        public Vector3 center { get { return m_center; } set { m_center = value; } }

        public float height { get { return m_height; } set { m_height = value; } }

        public float radius { get { return m_radius; } set { m_radius = value; } }

        /// <summary>The distance the last Move really went, over that frame's deltaTime.</summary>
        public Vector3 velocity { get { return m_velocity; } }

        public CollisionFlags collisionFlags { get { return m_collisionFlags; } }

        public bool isGrounded { get { return (m_collisionFlags & CollisionFlags.Below) != 0; } }

        internal override bool GetShape(out PhysicsShape shape)
        {
            shape = CapsuleCollider.MakeCapsule(transform, m_center, m_height, m_radius, 1);
            return true;
        }

        /// <summary>
        /// Moves by motion unless blocked. Flags: Below for a contact under the capsule's lower
        /// hemisphere centre, Above over the upper one, Sides otherwise. A disabled controller does
        /// not move.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            PhysicsShape shape;
            if (!IsLive || !GetShape(out shape)) return CollisionFlags.None;
            Transform t = transform;
            List<RaycastHit> touching = new List<RaycastHit>();
            List<PhysicsWorld.Entry> obstacles = PhysicsWorld.Obstacles(shape, motion, t, touching);
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            CollisionFlags flags = CollisionFlags.None;
            Vector3 moved = Vector3.zero, remaining = motion;
            // Colliders touched at the start only take away the part of the motion going into them.
            foreach (RaycastHit contact in touching)
                if (Vector3.Dot(remaining, contact.normal) < 0f)
                    remaining = Touch(shape, contact, remaining, hits, ref flags);
            for (int i = 0; i < 4 && remaining.sqrMagnitude > 1e-12f; i++)
            {
                RaycastHit hit;
                if (!PhysicsWorld.SweepHit(shape.Moved(moved), remaining, obstacles, out hit))
                {
                    moved += remaining;
                    break;
                }
                float part = hit.distance / remaining.magnitude;
                moved += remaining * part;
                remaining = Touch(shape.Moved(moved), hit, remaining * (1f - part), hits, ref flags);
            }
            t.position += moved;
            m_velocity = Time.deltaTime > 0f ? moved / Time.deltaTime : Vector3.zero;
            m_collisionFlags = flags;
            foreach (ControllerColliderHit h in hits) Host.SendMessageTo(gameObject, "OnControllerColliderHit", h);
            return flags;
        }

        /// <summary>Records a contact of the capsule at 'at' and returns the motion left once it slides along the surface.</summary>
        Vector3 Touch(PhysicsShape at, RaycastHit contact, Vector3 remaining, List<ControllerColliderHit> hits, ref CollisionFlags flags)
        {
            float low = Math.Min(at.a.y, at.b.y), high = Math.Max(at.a.y, at.b.y), margin = 0.05f * at.radius;
            flags |= contact.point.y < low - margin ? CollisionFlags.Below
                : contact.point.y > high + margin ? CollisionFlags.Above : CollisionFlags.Sides;
            hits.Add(new ControllerColliderHit(this, contact.collider, contact.point, contact.normal));
            float into = Vector3.Dot(remaining, contact.normal);
            return into < 0f ? remaining - contact.normal * into : remaining;
        }

        /// <summary>Moves at speed (its y ignored) plus the fall speed gravity builds while not grounded; returns isGrounded.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            float dt = Time.deltaTime;
            m_fallSpeed += Physics.gravity.y * dt;
            Move(new Vector3(speed.x, m_fallSpeed, speed.z) * dt);
            if (isGrounded) m_fallSpeed = 0f;
            return isGrounded;
        }
    }
}
