/*
 * Moves a cover user into and out of cover and between cover objects, driving motion through Unity
 * coroutines and iTween. The public entering coroutines each pick a cover object and entry point
 * with CoverDetector, then pass them to EnterCover(CoverObject, Vector3). That method validates
 * range, walks the user there, works out the surface direction, rotates, and raises the entering
 * and entered events before recording EnteredCoverObject. ExitCover walks away along the stored
 * surface direction and turns back to look at the old spot. Switching asks the CoverUser to exit
 * and then enter again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Assets.CoverSystem.CoverSystem.CoverUser.Detection;
using Assets.CoverSystem.CoverSystem.CoverUser.Enumerations;
using Assets.Cover_System.Cover_System.CoverUser.Components.Entering.Interfaces;
using Assets.Cover_System.Cover_System.Helper.Vectors;

using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;

using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;


namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations
{
    public class BasicCoverEnteringProvider : CoverUserFunctionalityProvider, ICoverSwitchingProvider, ICoverUserEnteringFunctionalityProvider
    {
        #region Private Consts

        /// <summary>
        /// Used both as a distance and as a time: walking is skipped when the user is within 0.1
        /// units of the entry point, and ExitCover waits 0.1 seconds before moving.
        /// </summary>
        private const float EnterDistance = 0.1f;

        #endregion

        #region Private Fields

        /// <summary>
        /// Unit vector from the user into the cover surface (the negated surface normal). It is
        /// written only by SetCoverDirection and left unchanged when that raycast misses, so it can
        /// still hold an earlier cover's direction.
        /// </summary>
        private Vector3 coverDirectionPerpendicularToSurface;

        /// <summary>
        /// True only while MoveToCover is walking. Entries that start within EnterDistance never
        /// set it, so the re-entry guard only catches requests that overlap that walking phase.
        /// </summary>
        private Boolean movingToCover;

        private CoverDetector coverDetector;

        #endregion
        
        #region Constructors

        public BasicCoverEnteringProvider(global::CoverUser coverUser)
            : base(coverUser)
        {
            coverDetector = new CoverDetector(coverUser);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Each event starts with an empty delegate so it can be raised without a null check.
        /// </summary>
        public event EventHandler<OnMovingToCoverArgs> OnMovingToCover = delegate { };
        public event EventHandler OnMovingToCoverPoint = delegate { };
        public event EventHandler OnReachedCoverPoint = delegate { };
        public event EventHandler OnFailedToReachCoverPoint = delegate { };

        public event EventHandler<CoverEntryEventArgs> OnEnteringCover = delegate { };
        public event EventHandler<CoverEntryEventArgs> OnEnteredCover = delegate { };

        public event EventHandler OnMovingAwayFromCover = delegate { };
        public event EventHandler OnRotatingToFaceCoverAgain = delegate { };
        public event EventHandler OnExitedCover = delegate { };
        
        public event EventHandler<OnSwitchedCoverArgs> OnSwitchedCover;

        #endregion

        #region Public Methods - Temporary

        public void ShowClosestCover(Transform origin, Single maximumCheckDistance, int direction)
        {
            var data = coverDetector.ClosestCoverObject(origin, MoveToDistance, direction);

            if (data != null)
            {
                Debug.Log("Closest : " + data.transform);
            }

            else
            {
                Debug.Log("Closest : " + data);
            }
        }

        #endregion

        #region Public Properties

        public Single MoveToDistance { get; set; }
        public Single MoveToSpeed { get; set; }

        public Single ExitDistance { get; set; }
        public Single ExitRotationTime { get; set; }

        /// <summary>
        /// Becomes true only after OnEnteredCover has been raised and false only after
        /// OnExitedCover, so handlers of those events still see the previous state.
        /// </summary>
        public Boolean InCover { get { return EnteredCoverObject != null; } }
        public CoverObject EnteredCoverObject { get; private set; }

        #endregion

        #region Forward Entering Info

        /// <summary>
        /// Only checks detection; unlike ClosestForwardEnterableCoverObject it does not test
        /// whether entry is blocked.
        /// </summary>
        public Boolean CanEnterCoverInFront { get { return coverDetector.CoverDetectedInDirection(MoveToDistance); } }

        public CoverObject ClosestForwardEnterableCoverObject
        {
            get
            {
                // Stays default when nothing is detected; it is only read after a cover object has
                // been found.
                var hitData = new RaycastHit();

                CoverObject targetCoverObject = null;

                if (coverDetector.CoverDetectedInDirection(MoveToDistance))
                {
                    targetCoverObject = coverDetector.ClosestCoverObjectInDirection(MoveToDistance, out hitData);
                }

                if (targetCoverObject != null)
                {
                    // Null is returned both when nothing is within MoveToDistance and when the
                    // detector reports entry blocked at the hit point.
                    bool entryBlocked = coverDetector.CoverEntryBlockedAtPoint(hitData.point, MoveToDistance, targetCoverObject);

                    if (!entryBlocked)
                    {
                        return targetCoverObject;
                    }
                }

                return null;
            }
        }

        #endregion
        
        #region Estimated Cover Entry Point

        public Vector3 EstimatedCoverEntryPoint
        {
            get
            {
                // Vector3.zero serves as the no-entry-point result, both here and when entry is
                // blocked.
                if (!coverDetector.CoverDetectedInDirection(MoveToDistance))
                {
                    return Vector3.zero;
                }

                //Get RaycastHitData out parameter and use in if statement
                RaycastHit detectionHitData;
                var closestCoverObjectInDirectionOfDetector = coverDetector.ClosestCoverObjectInDirection(MoveToDistance, out detectionHitData);

                if (coverDetector.CoverEntryBlockedAtPoint(detectionHitData.point, MoveToDistance, closestCoverObjectInDirectionOfDetector))
                {
                    return Vector3.zero;
                }
                
                // Steps back one character radius from the hit point along the user's local back
                // direction; with radius 0.5 the point lands half a unit behind the hit, then
                // EnsurePointWithinBounds snaps it to the ground and the cover's sides.
                var estimatedEntryPoint = detectionHitData.point + CoverUser.transform.TransformDirection(Vector3.back * getCharacterRadius());
                return EnsurePointWithinBounds(closestCoverObjectInDirectionOfDetector, estimatedEntryPoint);
            }   
        }

        #endregion

        #region Cover Data

        /// <summary>
        /// Faces away from the cover surface; EnterCoverMovement sets it each time cover is
        /// entered.
        /// </summary>
        public Quaternion CurrentAwayFacingRotation { get; private set; }

        public Vector3 DirectionPerpendicularToCoverSurface
        {
            get
            {
                return coverDirectionPerpendicularToSurface;
            }
        }

        #endregion

        #region Public Methods

        #region Coroutine-Linked

        public IEnumerator EnterCover()
        {
            // The coroutine ends without entering or raising any event when no cover is within
            // MoveToDistance or when entry is blocked.
            var targetCoverObject = coverDetector.ClosestCoverObject(Transform.position, MoveToDistance);

            if (targetCoverObject == null)
            {
                yield break;
            }
            
            Vector3 closestPointOnCover = targetCoverObject.collider.ClosestPointOnBounds(Transform.position);

            Vector3 boundsCheckDirection = Transform.position.DirectionFrom(closestPointOnCover);
            Vector3 centreCheckDirection = Transform.position.DirectionFrom(targetCoverObject.collider.bounds.center);

            // Beyond two character radii from the bounds, the ray is cast toward the closest
            // bounds point, otherwise toward the bounds centre. With radius 0.5 the threshold is
            // 1.0, so standing 1.5 units away uses the bounds direction and standing 0.8 away uses
            // the centre.
            var chosenCheckDirection = (Transform.position.DistanceFrom(closestPointOnCover) > (getCharacterRadius() * 2))
                ? boundsCheckDirection
                : centreCheckDirection;

            RaycastHit checkHitData;
            // Only the hit data is used; the cover object this returns is ignored, and
            // targetCoverObject from the proximity search is kept.
            coverDetector.ClosestCoverObjectInDirection(coverDetector.CentreOfCoverUser, chosenCheckDirection, MoveToDistance, out checkHitData);
            
            if (coverDetector.CoverEntryBlockedAtPoint(checkHitData.point, MoveToDistance, targetCoverObject))
            {
                yield break;
            }

            var entryPositionOffset = (chosenCheckDirection * getCharacterRadius());
            // Backs off one radius from the hit point along the check direction, so the user's
            // edge rather than centre ends at the surface.
            var desiredEntryPosition = checkHitData.point - entryPositionOffset;

            desiredEntryPosition = EnsurePointWithinBounds(targetCoverObject, desiredEntryPosition);

            // Waits on the entry coroutine, so this enumerator ends once the user has entered
            // cover.
            yield return StartCoroutine(EnterCover(targetCoverObject, desiredEntryPosition));
        }

        public IEnumerator EnterCoverInFront()
        {
            // If nothing enterable is in front, this is null and the chained overload ends without
            // entering.
            CoverObject closestCoverObjectInFront = ClosestForwardEnterableCoverObject;

            yield return StartCoroutine(EnterCover(closestCoverObjectInFront));
        }

        public IEnumerator EnterCoverFromCoverPoint(Vector3 coverPoint)
        {
            // Only walks to the point and raises the cover point events; it does not itself enter
            // cover.
            yield return StartCoroutine(MoveToCoverPoint(coverPoint));
        }
        
        public IEnumerator EnterCover(Vector3 direction)
        {
            // Unlike the other entry overloads, missing or blocked cover in this direction throws
            // instead of ending quietly.
            if (!coverDetector.CoverDetectedInDirection(direction, MoveToDistance, null))
            {
                throw new Exception(string.Format("Cover is not enterable in the specified direction ({0}).", direction));
            }

            RaycastHit coverHitData;

            var coverObject = coverDetector.ClosestCoverObjectInDirection(direction, MoveToDistance, out coverHitData);

            if (coverDetector.CoverEntryBlockedAtPoint(coverHitData.point, MoveToDistance, coverObject))
            {
                throw new Exception(string.Format("Cover entry is blocked in the specified direction ({0}).", direction));
            }

            var entryPositionOffset = (direction * getCharacterRadius());
            var desiredEntryPosition = coverHitData.point - entryPositionOffset;

            yield return StartCoroutine(EnterCover(coverObject, desiredEntryPosition));
        }

        public IEnumerator EnterCover(CoverObject coverObject)
        {
            // The entry point comes from EstimatedCoverEntryPoint, which is worked out from
            // whatever cover is detected in front rather than from coverObject.
            yield return StartCoroutine(EnterCover(coverObject, EstimatedCoverEntryPoint));
        }

        public IEnumerator EnterCover(CoverObject coverObject, Vector3 entryPoint)
        {
           Debug.Log("Proper Enter Cover : " + coverObject);
            
            if (coverObject == null)
            {
                // A null cover object ends the coroutine without raising any event.
                yield break;
            }

            #region Error Checking

            if (movingToCover)
            {
                throw new Exception("The cover user is already moving to and entering cover. The cover entry request cannot be recieved twice.");
            }

            // Points more than 5 units from the cover's bounds, or farther than MoveToDistance
            // from the user, are rejected by throwing.
            var closestPointOnBounds = coverObject.collider.ClosestPointOnBounds(entryPoint);

            if (Vector3.Distance(entryPoint, closestPointOnBounds) > 5)
            {
                throw new Exception(string.Format("The distance between the specified position to enter cover ({0}) and the bounds of the cover object is too large to enter the cover.", entryPoint));
            }

            var distanceBetweenUserAndPosition = Vector3.Distance(CoverUser.transform.position, entryPoint);

            if (distanceBetweenUserAndPosition > MoveToDistance)
            {
                throw new Exception(string.Format("Cannot enter cover at the specified point {0}, because it is beyond move to range ({1}).", entryPoint, MoveToDistance));
            }

            #endregion

            CoverUser.gameObject.CleariTweens();   
         
            //Move towards EstimatedCoverEntryPosition
            if (distanceBetweenUserAndPosition > EnterDistance)
            {
                // Entry points within 0.1 units skip walking, so movingToCover is never set and
                // OnMovingToCover never fires.
                yield return StartCoroutine(MoveToCover(entryPoint, coverObject));
            }

            //Find correct coverMode, rotated looking towards the cover and sliding into the surface.
            var coverMode = coverDetector.DetectCoverMode(coverObject);
            // Refreshes the surface direction from the final position before it goes into
            // OnEnteringCover and drives the rotation in EnterCoverMovement.
            SetCoverDirection(coverObject);

            OnEnteringCover(CoverUser, new CoverEntryEventArgs(CoverUser, coverObject, coverMode, entryPoint, DirectionPerpendicularToCoverSurface));

            yield return StartCoroutine(EnterCoverMovement(coverObject, entryPoint));

            OnEnteredCover(CoverUser, new CoverEntryEventArgs(CoverUser, coverObject, coverMode, entryPoint, DirectionPerpendicularToCoverSurface));

            // Recorded only after the rotation and OnEnteredCover, so an exception or a stopped
            // coroutine before this point leaves the user not in cover.
            EnteredCoverObject = coverObject;
        }

        public IEnumerator ExitCover()
        {
            yield return new WaitForSeconds(EnterDistance);

            // //Preparations for exiting cover
            OnMovingAwayFromCover(CoverUser, System.EventArgs.Empty);

            var originalPosition = CoverUser.transform.position;
            // The target lies ExitDistance along the reversed surface direction, straight away
            // from the cover.
            var position = CoverUser.transform.position + (-DirectionPerpendicularToCoverSurface * ExitDistance);

            // Walking stops once within 1 unit horizontally, so with ExitDistance 3 the user ends
            // about 2 units out, and with ExitDistance below 1 no step is taken.
            while (CoverUser.transform.position.DistanceFromXZ(position) > 1.0f)
            {
                ApplyRotatedMovement(position);

                yield return new WaitForFixedUpdate();
            }

            OnRotatingToFaceCoverAgain(CoverUser, System.EventArgs.Empty);

            var rotationHashtable = new Hashtable();

            // Turns back to look at where the user stood in cover over ExitRotationTime seconds;
            // the loop below waits for the tween to finish before signalling the exit.
            rotationHashtable.Add("looktarget", originalPosition);
            rotationHashtable.Add("time", ExitRotationTime);
            rotationHashtable.Add("easetype", iTween.EaseType.linear);

            iTween.LookTo(CoverUser.gameObject, rotationHashtable);
            
            while(CoverUser.gameObject.iTweenActive())
            {
                yield return new WaitForFixedUpdate();
            }

            OnExitedCover(CoverUser, System.EventArgs.Empty);

            EnteredCoverObject = null;
        }

        #endregion

        #region Private Methods - Helper
           
        /// <summary>
        /// Adjusts a candidate entry point. It snaps the height to the first surface below, then
        /// uses the cover's surface normal to test whether the cover extends four radii to each
        /// side, shifting the point away from a side where the test ray misses.
        /// </summary>
        private Vector3 EnsurePointWithinBounds(CoverObject coverObject, Vector3 desiredPosition)
        {
            RaycastHit hitData;

            // Pull down to ground
            if (Physics.Raycast(desiredPosition, (Vector3.down * 100.0f), out hitData))
            {
                // Physics.Raycast normalizes the direction and this overload has no distance
                // limit, so the point drops to whatever collider is hit below; with no hit the
                // height is kept.
                desiredPosition.y = hitData.point.y;
            }

            // Single plane raycasting
            var direction = Transform.position.DirectionFrom(desiredPosition);

            var ray = new Ray(desiredPosition, direction);

            RaycastHit boundsHitData;

            // If this ray misses, the hit normal stays zero, the side offsets become zero, and
            // only the ground snap takes effect.
            coverObject.collider.Raycast(ray, out boundsHitData, 5000.0f);

            var normal = boundsHitData.normal;

            // Create raycast points
            Vector3 rightWallPoint = Vector3.Cross(normal, Vector3.up) * (getCharacterRadius() * 4);
            // Horizontal offsets along the surface, four radii long and opposite in direction;
            // radius 0.5 gives 2 units each way.
            Vector3 leftWallPoint = Vector3.Cross(normal, Vector3.up) * -(getCharacterRadius() * 4);

            // Avoid left and right clipping
            var originalRotation = Transform.rotation;

            // The user is turned only so Transform.forward can place the ray origins 3 units back
            // from the point; the rotation is restored right after the casts.
            Transform.LookAt(desiredPosition);

            RaycastHit hitInfo;

            var length = Transform.position.DistanceFrom(desiredPosition) * 5;

            Ray rightDirection = new Ray(desiredPosition - (Transform.forward * 3), Transform.position.DirectionFrom(desiredPosition + leftWallPoint));
            var rightClip = coverObject.collider.Raycast(rightDirection, out hitInfo, length);

            Ray leftDirection = new Ray(desiredPosition - (Transform.forward * 3), Transform.position.DirectionFrom(desiredPosition + rightWallPoint));
            var leftClip = coverObject.collider.Raycast(leftDirection, out hitInfo, length);

            Transform.rotation = originalRotation;

            // A side whose ray missed the cover moves the point four radii toward the other side;
            // if both rays miss, the two opposite offsets cancel.
            if (!rightClip)
            {
                desiredPosition += rightWallPoint;
            }

            if (!leftClip)
            {
                desiredPosition += leftWallPoint;
            }

            return desiredPosition;
        }

        #endregion

        #region Private Methods - Enter Cover

        /// <summary>
        /// Only rotates the user, using the coverDirectionPerpendicularToSurface that
        /// SetCoverDirection set just before.
        /// </summary>
        private IEnumerator EnterCoverMovement(CoverObject coverObject, Vector3 positionOnGround)
        {
            if (coverObject == null)
            {
                throw new Exception("The cover object has not been specified, so the cover mode cannot be detected.");
            }

            CurrentAwayFacingRotation = Quaternion.LookRotation(-coverDirectionPerpendicularToSurface);

            #region Switch - Cover Mode

            switch (CoverUser.AvailableAnimationSet)
            {
                // If there's no animation set, rotate to face the cover as the PCC is docking with it.
                case AvailableAnimationSet.NoAnimations:
                    var facingCoverRotation = Quaternion.LookRotation(coverDirectionPerpendicularToSurface);
                    yield return StartCoroutine(RotateTo(facingCoverRotation.eulerAngles));
                    break;

                 // The user is entering cover, so rotate away during entering.
                default:
                    yield return StartCoroutine(RotateTo(CurrentAwayFacingRotation.eulerAngles));
                    break;
            }

            #endregion
        }

        /// <summary>
        /// Rotates to absolute Euler angles over 0.2 seconds and resumes once iTweenActive reports
        /// false, polling once per physics step.
        /// </summary>
        private IEnumerator RotateTo(Vector3 eulerAngles)
        {
            var rotateHashtable = new Hashtable();

            rotateHashtable.Add("rotation", eulerAngles);
            rotateHashtable.Add("time", 0.2f);
            rotateHashtable.Add("easetype", iTween.EaseType.easeInOutSine);

            iTween.RotateTo(CoverUser.gameObject, rotateHashtable);

            while (CoverUser.gameObject.iTweenActive())
            {
                yield return new WaitForFixedUpdate();
            }
        }

        private IEnumerator MoveToCover(Vector3 coverEntryPositionOnGround, CoverObject coverObject)
        {
            movingToCover = true;

            OnMovingToCover(CoverUser, new OnMovingToCoverArgs(CoverUser, coverObject, coverEntryPositionOnGround));

            // Walks until within one character radius horizontally, re-deriving the surface
            // direction each step so it follows the cover during the approach.
            while (CoverUser.transform.position.DistanceFromXZ(coverEntryPositionOnGround) > getCharacterRadius())
            {
                ApplyRotatedMovement(coverEntryPositionOnGround);

                SetCoverDirection(coverObject);

                yield return new WaitForFixedUpdate();
            }

            // Reset only when the loop finishes.
            movingToCover = false;
        }

        private IEnumerator MoveToCoverPoint(Vector3 coverPoint)
        {
            // Cover point events are raised with null args rather than EventArgs.Empty.
            OnMovingToCoverPoint(CoverUser, null);

            while (CoverUser.transform.position.DistanceFromXZ(coverPoint) > getCharacterRadius())
            {
                ApplyRotatedMovement(coverPoint);

                yield return new WaitForFixedUpdate();
            }

            OnReachedCoverPoint(CoverUser, null);
        }

        private void ApplyRotatedMovement(Vector3 targetPosition)
        {
            // The full direction goes to SimpleMove, which ignores its y part and applies gravity,
            // while the capsule fallback strips y itself.
            var direction = CoverUser.transform.position.DirectionFrom(targetPosition);

            var directionXZ = CoverUser.transform.position.DirectionFromXZ(targetPosition);
            
            if (CharacterController != null)
            {
                CharacterController.SimpleMove(direction * MoveToSpeed);
            }

            else
            {
                var directionWithOnlyXZ = new Vector3(direction.x, 0.0f, direction.z);
                // Without a CharacterController the capsule moves MoveToSpeed units per call,
                // which is per physics step in the callers, not per second as with SimpleMove.
                CapsuleCollider.gameObject.transform.Translate(directionWithOnlyXZ * MoveToSpeed, Space.World);
            }

            var directionRotation = Quaternion.LookRotation(directionXZ, Vector3.up);
            // Each call turns 20% of the remaining angle toward the horizontal heading, spreading
            // the turn over several steps.
            Transform.rotation = Quaternion.Lerp(Transform.rotation, directionRotation, 0.2f);
        }

        #endregion

        #region Private Methods - General

        private void SetCoverDirection(CoverObject coverObject)
        {
            // The ray origin sits two radii behind the user at the collider's centre height and is
            // aimed at the cover's bounds centre.
            var coverEntryCheckOrigin = Transform.position - (Transform.forward * getCharacterRadius() * 2);
            coverEntryCheckOrigin.y = GameObject.collider.bounds.center.y;

            var closestPoint = coverObject.collider.ClosestPointOnBounds(coverEntryCheckOrigin);

            // The direction is updated only when the cover's bounds are within six radii of that
            // origin, for example 3 units for radius 0.5; otherwise the previous direction is
            // kept.
            if (Vector3.Distance(coverEntryCheckOrigin, closestPoint) < getCharacterRadius() * 6)
            {
                var direction = coverEntryCheckOrigin.DirectionFrom(coverObject.collider.bounds.center);

                Ray ray = new Ray(coverEntryCheckOrigin, direction);
                RaycastHit hit;

                var raycastedToCover = coverObject.collider.Raycast(ray, out hit, 500.0f);

                if (raycastedToCover)
                {
                    coverDirectionPerpendicularToSurface = (-hit.normal.normalized);
                }
            }
        }
        #endregion

        #region Private Methods - Shortcuts

        private float getCharacterRadius()
        {
            // Prefers the CharacterController radius and falls back to the CapsuleCollider radius.
            if (CharacterController != null)
            {
                return CharacterController.radius;
            }

            return CapsuleCollider.radius;
        }

        #endregion

        #endregion
        #region Public Properties - Switching

        #region Cover Switch Settings

        public Single MaximumSwitchDistance { get; set; }

        #endregion

        #region Switch Settings

        public Boolean CanSwitchCover { get; private set; }
        public Int32 SwitchDirection { get; private set; }
        public Vector3 SwitchPosition { get; set; }
        public CoverObject SwitchCoverObject { get; private set; }

        #endregion

        #endregion

        #region Public Methods - Switching

        /// <summary>
        /// Switches to the closest cover within MaximumSwitchDistance ahead (1) or behind (any other value).
        /// </summary>
        public void SwitchCover(int direction)
        {
            SwitchCover(coverDetector.ClosestCoverObject(Transform, MaximumSwitchDistance, direction));
        }

        public void SwitchCover(CoverObject coverObjectToSwitchTo)
        {
            // Targets the point on the new cover's bounds that is closest to the user.
            SwitchCover(coverObjectToSwitchTo, coverObjectToSwitchTo.collider.ClosestPointOnBounds(Transform.position));
        }

        public void SwitchCover(Vector3 positionToMoveTo)
        {
            // Picks whatever cover object is closest to the given point.
            SwitchCover(coverDetector.ClosestCoverObject(positionToMoveTo), positionToMoveTo);
        }

        public void SwitchCover(CoverObject coverObjectToSwitchTo, Vector3 positionToMoveTo)
        {
            Single distanceBetweenUserAndDesiredPosition = Vector3.Distance(CoverUser.transform.position, positionToMoveTo);

            // Straight-line distance from the user is checked first, so a switch farther than
            // MaximumSwitchDistance throws before any exit is requested.
            if (distanceBetweenUserAndDesiredPosition > MaximumSwitchDistance)
            {
                throw new Exception(string.Format("The distance between the Cover User's position ({0}) and the desired switch position ({1}) is larger than the MaximumSwitchDistance ({2}).", CoverUser.transform.position, positionToMoveTo, MaximumSwitchDistance));
            }

            // Exit is requested before entry, and both go through the CoverUser rather than this
            // provider's coroutines.
            CoverUser.ExitCover();
            CoverUser.EnterCover(coverObjectToSwitchTo, positionToMoveTo);
        }

        #endregion
    }
}
