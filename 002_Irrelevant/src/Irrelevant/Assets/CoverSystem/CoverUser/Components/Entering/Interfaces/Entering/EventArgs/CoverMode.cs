using System;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs
{
    /// <summary>
    ///     The cover move mode, either half, or full cover.
    /// </summary>
    public enum CoverMode
    {
        /// <summary>
        ///     Full cover, the actor is sticking to the wall and can move left or right through the entirety of the wall their in.
        /// </summary>
        Full,
        /// <summary>
        ///     Half cover, the actor is not sticking to a wall and can only move 'x' amount of space.
        /// </summary>
        Half
    }
}
