// Stand-in for the Unity engine (UnityEngine): a sound source that plays its clip for the clip's
// length (loop, pitch, one-shots), with no sound output.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2,
    }

    /// <summary>
    /// playOnAwake: the host calls no Awake on engine types, so a source with playOnAwake and a clip
    /// starts at its first frame tick while enabled on an active object, unless a script already
    /// played, stopped, paused or one-shot it (then its "awake" is over).
    /// </summary>
    public sealed class AudioSource : Behaviour, IEngineTick
    {
        AudioClip m_clip;
        float m_volume = 1f, m_time;
        bool m_playing, m_awakeDone;
        List<float> m_oneShots = new List<float>();

        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool bypassEffects { get; set; }
        public bool ignoreListenerVolume { get; set; }

        /// <summary>Assigning another clip stops the source.</summary>
        public AudioClip clip
        {
            get { return m_clip; }
            set
            {
                if (ReferenceEquals(m_clip, value)) return;
                m_clip = value;
                m_playing = false;
                m_time = 0f;
            }
        }

        public float volume
        {
            get { return m_volume; }
            set { m_volume = Mathf.Clamp01(value); }
        }

        /// <summary>Playing the clip, or any one-shot still sounding.</summary>
        public bool isPlaying { get { return m_playing || m_oneShots.Count > 0; } }

        /// <summary>Seconds into the clip.</summary>
        public float time
        {
            get { return m_time; }
            set { m_time = m_clip == null ? 0f : Mathf.Clamp(value, 0f, m_clip.length); }
        }

        public int timeSamples
        {
            get { return m_clip == null ? 0 : (int)(m_time * m_clip.m_frequency); }
            set { time = m_clip == null ? 0f : (float)value / m_clip.m_frequency; }
        }

        /// <summary>Plays the clip from the current time (from 0 when it was playing: Play restarts).</summary>
        public void Play()
        {
            m_awakeDone = true;
            if (m_clip == null || !CanPlay()) return;
            if (m_playing) m_time = 0f;
            m_playing = true;
        }

        public void Stop()
        {
            m_awakeDone = true;
            m_playing = false;
            m_time = 0f;
            m_oneShots.Clear();
        }

        public void Pause()
        {
            m_awakeDone = true;
            m_playing = false;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>Sounds the clip over whatever plays, without changing clip.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            m_awakeDone = true;
            if (clip == null || !CanPlay()) return;
            m_oneShots.Add(clip.length);
        }

        /// <summary>Plays the clip on a new "One shot audio" object at position, destroyed after the clip's length.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null) return;
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(go, clip.length);
        }

        void IEngineTick.EngineTick(float deltaTime)
        {
            if (!m_enabled) return;
            if (!m_awakeDone)
            {
                m_awakeDone = true;
                if (playOnAwake && m_clip != null) Play();
            }
            float step = deltaTime * Mathf.Abs(pitch);
            for (int i = m_oneShots.Count - 1; i >= 0; i--)
            {
                m_oneShots[i] -= step;
                if (m_oneShots[i] <= 0f) m_oneShots.RemoveAt(i);
            }
            if (!m_playing) return;
            float length = m_clip == null ? 0f : m_clip.length;
            m_time += step;
            if (m_time < length) return;
            if (loop && length > 0f) m_time %= length;
            else { m_playing = false; m_time = 0f; }
        }

        internal override void AfterClone()
        {
            m_oneShots = new List<float>();
            m_playing = false;
            m_time = 0f;
            m_awakeDone = false;
        }

        bool CanPlay()
        {
            if (m_enabled && m_gameObject != null && m_gameObject.activeSelf) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }
    }
}
