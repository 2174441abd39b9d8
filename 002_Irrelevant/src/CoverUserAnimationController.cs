/*
 * Crossfades the owner's legacy Animation clips in response to CoverUser events. Start subscribes
 * one handler per event. Each handler picks an AnimationGroup, either directly or from a
 * CoverModeAnimationCollection chosen by cover mode, and passes it to PlayAnimation. For half
 * cover the half clip is used when set, and the full clip otherwise. Cover modes other than Full
 * and Half play nothing.
 */
using System;
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;
using Assets.CoverSystem.CoverSystem.Helper;
using Assets.CoverSystem.CoverSystem.Helper.Animation;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces;
using UnityEngine;

[AddComponentMenu("Cover System/Controllers/Animation Controller")]
public class CoverUserAnimationController : BaseCoverUserController
{
    [SerializeField]
    public CoverModeAnimationCollection GlancingLeftInCover = new CoverModeAnimationCollection();

    [SerializeField]
    public CoverModeAnimationCollection GlancingRightInCover = new CoverModeAnimationCollection();

    [SerializeField]
    public AnimationGroup GlancingUpwardsInCover = new AnimationGroup();

    [SerializeField]
    public CoverModeAnimationCollection EnteringAnimations = new CoverModeAnimationCollection();

    [SerializeField]
    public CoverModeAnimationCollection IdleInCoverAnimations = new CoverModeAnimationCollection();

    [SerializeField]
    public AnimationGroup MovingAwayFromCoverAnimation = new AnimationGroup();

    [SerializeField]
    public CoverModeAnimationCollection MovingBackToCoverAnimations = new CoverModeAnimationCollection();
    
    [SerializeField]
    public CoverModeAnimationCollection MovingInCoverAnimations = new CoverModeAnimationCollection();

    [SerializeField]
    public AnimationGroup MovingToCoverAnimation = new AnimationGroup();

    [SerializeField]
    public CoverModeAnimationCollection PoppingSidewaysAnimations = new CoverModeAnimationCollection();

    [SerializeField]
    public AnimationGroup PoppingUpAnimation = new AnimationGroup();

    [SerializeField]
    public AnimationGroup RotatingToFaceCoverAnimation = new AnimationGroup();

    /// <summary>
    /// Owner resolves through GetComponent, so a CoverUser must be on the same object before Start
    /// runs.
    /// </summary>
    private void Start()
    {
        Owner.OnEnteringCover += OnEnteringCover;
        Owner.OnEnteredCover += OnEnteredCover;
        Owner.OnMovingToCover += OnMovingToCover;
        Owner.OnStartedMovingInCover += OnMovingInCover;
        Owner.OnStoppedMovingInCover += OnStoppedMovingInCover;
        Owner.OnMovingAwayFromCover += OnMovingAwayFromCover;
        Owner.OnRotatingToFaceCoverAgain += OnRotatingToFaceCoverAfterExit;
        // Bound to the start of the pop, so the pop clip begins as the movement begins.
        Owner.OnStartedToPopOutFromCover += OnPoppedOutFromCover;
        Owner.OnStartingMovingBackIntoCover += OnMovingBackToCover;
    }

    private void OnStoppedGlancingInCover(object sender, EventArgs e)
    {
    }

    private void OnPoppedOutFromCover(object sender, PoppingFromCoverEventArgs poppingFromCoverEventArgs)
    {
        // Full cover always plays the full sideways clip, whatever the pop direction.
        switch(poppingFromCoverEventArgs.CoverMode)
        {
            case (CoverMode.Full):
                PlayAnimation(PoppingSidewaysAnimations.FullAnimation);

                break;

            case (CoverMode.Half):
                // An exact upward pop in half cover plays the pop-up clip.
                if (poppingFromCoverEventArgs.Direction.y == 1)
                {
                    PlayAnimation(PoppingUpAnimation);
                }
                else
                {
                    // Any other half-cover direction plays the half sideways clip, or the full one
                    // if no half clip is set.
                    PlayCoverModeAnimationCollection(PoppingSidewaysAnimations);
                }
                break;
        }
    }

    private void OnMovingBackToCover(object sender, MovingBackToCoverArgs movingBackToCoverArgs)
    {
        DetectAndPlayCoverModeSpecificAnimations(movingBackToCoverArgs.CoverMode, MovingBackToCoverAnimations);
    }

    private void OnEnteringCover(object sender, ModeSpecificCoverObjectEventArgs coverObjectEventArgs)
    {
        DetectAndPlayCoverModeSpecificAnimations(coverObjectEventArgs.CoverMode, EnteringAnimations);
    }

    private void OnEnteredCover(object sender, ModeSpecificCoverObjectEventArgs coverObjectEventArgs)
    {
        DetectAndPlayCoverModeSpecificAnimations(coverObjectEventArgs.CoverMode, IdleInCoverAnimations);
    }

    private void OnMovingToCover(object sender, EventArgs args)
    {
        PlayAnimation(MovingToCoverAnimation);
    }

    private void OnMovingInCover(object sender, MovingInCoverEventArgs args)
    {
        // The event args carry no cover mode, so the owner's current mode is read instead.
        DetectAndPlayCoverModeSpecificAnimations(Owner.CurrentCoverMode, MovingInCoverAnimations);
    }

    private void OnStoppedMovingInCover(object sender, EventArgs e)
    {
        // Stopping returns the owner to the idle clip for its current mode.
        DetectAndPlayCoverModeSpecificAnimations(Owner.CurrentCoverMode, IdleInCoverAnimations);
    }

    private void OnMovingAwayFromCover(object sender, EventArgs args)
    {
        PlayAnimation(MovingAwayFromCoverAnimation);
    }

    private void OnRotatingToFaceCoverAfterExit(object sender, EventArgs e)
    {
        PlayAnimation(RotatingToFaceCoverAnimation);
    }

    /// <summary>
    /// Throws when the group is null. A group whose Clip is null plays nothing.
    /// </summary>
    private void PlayAnimation(AnimationGroup animationGroup)
    {
        if (animationGroup == null)
        {
            throw new ArgumentNullException("animationGroup");
        }

        // A CrossfadeTime of zero means 0.25 s scaled by speed. Example: Speed 2 gives 0.125 s; a
        // set CrossfadeTime is used as is.
        var crossFadeTime = animationGroup.CrossfadeTime == 0
                                ? 0.25f/animationGroup.Speed
                                : animationGroup.CrossfadeTime;

        if (animationGroup.Clip != null)
        {
            // The clip must already be registered on the Animation component under its own name,
            // because the indexer looks it up by that name.
            animation[animationGroup.Clip.name].speed = animationGroup.Speed;
            animation.CrossFade(animationGroup.Clip.name, crossFadeTime);
        }
    }

    private void PlayCoverModeAnimationCollection(CoverModeAnimationCollection collection)
    {
        // If both clips are null, PlayAnimation receives null and throws.
        PlayAnimation(collection.HalfAnimation ?? collection.FullAnimation);
    }

    /// <summary>
    /// Full plays the full clip directly, so a missing full clip throws. Half falls back as above.
    /// Other modes play nothing.
    /// </summary>
    private void DetectAndPlayCoverModeSpecificAnimations(CoverMode coverMode, CoverModeAnimationCollection animationCollection)
    {
        switch (coverMode)
        {
            case (CoverMode.Full):
                PlayAnimation(animationCollection.FullAnimation);
                break;

            case (CoverMode.Half):
                PlayCoverModeAnimationCollection(animationCollection);
                break;
        }
    }
}
