// Stand-in for the Unity engine (UnityEngine): one finger on the screen, and its phase.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    /// <summary>A finger's state in the current frame; position in screen pixels, y up from the bottom.</summary>
    public struct Touch
    {
        internal int m_fingerId;
        internal Vector2 m_position;
        internal Vector2 m_deltaPosition;
        internal TouchPhase m_phase;

        public int fingerId { get { return m_fingerId; } }
        public Vector2 position { get { return m_position; } }
        public Vector2 deltaPosition { get { return m_deltaPosition; } }
        public TouchPhase phase { get { return m_phase; } }
    }
}
