// Stand-in for the Unity engine (UnityEngine): a wheel that keeps its settings and reads the
// ground with a ray; it drives nothing (no tyre model) and takes no part in other queries.
using System;

namespace UnityEngine
{
    public class WheelCollider : Collider
    {
        internal float m_motorTorque;
        internal float m_brakeTorque;
        internal float m_steerAngle;
        internal float m_radius = 0.5f;
        internal float m_suspensionDistance = 0.3f;
        internal JointSpring m_suspensionSpring = new JointSpring { spring = 5500f, damper = 1000f };

        public float motorTorque { get { return m_motorTorque; } set { m_motorTorque = value; } }

        public float brakeTorque { get { return m_brakeTorque; } set { m_brakeTorque = value; } }

        /// <summary>Degrees about the wheel's local up axis.</summary>
        public float steerAngle { get { return m_steerAngle; } set { m_steerAngle = value; } }

        public float radius { get { return m_radius; } set { m_radius = value; } }

        public float suspensionDistance { get { return m_suspensionDistance; } set { m_suspensionDistance = value; } }

        public JointSpring suspensionSpring { get { return m_suspensionSpring; } set { m_suspensionSpring = value; } }

        /// <summary>Rolling speed: the attached body's speed along the wheel's forward direction over the circumference, per minute.</summary>
        public float rpm
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                if (body == null || m_radius <= 0f) return 0f;
                float speed = Vector3.Dot(body.GetPointVelocity(transform.position), Forward);
                return speed / (2f * Mathf.PI * m_radius) * 60f;
            }
        }

        /// <summary>
        /// Casts a ray down the wheel's -up axis, suspensionDistance + radius long, against the
        /// non-trigger colliders that are not part of the car. Slips are simple: sidewaysSlip is the
        /// wheel's velocity along its right axis (it slides sideways); forwardSlip is its velocity
        /// along its forward axis while braking (a locked wheel skids) and 0 otherwise (it rolls).
        /// </summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (!IsLive) return false;
            Transform t = transform;
            Rigidbody body = attachedRigidbody;
            Transform car = body != null ? body.transform : t;
            float reach = m_suspensionDistance + m_radius;
            RaycastHit best = new RaycastHit();
            bool found = false;
            foreach (Collider col in PhysicsWorld.LiveColliders())
            {
                RaycastHit h;
                if (col.m_isTrigger || col.transform.IsChildOf(car)) continue;
                if (col.RaycastShape(t.position, -t.up, reach, out h) && (!found || h.distance < best.distance))
                {
                    best = h;
                    found = true;
                }
            }
            if (!found) return false;
            Vector3 velocity = body != null ? body.GetPointVelocity(best.point) : Vector3.zero;
            hit.collider = best.collider;
            hit.point = best.point;
            hit.normal = best.normal;
            hit.force = m_suspensionSpring.spring * Math.Max(0f, reach - best.distance);
            hit.sidewaysSlip = Vector3.Dot(velocity, t.rotation * (Quaternion.Euler(0f, m_steerAngle, 0f) * Vector3.right));
            hit.forwardSlip = m_brakeTorque > 0f ? Vector3.Dot(velocity, Forward) : 0f;
            return true;
        }

        Vector3 Forward { get { return transform.rotation * (Quaternion.Euler(0f, m_steerAngle, 0f) * Vector3.forward); } }
    }
}
