/*
 * Bundles an animation clip with its playback speed and crossfade time as serialized fields that
 * the properties read and write directly.
 */
using System;
using UnityEngine;

namespace Assets.CoverSystem.CoverSystem.Helper.Animation
{
    [Serializable]
    public class AnimationGroup
    {
        [SerializeField]
        private AnimationClip clip;
        [SerializeField]
        private float crossfadeTime;
        /// <summary>
        /// Starts at 1, so a new group plays at normal rate, while crossfadeTime starts at 0.
        /// </summary>
        [SerializeField]
        private float speed = 1;

        public AnimationClip Clip
        {
            get { return clip; }
            set { clip = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public float CrossfadeTime
        {
            get { return crossfadeTime; }
            set { crossfadeTime = value; }
        }
    }
}
