using UnityEngine;
using System;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Firing;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Firing.Interfaces;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces;


/// <summary>
/// This component is attached to the player and does most of the handling of the 
/// cover behaviours.
/// </summary>
[AddComponentMenu("Cover System/Cover User")]
public class CoverUser : MonoBehaviour, ICoverUser {

    /// <summary>
    /// Set in Awake; every event accessor and forwarding property below dereferences it, so
    /// subscribing or reading them before Awake has run throws a null reference exception.
    /// </summary>
    private ICoverUserEnteringFunctionalityProvider enteringFunctionalityProvider;

    /// <summary>
    /// Handlers are attached to the current provider, not to this component; replacing
    /// EnteringFunctionalityProvider after subscribing leaves the handlers on the old provider, so
    /// subscribe again after any swap.
    /// </summary>
    public event EventHandler<OnMovingToCoverArgs> OnMovingToCover
    { 
        add { enteringFunctionalityProvider.OnMovingToCover += value; } 
        remove { enteringFunctionalityProvider.OnMovingToCover -= value; }
    }

    public event EventHandler OnMovingToCoverPoint
    { 
        add { enteringFunctionalityProvider.OnMovingToCoverPoint += value; } 
        remove { enteringFunctionalityProvider.OnMovingToCoverPoint -= value; }
    }

    public event EventHandler OnReachedCoverPoint
    {
        add { enteringFunctionalityProvider.OnReachedCoverPoint += value; } 
        remove { enteringFunctionalityProvider.OnReachedCoverPoint -= value; }
    }

    public event EventHandler OnFailedToReachCoverPoint
    {
        add { enteringFunctionalityProvider.OnFailedToReachCoverPoint += value; }
        remove { enteringFunctionalityProvider.OnFailedToReachCoverPoint -= value; }
    }

    public event EventHandler<CoverEntryEventArgs> OnEnteringCover
    { 
        add { enteringFunctionalityProvider.OnEnteringCover += value; } 
        remove { enteringFunctionalityProvider.OnEnteringCover -= value; }
    }

    public event EventHandler<CoverEntryEventArgs> OnEnteredCover
    {
        add { enteringFunctionalityProvider.OnEnteredCover += value; } 
        remove { enteringFunctionalityProvider.OnEnteredCover -= value; }
    }

    public event EventHandler OnMovingAwayFromCover
    {
        add { enteringFunctionalityProvider.OnMovingAwayFromCover += value; } 
        remove { enteringFunctionalityProvider.OnMovingAwayFromCover -= value; }
    }

    public event EventHandler OnRotatingToFaceCoverAgain
    {
        add { enteringFunctionalityProvider.OnRotatingToFaceCoverAgain += value; } 
        remove { enteringFunctionalityProvider.OnRotatingToFaceCoverAgain -= value; }
    }

    public event EventHandler OnExitedCover
    {
        add { enteringFunctionalityProvider.OnExitedCover += value; } 
        remove { enteringFunctionalityProvider.OnExitedCover -= value; }
    }

    /// <summary>
    /// Assigning a different provider changes how entering works from then on, but event handlers
    /// already added stay on the previous provider.
    /// </summary>
    public ICoverUserEnteringFunctionalityProvider EnteringFunctionalityProvider
    {
        get { return enteringFunctionalityProvider; }
        set { enteringFunctionalityProvider = value; }
    }

    /// <summary>
    /// Created in Awake like the entering provider; the movement events and properties below
    /// forward here, so they hold the same rule about Awake and provider swaps.
    /// </summary>
    private ICoverUserMovementProvider movementProvider;

    public event EventHandler<MovingInCoverEventArgs> OnStartedMovingInCover
    { 
        add { movementProvider.OnStartedMovingInCover += value; } 
        remove { movementProvider.OnStartedMovingInCover -= value; }
    }

    public event EventHandler OnStoppedMovingInCover
    { 
        add { movementProvider.OnStoppedMovingInCover += value; } 
        remove { movementProvider.OnStoppedMovingInCover -= value; }
    }

    public event EventHandler<MovingInCoverEventArgs> OnEndOfCoverReached
    { 
        add { movementProvider.OnEndOfCoverReached += value; } 
        remove { movementProvider.OnEndOfCoverReached -= value; }
    }

    public event EventHandler<Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events.ModeSpecificCoverObjectEventArgs> OnStanceChanged
    {
        add { movementProvider.OnStanceChanged += value; }
        remove { movementProvider.OnStanceChanged -= value; }
    }

    public ICoverUserMovementProvider MovementProvider
    {
        get { return movementProvider; }
        set { movementProvider = value; }
    }

    /// <summary>
    /// Created in Awake; the pop, glance and move-back members below all forward here and need it
    /// to be non-null.
    /// </summary>
    private ICoverUserFiringProvider firingProvider;
    
    public event EventHandler<PoppingFromCoverEventArgs> OnStartedToPopOutFromCover
    {
        add { firingProvider.OnStartedToPopOutFromCover += value; }
        remove { firingProvider.OnStartedToPopOutFromCover -= value; }
    }

    public event EventHandler<PoppingFromCoverEventArgs> OnPoppedOutFromCover
    {
        add { firingProvider.OnPoppedOutFromCover += value; }
        remove { firingProvider.OnPoppedOutFromCover -= value; }
    }

    public event EventHandler<MovingBackToCoverArgs> OnStartingMovingBackIntoCover
    {
        add { firingProvider.OnStartingMovingBackIntoCover += value; }
        remove { firingProvider.OnStartingMovingBackIntoCover -= value; }
    }

    public event EventHandler<MovingBackToCoverArgs> OnFinishedMovingBackIntoCover
    {
        add { firingProvider.OnFinishedMovingBackIntoCover += value; }
        remove { firingProvider.OnFinishedMovingBackIntoCover -= value; }
    }

    public event EventHandler<StartedGlancingInCoverArgs> OnStartedGlancingInCover
    {
        add { firingProvider.OnStartedGlancingInCover += value; }
        remove { firingProvider.OnStartedGlancingInCover -= value; }
    }
    
    public event EventHandler OnStoppedGlancingInCover
    {
        add { firingProvider.OnStoppedGlancingInCover += value; }
        remove { firingProvider.OnStoppedGlancingInCover -= value; }
    }
    
    public ICoverUserFiringProvider FiringProvider
    {
        get { return firingProvider; }
        set { firingProvider = value; }
    }

    /// <summary>
    /// Public and serialized, so it can be set in the inspector.
    /// </summary>
    public LayerMask objectLayer;

    /// <summary>
    /// Serialized so the inspector choice survives; the AvailableAnimationSet property reads and
    /// writes this same field.
    /// </summary>
    [SerializeField]
    private Assets.CoverSystem.CoverSystem.CoverUser.Enumerations.AvailableAnimationSet availableAnimationSet;

    /// <summary>
    /// Gets or sets the distance at which the Cover User must be from a Cover Object to enter works in front of the Cover User.
    /// </summary>
    /// <value>The move to distance.</value>
    public float MoveToDistance
    {
        get { return enteringFunctionalityProvider.MoveToDistance; }
        set { enteringFunctionalityProvider.MoveToDistance = value; }
    }

    /// <summary>
    /// Gets or sets the distance at which the Cover User will be ejected from a Cover Object.
    /// </summary>
    /// <value>The exit distance.</value>
    public float ExitDistance
    {
        get { return enteringFunctionalityProvider.ExitDistance; }
        set { enteringFunctionalityProvider.ExitDistance = value; }
    }

    /// <summary>
    /// Gets a value indicating whether the Cover User is currently in cover.
    /// </summary>
    /// <value><c>true</c> if in cover; otherwise, <c>false</c>.</value>
    public bool InCover
    {
        get { return enteringFunctionalityProvider.InCover; }
    }

    /// <summary>
    /// Gets or sets the speed at which the Cover User will move when entering cover.
    /// </summary>
    /// <value>The speed.</value>
    public float MoveToSpeed
    {
        get { return enteringFunctionalityProvider.MoveToSpeed; }
        set { enteringFunctionalityProvider.MoveToSpeed = value; }
    }

    /// <summary>
    /// Gets the cover object which the Cover User is currently in.
    /// </summary>
    /// <value>The cover object which the Cover User is currently in.</value>
    public CoverObject EnteredCoverObject
    {
        get { return enteringFunctionalityProvider.EnteredCoverObject; }
    }

    /// <summary>
    /// Gets a value indicating whether the Cover User can enter cover directly in front of where they're facing.
    /// </summary>
    /// <value><c>true</c> if in front of the Cover User is a cover object; otherwise, <c>false</c>.</value>
    public bool CanEnterCoverInFront
    {
        get { return enteringFunctionalityProvider.CanEnterCoverInFront; }
    }

    /// <summary>
    /// Gets the closest cover object that the Cover User can enter within the specified distance set in the MoveToDistance property
    /// and within 90 degrees of centre forward on the Cover User.
    /// </summary>
    /// <value>The closest enterable cover object.</value>
    public CoverObject ClosestForwardEnterableCoverObject
    {
        get { return enteringFunctionalityProvider.ClosestForwardEnterableCoverObject; }
    }

    /// <summary>
    /// Gets the point in world space for which the Cover User can expect to arrive when they enter cover. This assumes that the user is entering
    /// cover from a standing position. The crouch down to cover process will change the final position that the Cover User will be at.
    /// </summary>
    /// <value>The estimated cover entry point.</value>
    public Vector3 EstimatedCoverEntryPoint
    {
        get { return enteringFunctionalityProvider.EstimatedCoverEntryPoint; }
    }

    /// <summary>
    /// Gets the current away facing rotation i.e. the rotation of the cover user after it has faced away from the cover object after exiting cover.
    /// This handy for moving away from cover in the proper direction once the character has finished exiting cover.
    /// </summary>
    /// <value>The current away facing rotation.</value>
    public Quaternion CurrentAwayFacingRotation
    {
        get { return enteringFunctionalityProvider.CurrentAwayFacingRotation; }
    }

    /// <summary>
    /// Gets or sets the exit rotation time. This is the time that it will take for the Cover User to turn to face away from the cover object once it has exited it.
    /// </summary>
    /// <value>The exit rotation time.</value>
    public float ExitRotationTime
    {
        get { return enteringFunctionalityProvider.ExitRotationTime; }
        set { enteringFunctionalityProvider.ExitRotationTime = value; }
    }

    /// <summary>
    /// Gets the direction perpendicular to cover surface.
    /// </summary>
    /// <value>The direction perpendicular to cover surface.</value>
    public Vector3 DirectionPerpendicularToCoverSurface
    {
        get { return enteringFunctionalityProvider.DirectionPerpendicularToCoverSurface; }
    }

    /// <summary>
    /// Looks for the closest cover from this transform; the direction value is passed through
    /// unchanged to the provider.
    /// </summary>
    public void PrintClosest(int direction)
    {
        // The zero is passed as the provider's distance argument.
        enteringFunctionalityProvider.ShowClosestCover(transform, 0, direction);
    }

    public bool MovePlayerOnPop
    {
        get { return firingProvider.MovePlayerOnPop; }
        set { firingProvider.MovePlayerOnPop = value; }
    }

    /// <summary>
    /// Assigns the providers since they're effectively interfaces, serving only as a way to control how members of the interfaces work.
    /// The user is free to instantiate a specific provider after the Cover User has loaded to change the way they operate in game.
    /// </summary>
    void Awake()
    {
        // The order of creation matters only if a provider constructor reads another provider
        // through this component; each receives this instance.
        enteringFunctionalityProvider = new BasicCoverEnteringProvider(this);
        movementProvider = new BasicCoverUserMovementProvider(this);
        firingProvider = new BasicCoverUserFiringProvider(this);
    }

    void OnDrawGizmos()
    {

    }

    /// <summary>
    /// Holds the layer from the last time IgnoreRaycasts was set to true; setting false restores
    /// it.
    /// </summary>
    int originalLayer;
    public bool IgnoreRaycasts
    {
        set
        {
            // Setting true twice in a row overwrites originalLayer with "Ignore Raycast", so a
            // later false would not return to the first layer; calls must alternate true and
            // false.
            if (value == true)
            {
                originalLayer = gameObject.layer;
                // While on this layer the character's own collider is skipped by default raycasts,
                // so detection rays cast from inside it reach the cover behind.
                gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
            }
            else
            {
                gameObject.layer = originalLayer;
            }
        }
    }

    /// <summary>
    /// Call to enter the closest cover object within 90 degrees of straight ahead of where the Cover User is facing.
    /// </summary>
    public void EnterCover()
    {
        // Entering runs as a coroutine on this MonoBehaviour, so it stops if the component or its
        // GameObject is disabled or destroyed part-way.
        StartCoroutine(enteringFunctionalityProvider.EnterCover());
    }

    /// <summary>
    /// Call to enter the cover object which is currently directly in front of where the Cover User is facing.
    /// </summary>
    public void EnterCoverInFront()
    {
        StartCoroutine(enteringFunctionalityProvider.EnterCoverInFront());
    }

    /// <summary>
    /// Call to enter cover towards a vector3 point.
    /// </summary>
    /// <param name="coverPoint">Cover point.</param>
    public void EnterCoverFromCoverPoint(Vector3 coverPoint)
    {
        StartCoroutine(enteringFunctionalityProvider.EnterCoverFromCoverPoint(coverPoint));
    }

    /// <summary>
    /// Call to enter the specified cover object.
    /// </summary>
    /// <param name="coverObject">Cover object.</param>
    public void EnterCover(CoverObject coverObject)
    {
        StartCoroutine(enteringFunctionalityProvider.EnterCover(coverObject));
    }

    /// <summary>
    /// Call to enter cover moving in the forward direction specified in the parameter.
    /// </summary>
    /// <param name="direction">Direction.</param>
    public void EnterCover(Vector3 direction)
    {
        StartCoroutine(enteringFunctionalityProvider.EnterCover(direction));
    }

    /// <summary>
    /// Call to enter the specified cover object towards the position on the ground specified in the parameter.
    /// </summary>
    /// <param name="coverObject">Cover object to enter.</param>
    /// <param name="positionOnGround">Position on ground pointing toward a particular cover edge.</param>
    public void EnterCover(CoverObject coverObject, Vector3 positionOnGround)
    {
        StartCoroutine(enteringFunctionalityProvider.EnterCover(coverObject, positionOnGround));
    }

    /// <summary>
    /// Call to exit cover.
    /// </summary>
    public void ExitCover()
    {
        // Started as a coroutine like the enter calls, so it finishes over several frames rather
        // than before this method returns.
        StartCoroutine(enteringFunctionalityProvider.ExitCover());
    }

    public CoverMode CurrentCoverMode
    {
        get { return movementProvider.CurrentCoverMode; }
    }

    public int CurrentMovementDirection
    {
        get { return movementProvider.CurrentMovementDirection; }
    }

    public bool AtEndOfCoverMovementRange
    {
        get { return movementProvider.AtEndOfCoverMovementRange; }
    }

    public float MovementSpeed
    {
        get { return movementProvider.MovementSpeed; }
        set { movementProvider.MovementSpeed = value; }
    }

    public float RotationTime
    {
        get { return movementProvider.RotationTime; }
        set { movementProvider.RotationTime = value; }
    }

    /// <summary>
    /// The value is passed through unchanged; its sign and range rules belong to the movement
    /// provider.
    /// </summary>
    public void MoveSidewaysInCover(float movementDirection)
    {
        movementProvider.MoveSidewaysInCover(movementDirection);
    }

    public bool CurrentlyPoppedOutOfCover
    {
        get { return firingProvider.CurrentlyPoppedOutOfCover; }
    }

    public Vector2 ActionDirection
    {
        get { return firingProvider.ActionDirection; }
    }

    public bool CurrentlyGlancingInCover
    {
        get { return firingProvider.CurrentlyGlancingInCover; }
    }

    public float PopSidewaysActionTime
    {
        get { return firingProvider.PopSidewaysActionTime; }
        set { firingProvider.PopSidewaysActionTime = value; }
    }

    public float GenericPopDistance
    {
        get { return firingProvider.GenericPopDistance; }
        set { firingProvider.GenericPopDistance = value; }
    }

    public float LeftPopDistance
    {
        get { return firingProvider.LeftPopDistance; }
        set { firingProvider.LeftPopDistance = value; }
    }

    public float RightPopDistance
    {
        get { return firingProvider.RightPopDistance; }
        set { firingProvider.RightPopDistance = value; }
    }

    public float PopUpActionTime
    {
        get { return firingProvider.PopUpActionTime; }
        set { firingProvider.PopUpActionTime = value; }
    }

    public float ZMovementWhenPoppedSideways
    {
        get { return firingProvider.ZMovementWhenPoppedSideways; }
        set { firingProvider.ZMovementWhenPoppedSideways = value; }
    }

    public void GlanceUp()
    {
        firingProvider.GlanceUp();
    }

    public void GlanceSideways(int direction)
    {
        firingProvider.GlanceSideways(direction);
    }

    public void PopUp()
    {
        firingProvider.PopUp();
    }

    public void PopSideways(int direction)
    {
        firingProvider.PopSideways(direction);
    }

    public void MoveBackBehindCover()
    {
        firingProvider.MoveBackBehindCover();
    }

    public void StopGlancing()
    {
        firingProvider.StopGlancing();
    }

    public Assets.CoverSystem.CoverSystem.CoverUser.Enumerations.AvailableAnimationSet AvailableAnimationSet
    {
        get { return availableAnimationSet; }
        set { availableAnimationSet = value; }
    }
}
