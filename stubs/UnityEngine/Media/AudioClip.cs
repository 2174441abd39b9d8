// Stand-in for the Unity engine (UnityEngine): a sound clip, reduced to its name and length (no
// samples; a clip made without a length lasts 1 second).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Seconds; settable inside the stand-in so loaders and tests can give real lengths.</summary>
        internal float m_length = 1f;
        internal int m_frequency = 44100;

        public AudioClip() { }

        internal AudioClip(string name, float length)
        {
            this.name = name;
            m_length = length;
        }

        public float length { get { return m_length; } }
    }
}
