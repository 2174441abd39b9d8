// Stand-in for the Unity engine (UnityEngine): a WheelCollider's contact with the ground.
namespace UnityEngine
{
    public struct WheelHit
    {
        public Collider collider { get; set; }

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        /// <summary>Suspension force: spring times how far the suspension is compressed.</summary>
        public float force { get; set; }

        /// <summary>Speed (m/s) of the ground slipping along the wheel's forward direction (see WheelCollider).</summary>
        public float forwardSlip { get; set; }

        /// <summary>Speed (m/s) of the ground slipping along the wheel's sideways direction (see WheelCollider).</summary>
        public float sidewaysSlip { get; set; }
    }
}
