// Stand-in for the Unity engine (UnityEngine): an animation clip, reduced to its name, length and
// wrap mode (the game's art is missing: a clip made without a length lasts 1 second).
namespace UnityEngine
{
    /// <summary>What an animation does past its end. Clamp is Once under another name, as in Unity.</summary>
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public sealed class AnimationClip : Object
    {
        /// <summary>Seconds; settable inside the stand-in so loaders and tests can give real lengths.</summary>
        internal float m_length = 1f;

        public AnimationClip() { }

        internal AnimationClip(string name, float length)
        {
            this.name = name;
            m_length = length;
        }

        public float length { get { return m_length; } }

        public WrapMode wrapMode { get; set; }
    }
}
