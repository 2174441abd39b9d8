/*
 * Pairs one animation group for full cover with one for half cover, both serialized for Unity.
 */
using System;
using UnityEngine;

namespace Assets.CoverSystem.CoverSystem.Helper.Animation
{
    [Serializable]
    public class CoverModeAnimationCollection
    {
        /// <summary>
        /// Creates both groups up front, so neither property is null on a new instance unless a
        /// caller assigns null.
        /// </summary>
        public CoverModeAnimationCollection()
        {
            FullAnimation = new AnimationGroup();
            HalfAnimation = new AnimationGroup();
        }

        [SerializeField]
        private AnimationGroup fullAnimation;
        [SerializeField]
        private AnimationGroup halfAnimation;

        public AnimationGroup FullAnimation
        {
            get { return fullAnimation; }
            set { fullAnimation = value; }
        }

        public AnimationGroup HalfAnimation
        {
            get { return halfAnimation; }
            set { halfAnimation = value; }
        }
    }
}
