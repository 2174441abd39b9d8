// Stand-in for the Unity engine (UnityEngine): spring settings (here a WheelCollider's suspension).
namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }
}
