/*
 * Event data for a cover switch. The base class holds the user and the new cover object, while
 * OldCoverObject keeps the one being left, and both are fixed at construction.
 */
using UnityEngine;
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs
{
    public class OnSwitchedCoverArgs : CoverObjectEventArgs
    {
        public OnSwitchedCoverArgs(global::CoverUser coverUser, CoverObject coverObject, CoverObject oldCoverObject)
            : base(coverUser, coverObject)
        {
            OldCoverObject = oldCoverObject;
        }

        #region Properties

        public CoverObject OldCoverObject { get; private set; }

        #endregion
    }
}
