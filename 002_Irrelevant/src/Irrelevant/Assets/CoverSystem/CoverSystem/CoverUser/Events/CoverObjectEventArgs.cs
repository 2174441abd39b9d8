/*
 * Event data for cover events: the base class carries the cover user and the cover object, and the
 * derived class adds the cover mode, the type that the stance change event uses.
 */
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using System;

namespace Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events
{
    public class CoverObjectEventArgs : EventArgs
    {
        public CoverObjectEventArgs(global::CoverUser coverUser, CoverObject coverObject)
        {
            CoverUser = coverUser;
            CoverObject = coverObject;
        }

        /// <summary>
        /// Both properties are set only in the constructor, so the values stay fixed after the
        /// event data is created.
        /// </summary>
        public global::CoverUser CoverUser { get; private set; }
        public CoverObject CoverObject { get; private set; }
    }

    public class ModeSpecificCoverObjectEventArgs : CoverObjectEventArgs
    {
        public ModeSpecificCoverObjectEventArgs(global::CoverUser coverUser, CoverObject coverObject, CoverMode coverMode)
            : base(coverUser, coverObject)
        {
            CoverMode = coverMode;
        }

        public CoverMode CoverMode { get; private set; }
    }
}
