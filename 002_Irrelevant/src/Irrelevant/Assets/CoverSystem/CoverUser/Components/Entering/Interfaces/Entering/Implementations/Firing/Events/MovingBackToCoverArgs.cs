/*
 * Event data for moving back to cover. It carries the user, cover object and cover mode from the
 * base class, plus the position the user returns to.
 */
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using UnityEngine;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events
{
    public class MovingBackToCoverArgs : ModeSpecificCoverObjectEventArgs
    {
        #region Constructors

        public MovingBackToCoverArgs(global::CoverUser coverUser, CoverObject coverObject, CoverMode coverMode, Vector3 coverPosition)
            : base(coverUser, coverObject, coverMode)
        {
            CoverPosition = coverPosition;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set once in the constructor and only privately settable afterwards, so handlers cannot
        /// change the position the event reports.
        /// </summary>
        public Vector3 CoverPosition { get; private set; }

        #endregion
    }
}
