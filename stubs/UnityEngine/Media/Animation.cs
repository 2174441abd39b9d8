// Stand-in for the Unity engine (UnityEngine): the legacy Animation component, keeping an
// AnimationState per clip and advancing them each frame (no pose is computed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2,
    }

    public enum AnimationPlayMode
    {
        Stop = 0,
        Queue = 1,
        Mix = 2,
    }

    /// <summary>
    /// Blank-placeholder rule: the game's art is missing, so Play, CrossFade, Blend and the queued
    /// calls given a name with no state yet create one with a 1-second placeholder clip (Unity would
    /// log "animation not found"; the game's scenes always hold their clips). The indexer does not:
    /// it returns null for a missing name, as in Unity (the game tests it before AddClip).
    /// Play does not rewind a state that is already playing (as in Unity); Stop and the end of a
    /// Once clip rewind it. PlayQueued/CrossFadeQueued return the state itself, not a queued clone.
    /// </summary>
    public sealed class Animation : Behaviour, IEnumerable, IEngineTick
    {
        sealed class Queued
        {
            public AnimationState state;
            public float fadeLength;
            public PlayMode mode;
        }

        List<AnimationState> m_states = new List<AnimationState>();
        List<Queued> m_queue = new List<Queued>();
        AnimationClip m_clip;
        WrapMode m_wrapMode;
        bool m_autoPlayDone;

        public bool playAutomatically { get; set; } = true;

        /// <summary>The default clip (played by Play()); setting it adds its state if missing.</summary>
        public AnimationClip clip
        {
            get { return m_clip; }
            set
            {
                m_clip = value;
                if (value != null && Find(value.name) == null) AddClip(value, value.name);
            }
        }

        /// <summary>Applies to every existing state and is the default of new ones.</summary>
        public WrapMode wrapMode
        {
            get { return m_wrapMode; }
            set
            {
                m_wrapMode = value;
                foreach (AnimationState s in m_states) s.wrapMode = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                AutoPlay();
                foreach (AnimationState s in m_states) if (s.m_enabled) return true;
                return false;
            }
        }

        public AnimationState this[string name] { get { return Find(name); } }

        public bool IsPlaying(string name)
        {
            AutoPlay();
            AnimationState s = Find(name);
            return s != null && s.m_enabled;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) { Debug.LogError("AddClip: the clip is null"); return; }
            AnimationState existing = Find(newName);
            if (existing != null) existing.m_clip = clip;
            else m_states.Add(new AnimationState(this, clip, newName, m_wrapMode));
        }

        public void RemoveClip(string clipName)
        {
            AnimationState s = Find(clipName);
            if (s != null) Remove(s);
        }

        public void RemoveClip(AnimationClip clip)
        {
            foreach (AnimationState s in m_states.ToArray()) if (s.m_clip == clip) Remove(s);
        }

        public int GetClipCount() { return m_states.Count; }

        public bool Play()
        {
            return Play(PlayMode.StopSameLayer);
        }

        public bool Play(PlayMode mode)
        {
            if (m_clip == null) return false;
            return Play(m_clip.name, mode);
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AutoPlay();
            AnimationState s = Placeholder(animation);
            if (s == null) return false;
            StopOthers(s, mode, 0f);
            Start(s);
            s.weight = 1f;
            return true;
        }

        /// <summary>The old overload: Stop plays stopping the layer, Queue queues, Mix plays beside the others.</summary>
        public bool Play(string animation, AnimationPlayMode mode)
        {
            if (mode == AnimationPlayMode.Stop) return Play(animation, PlayMode.StopSameLayer);
            if (mode == AnimationPlayMode.Queue) return PlayQueued(animation) != null;
            AutoPlay();
            AnimationState s = Placeholder(animation);
            if (s == null) return false;
            Start(s);
            s.weight = 1f;
            return true;
        }

        public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }

        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            AutoPlay();
            AnimationState s = Placeholder(animation);
            if (s == null) return;
            if (fadeLength <= 0f) { Play(animation, mode); return; }
            Start(s);
            s.FadeTo(1f, fadeLength, false);
            StopOthers(s, mode, fadeLength);
        }

        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }

        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AutoPlay();
            AnimationState s = Placeholder(animation);
            if (s == null) return;
            Start(s);
            if (fadeLength <= 0f) s.weight = targetWeight;
            else s.FadeTo(targetWeight, fadeLength, false);
        }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }

        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            return Enqueue(animation, 0f, queue, mode);
        }

        public AnimationState CrossFadeQueued(string animation) { return CrossFadeQueued(animation, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }

        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return CrossFadeQueued(animation, fadeLength, queue, PlayMode.StopSameLayer); }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            return Enqueue(animation, fadeLength, queue, mode);
        }

        public void Stop()
        {
            AutoPlay();
            foreach (AnimationState s in m_states) s.Stop();
            m_queue.Clear();
        }

        public void Stop(string name)
        {
            AutoPlay();
            AnimationState s = Find(name);
            if (s != null) s.Stop();
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_states) s.m_time = 0f;
        }

        public void Rewind(string name)
        {
            AnimationState s = Find(name);
            if (s != null) s.m_time = 0f;
        }

        /// <summary>No pose is computed, so sampling does nothing.</summary>
        public void Sample() { }

        /// <summary>Speed syncing only changes the pose blend; the states' own times are kept.</summary>
        public void SyncLayer(int layer) { }

        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

        void IEngineTick.EngineTick(float deltaTime)
        {
            if (!m_enabled) return;
            AutoPlay();
            foreach (AnimationState s in m_states.ToArray()) s.Advance(deltaTime);
            RunQueue();
        }

        internal override void AfterClone()
        {
            List<AnimationState> old = m_states;
            m_states = new List<AnimationState>();
            m_queue = new List<Queued>();
            m_autoPlayDone = false;
            foreach (AnimationState s in old) m_states.Add(s.CloneFor(this));
        }

        // ---------------------------------------------------------------- internals

        AnimationState Find(string name)
        {
            foreach (AnimationState s in m_states) if (s.name == name) return s;
            return null;
        }

        AnimationState Placeholder(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (Find(name) == null) AddClip(new AnimationClip(name, 1f), name);
            return Find(name);
        }

        void Remove(AnimationState s)
        {
            m_states.Remove(s);
            m_queue.RemoveAll(delegate (Queued q) { return q.state == s; });
            s.m_removed = true;
        }

        /// <summary>Starts a state where it stands (a stopped state is already rewound).</summary>
        static void Start(AnimationState s)
        {
            if (!s.m_enabled) s.m_weight = 0f;
            s.m_enabled = true;
            s.m_fading = false;
        }

        void StopOthers(AnimationState keep, PlayMode mode, float fadeLength)
        {
            foreach (AnimationState o in m_states)
            {
                if (o == keep || !o.m_enabled || (mode != PlayMode.StopAll && o.layer != keep.layer)) continue;
                if (fadeLength <= 0f) o.Stop();
                else o.FadeTo(0f, fadeLength, true);
            }
        }

        AnimationState Enqueue(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            AutoPlay();
            AnimationState s = Placeholder(animation);
            if (s == null) return null;
            if (queue == QueueMode.PlayNow)
            {
                if (fadeLength > 0f) CrossFade(animation, fadeLength, mode);
                else Play(animation, mode);
            }
            else
            {
                m_queue.Add(new Queued { state = s, fadeLength = fadeLength, mode = mode });
                RunQueue();
            }
            return s;
        }

        /// <summary>A queued state starts once nothing plays in its layer (or at all, for StopAll).</summary>
        void RunQueue()
        {
            foreach (Queued q in m_queue.ToArray())
            {
                bool busy = false;
                foreach (AnimationState o in m_states)
                    if (o.m_enabled && (q.mode == PlayMode.StopAll || o.layer == q.state.layer)) busy = true;
                if (busy) continue;
                m_queue.Remove(q);
                if (q.fadeLength > 0f) CrossFade(q.state.name, q.fadeLength, q.mode);
                else Play(q.state.name, q.mode);
            }
        }

        /// <summary>playAutomatically: Unity plays the default clip when the object starts, before any
        /// script talks to it; here that happens on the first call or frame tick of an enabled component.</summary>
        void AutoPlay()
        {
            if (m_autoPlayDone || !m_enabled || m_gameObject == null || !m_gameObject.activeSelf) return;
            m_autoPlayDone = true;
            if (playAutomatically && m_clip != null) Play(m_clip.name);
        }
    }
}
