/*
 * Event data adding a two-dimensional glance direction to the base class's user, cover object and
 * cover mode. Unlike the other args types it sits in the global namespace.
 */
using UnityEngine;
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;

public class StartedGlancingInCoverArgs : ModeSpecificCoverObjectEventArgs
{
    public StartedGlancingInCoverArgs(CoverUser coverUser, CoverObject coverObject, CoverMode coverMode, Vector2 glanceDirection)
        : base(coverUser, coverObject, coverMode)
    {
        GlanceDirection = glanceDirection;
    }

    #region Properties

    public Vector2 GlanceDirection { get; private set; }

    #endregion
}
