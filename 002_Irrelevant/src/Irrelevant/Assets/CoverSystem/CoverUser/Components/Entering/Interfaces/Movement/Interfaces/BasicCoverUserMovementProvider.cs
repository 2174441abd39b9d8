/*
 * Moves a cover user sideways along the cover it entered and reports stance changes and cover
 * ends. The constructor tracks the cover normal from each OnEnteredCover event, and
 * MoveSidewaysInCover raycasts with it, then either steps the user with ApplyMovement or runs
 * StopCoverUserMovement. CheckUserBehindCover raises OnEndOfCoverReached on every miss, and the
 * CurrentCoverMode getter raises OnStanceChanged on a change, so reading either property can raise
 * events.
 */
using System;
using System.Collections;

using UnityEngine;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations;
using Assets.CoverSystem.CoverSystem.CoverUser.Detection;
using Assets.CoverSystem.CoverSystem.CoverUser.Enumerations;
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Extensions;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces
{
	public class BasicCoverUserMovementProvider : CoverUserFunctionalityProvider, ICoverUserMovementProvider
	{
		#region Private Members
		private readonly CoverDetector coverDetector;

		/// <summary>
		/// Cover normal from the last OnEnteredCover event; zero until a cover has been entered.
		/// </summary>
		private Vector3 currentCoverDirection;
		/// <summary>
		/// Mode seen by the previous CurrentCoverMode read; starts at the enum's default value.
		/// </summary>
		private CoverMode oldCoverMode;
		#endregion

		#region Events
		public event EventHandler<MovingInCoverEventArgs> OnStartedMovingInCover = (a, b) => { };

		public event EventHandler OnStoppedMovingInCover = (a, b) => { };

		public event EventHandler<MovingInCoverEventArgs> OnEndOfCoverReached = (a, b) => { };

		public event EventHandler<ModeSpecificCoverObjectEventArgs> OnStanceChanged = (a, b) => { };
		#endregion

		#region Properties
		public bool UserMoving { get; set; }

		public float MovementSpeed { get; set; }

		/// <summary>
		/// With ||, the second side is checked only if the first passes, and each failing check
		/// raises OnEndOfCoverReached.
		/// </summary>
		public bool AtEndOfCoverMovementRange
		{
			get
			{
				return !CheckUserBehindCover(-1f) || !CheckUserBehindCover(1f);
			}
		}

		/// <summary>
		/// Every read runs detection again and raises OnStanceChanged when the mode differs from
		/// the last read.
		/// </summary>
		public CoverMode CurrentCoverMode
		{
			get
			{
				CoverMode currentDetectedCoverMode = coverDetector.DetectCoverMode();

				if (currentDetectedCoverMode != oldCoverMode)
				{
					OnStanceChanged(CoverUser, new ModeSpecificCoverObjectEventArgs(CoverUser, coverDetector.ClosestCoverObject(CoverUser.transform.position), currentDetectedCoverMode));
					oldCoverMode = currentDetectedCoverMode;
				}

				return currentDetectedCoverMode;
			}
		}

		public int CurrentMovementDirection { get; private set; }

		/// <summary>
		/// The time taken to rotate the user to face away from the cover surface.
		/// Should be a small amount, but not two small, else it rotates almost instantly.
		/// </summary>
		public float RotationTime { get; set; }
		#endregion

		#region Constructor
		public BasicCoverUserMovementProvider(global::CoverUser coverUser)
			: base(coverUser)
		{
			CoverUser.OnEnteredCover += (sender, args) => currentCoverDirection = args.DirectionPerpendicularToSurface;
			coverDetector = new CoverDetector(CoverUser);
		}
		#endregion

		#region Methods
		#region Movement Methods
		public void MoveSidewaysInCover(float movementDirection)
		{
			if (CoverUser.InCover)
			{
				// Math.Sign maps any positive input to 1, any negative input to -1 and 0 to 0. For
				// example, 0.2 gives 1 and -0.5 gives -1. Only 0 stops movement.
				int roundedMovementDirection = Math.Sign(movementDirection);

				if (roundedMovementDirection == 0)
				{
					StartCoroutine(StopCoverUserMovement());
					return;
				}

				// The input sign is negated: 0.7 gives sign 1, so the side at -1 is checked and
				// movement goes toward -1.
				if (CheckUserBehindCover(-roundedMovementDirection))
				{
					// When AllowMovement is false nothing happens, neither movement nor a stop.
					if (CoverUser.EnteredCoverObject.AllowMovement)
						ApplyMovement(-roundedMovementDirection);
				}
				else
					StartCoroutine(StopCoverUserMovement());
			}
			else
				throw new Exception(string.Format("The cover user ({0}) is not currently within cover. Therefore, this method will not function.", CoverUser.name));
		}

		private bool CheckUserBehindCover(float movementDirection)
		{
			// The ray starts half the collider width to the chosen side, an eighth of the
			// half-height up and three units back from the wall, and is cast toward the cover up
			// to 100 units.
			Vector3 heightFix = new Vector3(0, CoverUser.collider.bounds.extents.y / 8, 0);
			Vector3 distanceFromWallFix = -currentCoverDirection * 3;

			Vector3 directionFaced = Vector3.Cross(currentCoverDirection, Vector3.up) * movementDirection * (CoverUser.collider.bounds.size.x / 2);
			Vector3 raycastOrigin = CoverUser.transform.position + directionFaced + heightFix + distanceFromWallFix;
			Vector3 raycastDirection = currentCoverDirection * 5;

			bool coverObjectDetected = coverDetector.CoverDetectedInDirection(raycastOrigin, raycastDirection, 100.0F, CoverUser.EnteredCoverObject);

			if (coverObjectDetected)
				return true;

			// CeilToInt keeps -1 and 1; a fraction such as -0.5 would become 0.
			int roundedMovementDirection = Mathf.CeilToInt(movementDirection);
			OnEndOfCoverReached(CoverUser, new MovingInCoverEventArgs(CoverUser, coverDetector.ClosestCoverObject(CoverUser.transform.position), roundedMovementDirection));

			return false;
		}

		private void ApplyMovement(int roundedMovementDirection)
		{
			CoverUser.gameObject.CleariTweens();
			UserMoving = true;
			CurrentMovementDirection = roundedMovementDirection;

			OnStartedMovingInCover(CoverUser, new MovingInCoverEventArgs(CoverUser, coverDetector.ClosestCoverObject(CoverUser.transform.position), roundedMovementDirection));

			// MovementSpeed sets this offset's length; SimpleMove treats it as a speed in units
			// per second with gravity, while Translate moves that distance at once.
			Vector3 directionToMove = Vector3.Cross(currentCoverDirection, Vector3.up) * roundedMovementDirection * MovementSpeed;
			Vector3 newPosition = CoverUser.transform.position + directionToMove;

			float yPositionFix = CoverUser.EnsureAlwaysAtFloorHeight();
			newPosition.y = yPositionFix;

			if (CoverUser.AvailableAnimationSet != AvailableAnimationSet.NoAnimations)
			{
				Hashtable iTweenHashtable = new Hashtable();
				// Turns only about y toward a point one step ahead, over RotationTime.
				iTweenHashtable.Add("looktarget", (CoverUser.transform.position + directionToMove));
				iTweenHashtable.Add("time", RotationTime);
				iTweenHashtable.Add("axis", "y");

				iTween.LookUpdate(CoverUser.transform.gameObject, iTweenHashtable);
			}

			if (CharacterController != null)
				CharacterController.SimpleMove(directionToMove);
			else 
				CapsuleCollider.gameObject.transform.Translate(directionToMove, Space.World);
		}

		private IEnumerator StopCoverUserMovement()
		{
			// Zero speed halts CharacterController motion; Translate leaves no velocity to cancel.
			if (CharacterController != null)
				CharacterController.SimpleMove(Vector3.zero);

			while (CoverUser.gameObject.iTweenActive())
				yield return new WaitForFixedUpdate();

			if (CoverUser.AvailableAnimationSet != AvailableAnimationSet.NoAnimations)
				iTween.LookUpdate(CoverUser.gameObject, CoverUser.transform.position + -(CoverUser.DirectionPerpendicularToCoverSurface * 100), RotationTime);

			UserMoving = false;
			CurrentMovementDirection = 0;

			OnStoppedMovingInCover(CoverUser, EventArgs.Empty);
		}
		#endregion
		#endregion
	}
}
