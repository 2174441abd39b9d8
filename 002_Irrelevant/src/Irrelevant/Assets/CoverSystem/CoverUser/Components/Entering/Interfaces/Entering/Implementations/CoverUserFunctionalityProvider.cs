/*
 * Base for cover user providers. It captures the cover user and looks up its CharacterController,
 * CapsuleCollider, Transform and GameObject once at construction, exposing them as read-only
 * shortcuts. Components added or removed later are not picked up. Coroutines are started on the
 * cover user component.
 */
using UnityEngine;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations
{
    public class CoverUserFunctionalityProvider
    {
        private UnityEngine.CharacterController characterController;
        private UnityEngine.CapsuleCollider capsuleCollider;

        private UnityEngine.Transform transform;
        private UnityEngine.GameObject gameObject;

        public CoverUserFunctionalityProvider(global::CoverUser coverUser)
        {
            CoverUser = coverUser;

            // GetComponent returns null when a component is absent, and subclasses check
            // CharacterController before falling back to the capsule.
            characterController = coverUser.GetComponent<UnityEngine.CharacterController>();
            capsuleCollider = coverUser.GetComponent<UnityEngine.CapsuleCollider>();

            transform = coverUser.GetComponent<UnityEngine.Transform>();
            gameObject = coverUser.gameObject;
        }

        public global::CoverUser CoverUser { get; private set; }

        #region Public Shortcuts & Inherited Transform

        public CharacterController CharacterController { get { return characterController; } }
        public UnityEngine.CapsuleCollider CapsuleCollider { get { return capsuleCollider; } }

        public UnityEngine.Transform Transform { get { return transform; } }
        public UnityEngine.GameObject GameObject { get { return gameObject; } }

        #endregion

        #region Public Coroutine Methods

        /// <summary>
        /// Lets this plain class run coroutines; the returned Coroutine can be yielded on to wait
        /// for completion, as the entry methods do.
        /// </summary>
        public UnityEngine.Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return CoverUser.StartCoroutine(routine);
        }

        #endregion
    }
}
