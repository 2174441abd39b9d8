using System;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces
{
    /// <summary>
    ///     The public interface for user movement within cover, providing basic left/right movement events and properties.
    ///     <para>They can possibly be overriden, because this is just an interface holding the basic movement functionality.</para>
    /// </summary>
    public interface ICoverUserMovementProvider
    {
        /// <summary>
        ///     Called when the actor has just started to move to either the left or the right of the cover.
        /// </summary>
        event System.EventHandler<MovingInCoverEventArgs> OnStartedMovingInCover;

        /// <summary>
        ///     Called when the actor has stopped moving.
        /// </summary>
        event System.EventHandler OnStoppedMovingInCover;

        /// <summary>
        ///     Called when the actor has reached the end of the cover object.
        /// </summary>
        event System.EventHandler<MovingInCoverEventArgs> OnEndOfCoverReached;

        /// <summary>
        ///     Called when the stance changed.
        /// </summary>
        event System.EventHandler<ModeSpecificCoverObjectEventArgs> OnStanceChanged;


        /// <summary>
        ///     Gets or sets the speed at which the player moves left or right in cover.
        /// </summary>
        float MovementSpeed { get; set; }

        /// <summary>
        ///     Gets the current cover mode.
        /// </summary>
        CoverMode CurrentCoverMode { get; }
        /// <summary>
        ///     Gets the current movement direction: 0 means no movement. 1 means right, and movement 
        ///     <para>The horizontal axis is used here.</para>
        /// </summary>
        int CurrentMovementDirection { get; }
        /// <summary>
        ///     Gets whether the current <see cref="ICoverUser"/> (actor) is at the end of the movement range within the cover that they are in.
        /// </summary>
        bool AtEndOfCoverMovementRange { get; }

        /// <summary>
        ///     Gets or sets the rotation time of the actor, in other words, it's the time it takes to rotate back into position, 
        ///     facing the cover object, after peeking out to the left or right.
        /// </summary>
        float RotationTime { get; set; }

        /// <summary>
        ///     This method moves cover the specified movement direction. It can either be moved to the left, or moved to the right.
        ///     <para>-1.0f is left, 1.0f is right.</para>
        ///     <para>Prefer using 'MovementDirection' for a more expressive way of moving the actor, instead of raw axis movement.</para>
        /// </summary>
        /// <param name="movementDirection">The movement direction.</param>
        void MoveSidewaysInCover(float movementDirection);
	}
}
