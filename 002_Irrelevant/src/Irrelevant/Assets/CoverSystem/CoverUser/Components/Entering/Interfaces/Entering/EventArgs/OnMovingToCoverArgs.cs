/*
 * Event data for a cover user starting to walk toward a cover object. It adds the estimated entry
 * point being walked to onto the user and cover object held by the base class.
 */
using System;

using UnityEngine;

using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs
{
    public class OnMovingToCoverArgs : CoverObjectEventArgs
    {
        #region Constructors

        public OnMovingToCoverArgs(global::CoverUser coverUser, CoverObject coverObject, Vector3 estimatedEntryPoint)
            : base(coverUser, coverObject)
        {
            EstimatedEntryPoint = estimatedEntryPoint;
        }

        public Vector3 EstimatedEntryPoint { get; private set; }

        #endregion
    }
}
