using System;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Firing.Interfaces
{
    /// <summary>
    ///     This interface provides the functionality to have a cover user primitively fire from cover.
    /// 
    ///     The transitioning to the shoot mechanism is left to the 'method user' (whatever that is)
    /// </summary>
    public interface ICoverUserFiringProvider
    {
        /// <summary>
        ///     Called when the actor has started to pop out of cover.
        /// </summary>
        event System.EventHandler<PoppingFromCoverEventArgs> OnStartedToPopOutFromCover;
        /// <summary>
        ///     Called when the actor has completely popped out of cover.
        /// </summary>
        event System.EventHandler<PoppingFromCoverEventArgs> OnPoppedOutFromCover;
        /// <summary>
        ///     Called when the actor has just started to move back into cover.
        /// </summary>
        event System.EventHandler<MovingBackToCoverArgs> OnStartingMovingBackIntoCover;
        /// <summary>
        ///     Called when the actor has just finished moving back into cover.
        /// </summary>
        event System.EventHandler<MovingBackToCoverArgs> OnFinishedMovingBackIntoCover;
        /// <summary>
        ///     Called when the actor started glancing in cover.
        /// </summary>
        event System.EventHandler<StartedGlancingInCoverArgs> OnStartedGlancingInCover;
        /// <summary>
        ///     Called when the actor has stopped glancing.
        /// </summary>
        event System.EventHandler OnStoppedGlancingInCover;

        /// <summary>
        ///     Whether or not the user is popped out of cover.
        /// </summary>
        bool CurrentlyPoppedOutOfCover { get; }
        /// <summary>
        ///     Whether or not the user is currently glancing in cover.
        /// </summary>
        bool CurrentlyGlancingInCover { get; }
        /// <summary>
        ///     Gets the current action direction of the <see cref="ICoverUser"/>.
        /// </summary>
        UnityEngine.Vector2 ActionDirection { get; }
        /// <summary>
        ///     Gets or sets the amount of time it takes to execute a pop action.
        ///     <para>Is used interally by the <see cref="PopSideways(int)"/> function, as well as the <see cref="PopUp()"/> function</para>
        /// </summary>
        float PopSidewaysActionTime { get; set; }
        /// <summary>
        ///     Gets or sets the generic pop distance of the actor, which is the distance the actor has to move in local space when 
        ///     they pop out of cover.
        ///     <para>Is used by the <see cref="PopSideways(int)"/> function, as well as the <see cref="PopUp()"/> function.</para>
        /// </summary>
        float GenericPopDistance { get; set; }
        /// <summary>
        ///     Gets or sets the left pop distance of the actor. It is derived from the <see cref="GenericPopDistance"/> value to fit 
        ///     the size of the <see cref="ICoverUser"/> (actor).
        /// </summary>
        float LeftPopDistance { get; set; }
        /// <summary>
        ///     Gets or sets the right pop distance of the actor. It is derived from the <see cref="GenericPopDistance"/> value to fit 
        ///     the size of the <see cref="ICoverUser"/> (actor).
        /// </summary>
        float RightPopDistance { get; set; }
        /// <summary>
        ///     Gets or sets the time it takes to complete an up pop action...
        /// </summary>
        float PopUpActionTime { get; set; }
        /// <summary>
        ///     Gets or sets the Z movement position of the actor when they 'popped out' of cover.
        ///     <para>So this ZMovementWhenPoppedSideways is the amount of units the player moves forward when POPPING (meaning, when not actually shotting)</para>
        /// </summary>
        float ZMovementWhenPoppedSideways { get; set; }

        /// <summary>
        ///     Gives information whether the <see cref="ICoverUser"/> will move the actor to the right location when it started
        ///     a pop out move.
        ///     <para>By default, this value is set to 'true'. It is recommended setting this value to false when using Root Motion.</para>
        /// </summary>
        bool MovePlayerOnPop { get; set; }

        /// <summary>
        ///     Will cause the player to move up, glancing out of cover.
        /// </summary>
        void GlanceUp();
        /// <summary>
        ///     Given the input direction value, it will cause the player to glanco either left, or right.
        /// </summary>
        /// <param name="direction"></param>
        void GlanceSideways(int direction);
        /// <summary>
        ///     Will cause the player to pop they head up.
        ///     <para>This one is for in case they want to shoot clearance vertically.
        ///     It pops up, shoots / executes the action, and moves down.
        ///     Useful for crouched animation sets that have a 'pop up and shoot' animation, but not sideways, etc.</para>
        /// </summary>
        void PopUp();
        /// <summary>
        ///     The method is essentially called to pop out of cover, depending on the input value:
        ///     1 means pop out right, -1 means pop out left.
        /// </summary>
        /// <param name="direction">The direction, either -1 (left) or 1 (right).</param>
        void PopSideways(int direction);
        /// <summary>
        ///     This function will move the <see cref="ICoverUser"/> back behind cover, stopping the glancing or popping out.
        /// </summary>
        void MoveBackBehindCover();
        /// <summary>
        ///     Similar to <see cref="MoveBackBehindCover()"/>, with the difference that it won't pop back out of cover.
        /// </summary>
        void StopGlancing();



    }
}
