/*
 * Event data that adds a two-dimensional Direction to the user, cover object and cover mode the
 * base class stores. The value is set once in the constructor and only privately settable
 * afterwards.
 */
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using UnityEngine;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events
{
    public class PoppingFromCoverEventArgs : ModeSpecificCoverObjectEventArgs
    {
        #region Constructors

        public PoppingFromCoverEventArgs(global::CoverUser coverUser, CoverObject coverObject, CoverMode coverMode, Vector2 direction)
            : base(coverUser, coverObject, coverMode)
        {
            Direction = direction;
        }

        #endregion

        #region Properties

        public Vector2 Direction { get; private set; }

        #endregion
    }
}
