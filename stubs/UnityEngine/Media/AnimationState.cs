// Stand-in for the Unity engine (UnityEngine): the playback state of one clip in an Animation
// (enabled, time, speed, weight and its fade, layer, wrap mode).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1,
    }

    public sealed class AnimationState : TrackedReference
    {
        internal Animation m_owner;
        internal AnimationClip m_clip;
        internal bool m_enabled;
        internal float m_weight, m_time, m_speed = 1f;
        internal bool m_fading, m_stopWhenFaded;
        internal float m_fadeTarget, m_fadeRate;
        internal List<Transform> m_mixing = new List<Transform>();

        internal AnimationState(Animation owner, AnimationClip clip, string name, WrapMode wrapMode)
        {
            m_owner = owner;
            m_clip = clip;
            this.name = name;
            this.wrapMode = wrapMode;
        }

        public string name { get; set; }
        public AnimationClip clip { get { return m_clip; } }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return m_clip.length; } }

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; if (!value) m_fading = false; }
        }

        public float weight
        {
            get { return m_weight; }
            set { m_weight = value; m_fading = false; }
        }

        public float speed { get { return m_speed; } set { m_speed = value; } }
        public float time { get { return m_time; } set { m_time = value; } }

        public float normalizedTime
        {
            get { return length > 0f ? m_time / length : 0f; }
            set { m_time = value * length; }
        }

        public void AddMixingTransform(Transform mix) { AddMixingTransform(mix, true); }

        /// <summary>Kept as state only (no pose is computed).</summary>
        public void AddMixingTransform(Transform mix, bool recursive)
        {
            if (mix != null && !m_mixing.Contains(mix)) m_mixing.Add(mix);
        }

        /// <summary>The wrap mode in force: Default falls back to the clip's, and then to Once.</summary>
        internal WrapMode EffectiveWrapMode
        {
            get
            {
                WrapMode mode = wrapMode == WrapMode.Default ? m_clip.wrapMode : wrapMode;
                return mode == WrapMode.Default ? WrapMode.Once : mode;
            }
        }

        internal void FadeTo(float target, float fadeLength, bool stopWhenFaded)
        {
            m_fadeTarget = target;
            m_fadeRate = Mathf.Abs(target - m_weight) / fadeLength;
            m_fading = true;
            m_stopWhenFaded = stopWhenFaded;
        }

        /// <summary>Stopping rewinds, as in Unity.</summary>
        internal void Stop()
        {
            m_enabled = false;
            m_fading = false;
            m_time = 0f;
            m_weight = 0f;
        }

        internal void Advance(float deltaTime)
        {
            if (!m_enabled) return;
            if (m_fading)
            {
                m_weight = Mathf.MoveTowards(m_weight, m_fadeTarget, m_fadeRate * deltaTime);
                if (m_weight == m_fadeTarget)
                {
                    m_fading = false;
                    if (m_stopWhenFaded) { Stop(); return; }
                }
            }
            m_time += deltaTime * m_speed;
            // Loop, PingPong and ClampForever go on (time keeps growing, as Unity reports it);
            // Once/Clamp stop when time leaves the clip.
            bool ended = m_speed >= 0f ? m_time >= length : m_time <= 0f;
            if (ended && EffectiveWrapMode == WrapMode.Once) Stop();
        }

        /// <summary>A copy for a cloned Animation: same settings, not playing, mixing transforms mapped into the clone.</summary>
        internal AnimationState CloneFor(Animation owner)
        {
            AnimationState s = new AnimationState(owner, m_clip, name, wrapMode);
            s.layer = layer;
            s.blendMode = blendMode;
            s.m_speed = m_speed;
            foreach (Transform t in m_mixing)
            {
                string path = RelativePath(m_owner.transform, t);
                Transform mapped = path == null ? null : (path.Length == 0 ? owner.transform : owner.transform.Find(path));
                s.m_mixing.Add(mapped != null ? mapped : t);
            }
            return s;
        }

        static string RelativePath(Transform root, Transform t)
        {
            string path = null;
            for (; t != null; t = t.parent)
            {
                if (t == root) return path ?? "";
                path = path == null ? t.name : t.name + "/" + path;
            }
            return null;
        }
    }
}
