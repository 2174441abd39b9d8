// Stand-in for the Unity engine (UnityEngine): a rigidbody without a solver. Each physics step a
// non-kinematic, awake body gets gravity, its accumulated forces and drag, then its transform is
// moved by velocity and turned by angular velocity (frozen axes excepted). Nothing stops it: no
// ground, no bouncing. The body's centre of mass is its transform position and its inertia is
// taken as its mass for every axis (AddForceAtPosition's turning effect).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        const float AngularDrag = 0.05f;

        internal Vector3 m_velocity;
        internal Vector3 m_angularVelocity;
        internal Vector3 m_acceleration;
        internal Vector3 m_angularAcceleration;
        internal float m_mass = 1f;
        internal float m_drag;
        internal float m_maxAngularVelocity = 7f;
        internal int m_solverIterationCount = 7;
        internal bool m_useGravity = true;
        internal bool m_isKinematic;
        internal bool m_useConeFriction;
        internal bool m_sleeping;
        internal RigidbodyConstraints m_constraints;

        public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; m_sleeping = false; } }

        public Vector3 angularVelocity { get { return m_angularVelocity; } set { m_angularVelocity = value; m_sleeping = false; } }

        public float mass { get { return m_mass; } set { m_mass = Math.Max(value, 1e-7f); } }

        public float drag { get { return m_drag; } set { m_drag = value; } }

        public bool useGravity { get { return m_useGravity; } set { m_useGravity = value; } }

        public bool isKinematic { get { return m_isKinematic; } set { m_isKinematic = value; } }

        public RigidbodyConstraints constraints { get { return m_constraints; } set { m_constraints = value; } }

        public bool freezeRotation
        {
            get { return (m_constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value) m_constraints |= RigidbodyConstraints.FreezeRotation;
                else m_constraints &= ~RigidbodyConstraints.FreezeRotation;
            }
        }

        public float maxAngularVelocity { get { return m_maxAngularVelocity; } set { m_maxAngularVelocity = value; } }

        /// <summary>Kept only: there is no solver.</summary>
        public int solverIterationCount { get { return m_solverIterationCount; } set { m_solverIterationCount = value; } }

        /// <summary>Kept only: there is no friction.</summary>
        public bool useConeFriction { get { return m_useConeFriction; } set { m_useConeFriction = value; } }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }

        /// <summary>Force and Acceleration act over the next step; Impulse and VelocityChange at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            m_sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: m_acceleration += force / m_mass; break;
                case ForceMode.Acceleration: m_acceleration += force; break;
                case ForceMode.Impulse: m_velocity += force / m_mass; break;
                case ForceMode.VelocityChange: m_velocity += force; break;
            }
        }

        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }

        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        /// <summary>The force plus the torque (position - centre) x force, with inertia = mass.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            Vector3 torque = Vector3.Cross(position - transform.position, force);
            switch (mode)
            {
                case ForceMode.Force: m_angularAcceleration += torque / m_mass; break;
                case ForceMode.Acceleration: m_angularAcceleration += torque; break;
                case ForceMode.Impulse: m_angularVelocity += torque / m_mass; break;
                case ForceMode.VelocityChange: m_angularVelocity += torque; break;
            }
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        }

        /// <summary>
        /// Pushes away from the explosion, fading linearly to nothing at explosionRadius (a radius of
        /// 0 means full force at any distance). upwardsModifier moves the point the direction is
        /// taken from that far below the explosion, which adds lift.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 centre = transform.position;
            float distance = Vector3.Distance(centre, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = (centre - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            if (dir == Vector3.zero) dir = Vector3.up;
            AddForce(dir * (explosionForce * falloff), mode);
        }

        /// <summary>Velocity of a world point carried by the body (linear plus angular part).</summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return m_velocity + Vector3.Cross(m_angularVelocity, worldPoint - transform.position);
        }

        /// <summary>
        /// Sweeps every non-trigger collider of this body along direction and reports the first
        /// other non-trigger collider it would touch within distance (one it already touches and
        /// moves into is hit at distance 0).
        /// </summary>
        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 motion = direction.normalized * distance;
            bool found = false;
            foreach (Collider own in PhysicsWorld.LiveColliders())
            {
                PhysicsShape shape;
                if (own.m_isTrigger || own.attachedRigidbody != this || !own.GetShape(out shape)) continue;
                List<RaycastHit> touching = new List<RaycastHit>();
                List<RaycastHit> hits = new List<RaycastHit>();
                RaycastHit hit;
                if (PhysicsWorld.SweepHit(shape, motion, PhysicsWorld.Obstacles(shape, motion, transform, touching), out hit)) hits.Add(hit);
                foreach (RaycastHit t in touching)
                    if (Vector3.Dot(motion, t.normal) < 0f) hits.Add(t);
                foreach (RaycastHit h in hits)
                {
                    if (found && h.distance >= hitInfo.distance) continue;
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Stops the body until a force or a new velocity wakes it.</summary>
        public void Sleep()
        {
            m_sleeping = true;
            m_velocity = m_angularVelocity = Vector3.zero;
        }

        /// <summary>
        /// One physics step: false for a kinematic or sleeping body; otherwise the new world pose
        /// (the caller applies it) and whether the rotation changed.
        /// </summary>
        internal bool Integrate(float dt, out Vector3 newPosition, out Quaternion newRotation, out bool turned)
        {
            Transform t = transform;
            newPosition = t.position;
            newRotation = t.rotation;
            turned = false;
            Vector3 acceleration = m_acceleration, angularAcceleration = m_angularAcceleration;
            m_acceleration = m_angularAcceleration = Vector3.zero;
            if (m_isKinematic || m_sleeping) return false;

            Vector3 v = m_velocity + acceleration * dt;
            if (m_useGravity) v += Physics.gravity * dt;
            v *= 1f / (1f + m_drag * dt);
            m_velocity = v = Freeze(v, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
            newPosition += v * dt;

            Vector3 w = (m_angularVelocity + angularAcceleration * dt) * (1f / (1f + AngularDrag * dt));
            w = Freeze(w, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
            if (w.magnitude > m_maxAngularVelocity) w = w.normalized * m_maxAngularVelocity;
            m_angularVelocity = w;
            turned = w.sqrMagnitude > 1e-12f;
            if (turned) newRotation = Transform.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * newRotation;
            return true;
        }

        Vector3 Freeze(Vector3 v, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
        {
            if ((m_constraints & x) != 0) v.x = 0f;
            if ((m_constraints & y) != 0) v.y = 0f;
            if ((m_constraints & z) != 0) v.z = 0f;
            return v;
        }
    }
}
