/*
 * Carries the data for a cover entry notification. On top of the user, cover object and cover mode
 * stored by the base class, it holds the point where the user enters cover and the direction
 * perpendicular to the cover surface.
 */
using UnityEngine;
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs
{
    public class CoverEntryEventArgs : ModeSpecificCoverObjectEventArgs
    {
        #region Constructors

        public CoverEntryEventArgs(global::CoverUser coverUser, CoverObject coverObject, CoverMode coverMode, Vector3 coverEntryPoint, Vector3 directionPerpendicularToSurface)
            : base(coverUser, coverObject, coverMode)
        {
            CoverEntryPoint = coverEntryPoint;
            DirectionPerpendicularToSurface = directionPerpendicularToSurface;
        }

        #endregion

        #region Properties

        public Vector3 CoverEntryPoint { get; private set; }
        /// <summary>
        /// BasicCoverEnteringProvider fills this with its stored surface direction, which points
        /// from the user into the surface (the negated hit normal).
        /// </summary>
        public Vector3 DirectionPerpendicularToSurface { get; private set; }

        #endregion
    }
}
