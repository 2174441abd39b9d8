/*
 * Drives a cover user's pop-out, glance and return actions while in cover. PopUp and PopSideways
 * save the current pose and start PoppingCouroutine. That coroutine waits for running tweens,
 * moves and turns the user with iTween (or only waits when MovePlayerOnPop is false), then sets
 * the popped-out flags and raises OnPoppedOutFromCover. MoveBackBehindCover runs
 * MovingBackCoroutine, which tweens back to the saved pose, restores its rotation and then clears
 * it. The glance methods only change flags and raise events, and CanPopInDirection decides which
 * sides are open by raycasting from the would-be pop position.
 */
using System;
using System.Collections;

using UnityEngine;
using Assets.CoverSystem.CoverSystem.CoverUser.Detection;
using Assets.CoverSystem.CoverSystem.CoverUser.Enumerations;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Firing.Interfaces;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Firing
{
	public class BasicCoverUserFiringProvider : CoverUserFunctionalityProvider, ICoverUserFiringProvider
	{
		/// <summary>
		/// Backing store for GenericPopDistance; the distances actually read when popping are
		/// LeftPopDistance and RightPopDistance.
		/// </summary>
		private float genericPopDistance;
		/// <summary>
		/// Pose captured when a pop starts; MovingBackCoroutine returns to it and afterwards resets
		/// it to zero and identity.
		/// </summary>
		private Vector3 originalCoverPosition;
		private Quaternion originalCoverRotation;
		private bool canContinueWithSidewaysPop;

		//Detectors
		private CoverDetector coverDetector;

		#region Events
		public event EventHandler<PoppingFromCoverEventArgs> OnStartedToPopOutFromCover = (a, b) => { };

		public event EventHandler<PoppingFromCoverEventArgs> OnPoppedOutFromCover = (a, b) => { };
		
		public event EventHandler<MovingBackToCoverArgs> OnStartingMovingBackIntoCover = (a, b) => { };

		public event EventHandler<MovingBackToCoverArgs> OnFinishedMovingBackIntoCover = (a, b) => { };

		public event EventHandler<StartedGlancingInCoverArgs> OnStartedGlancingInCover = (a, b) => { };

		public event EventHandler OnStoppedGlancingInCover = (a, b) => { };
		#endregion

		#region Properties
		public float PopSidewaysActionTime { get; set; }

		public float PopUpActionTime { get; set; }

		/// <summary>
		/// Setting this overwrites both side distances; setting LeftPopDistance or RightPopDistance
		/// later changes only that side and leaves this value unchanged.
		/// </summary>
		public float GenericPopDistance
		{
			set
			{
				genericPopDistance = value;
				LeftPopDistance = value;
				RightPopDistance = value;
			}
			get
			{
				return genericPopDistance;
			}
		}

		/// <summary>
		/// Used for every pop direction other than -1, which selects RightPopDistance instead, both
		/// in CanPopInDirection and PopSideways.
		/// </summary>
		public float LeftPopDistance { get; set; }

		public float RightPopDistance { get; set; }

		public float ZMovementWhenPoppedSideways { get; set; }

		/// <summary>
		/// Becomes true only at the end of PoppingCouroutine, after the movement or wait;
		/// MovingBackCoroutine and the glance methods set it false.
		/// </summary>
		public bool CurrentlyPoppedOutOfCover { get; private set; }

		public bool CurrentlyGlancingInCover { get; private set; }

		public Vector2 ActionDirection{ get; private set; }

		public bool MovePlayerOnPop{ get; set; }
		#endregion
		
		#region Constructor
		public BasicCoverUserFiringProvider(global::CoverUser coverUser) : base(coverUser)
		{
			coverDetector = new CoverDetector(coverUser);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Nothing moves and no pose is saved here; clearing CurrentlyPoppedOutOfCover means a
		/// later MoveBackBehindCover throws.
		/// </summary>
		public void GlanceUp()
		{
			CurrentlyPoppedOutOfCover = false;
			CurrentlyGlancingInCover = true;
			ActionDirection = new Vector2(0, 1);

			OnStartedGlancingInCover(CoverUser, new StartedGlancingInCoverArgs(CoverUser, CoverUser.EnteredCoverObject, CoverUser.CurrentCoverMode, new Vector2(0, 1)));
		}

		public void GlanceSideways(int direction)
		{
			CurrentlyPoppedOutOfCover = false;
			CurrentlyGlancingInCover = true;
			ActionDirection = new Vector2(direction, 0);

			OnStartedGlancingInCover(CoverUser, new StartedGlancingInCoverArgs(CoverUser, CoverUser.EnteredCoverObject, CoverUser.CurrentCoverMode, new Vector2(direction, 0)));
		}

		/// <summary>
		/// Unlike PopSideways, a call while popped out is ignored rather than thrown. The target is
		/// the current position, and the turn gets half the time, e.g. PopUpActionTime 1 gives a 1
		/// s move tween and a 0.5 s rotation.
		/// </summary>
		public void PopUp()
		{
			if (!CurrentlyPoppedOutOfCover)
			{
				originalCoverPosition = CoverUser.transform.position;
				originalCoverRotation = CoverUser.transform.rotation;

				StartCoroutine(PoppingCouroutine(new Vector2(0, 1), CoverUser.transform.position, PopUpActionTime, PopUpActionTime / 2));
			}
		}

		public void PopSideways(int direction)
		{
			if (!CurrentlyPoppedOutOfCover)
			{
				// Returns without an event when neither side is open, before the pose is saved.
				if (!CanPopInDirection(1) && !CanPopInDirection(-1))
					return;

				originalCoverPosition = CoverUser.transform.position;
				originalCoverRotation = CoverUser.transform.rotation;

				// A direction of 0 means "pick a side". If both sides are clear, 1 is taken.
				if (direction == 0)
				{
					if (CanPopInDirection(1) && CanPopInDirection(-1))
					{
						direction = 1;
					}

					if (CanPopInDirection(1) && !CanPopInDirection(-1))
						direction = 1;

					if (CanPopInDirection(-1) && !CanPopInDirection(1))
						direction = -1;
				}

				// A blocked requested side is swapped for whichever single side is open.
				if (!CanPopInDirection(direction))
				{
					if (!CanPopInDirection(1) && !CanPopInDirection(-1))
						return;

					if (CanPopInDirection(1) && !CanPopInDirection(-1))
						direction = 1;

					if (CanPopInDirection(-1) && !CanPopInDirection(1))
						direction = -1;
				}

				// Without an animation set the user faces the cover (third person), which mirrors
				// left and right, so the direction is flipped before the distance and offset are chosen.
				if (CoverUser.AvailableAnimationSet == AvailableAnimationSet.NoAnimations)
					direction = -direction;

				float popDistance = direction == -1 ? RightPopDistance : LeftPopDistance;

				// For a cover normal of (0,0,1), Cross with up is (-1,0,0), so direction 1 with
				// LeftPopDistance 2 offsets by (-2,0,0); ZMovementWhenPoppedSideways 0.5 then adds
				// (0,0,0.5).
				Vector3 popMovementPosition = Vector3.Cross(CoverUser.DirectionPerpendicularToCoverSurface, Vector3.up) * direction * popDistance;
				Vector3 finalPosition = CoverUser.transform.position + popMovementPosition + (CoverUser.DirectionPerpendicularToCoverSurface * ZMovementWhenPoppedSideways);

				// Passing -1 makes the rotation reuse the full PopSidewaysActionTime; the reported
				// direction is the possibly flipped one.
				StartCoroutine(PoppingCouroutine(new Vector2(direction, 0), finalPosition, PopSidewaysActionTime, -1));
			}
			else
				throw new Exception("The cover user is already popped out of cover, so cannot pop sideways.");
		}

		/// <summary>
		/// Throws unless a pop has finished; the coroutine checks the flag again after waiting for
		/// tweens.
		/// </summary>
		public void MoveBackBehindCover()
		{
			if (CurrentlyPoppedOutOfCover)
				StartCoroutine(MovingBackCoroutine());
			else
				throw new Exception("The cover user is already within cover, so cannot move back behind cover.");
		}

		/// <summary>
		/// After a pop this clears CurrentlyPoppedOutOfCover without moving the user or clearing
		/// the saved pose.
		/// </summary>
		public void StopGlancing()
		{
			CurrentlyPoppedOutOfCover = false;
			CurrentlyGlancingInCover = false;
			ActionDirection = Vector2.zero;

			OnStoppedGlancingInCover(CoverUser, EventArgs.Empty);
		}
		#endregion

		#region Coroutines
		/// <summary>
		/// A rotationActionTime of -1 means reuse popActionTime; movementPoint is the world-space
		/// target.
		/// </summary>
		private IEnumerator PoppingCouroutine(Vector2 direction, Vector3 movementPoint, float popActionTime, float rotationActionTime)
		{
			OnStartedToPopOutFromCover(CoverUser, new PoppingFromCoverEventArgs(CoverUser, CoverUser.EnteredCoverObject, CoverUser.CurrentCoverMode, direction));

			// Waits one physics step at a time while MultipleiTweensActive reports true, so the
			// new tweens start after the running ones.
			while(CoverUser.gameObject.MultipleiTweensActive())
				yield return new WaitForFixedUpdate();

			if(MovePlayerOnPop)
			{
				Hashtable movementHashtable = new Hashtable();
				movementHashtable.Add("position", movementPoint);
				movementHashtable.Add("time", popActionTime);
				movementHashtable.Add("easetype", iTween.EaseType.easeInOutSine);
				iTween.MoveTo(CoverUser.gameObject, movementHashtable);

				if (CoverUser.AvailableAnimationSet != AvailableAnimationSet.NoAnimations)
				{
					Hashtable rotationHashtable = new Hashtable();
					// Target yaw is the away-facing yaw plus 180 degrees, e.g. away-facing 90
					// gives 270.
					rotationHashtable.Add("y", (CoverUser.CurrentAwayFacingRotation.eulerAngles.y + 180));

					if (rotationActionTime == -1)
						rotationHashtable.Add("time", popActionTime);
					else
						rotationHashtable.Add("time", rotationActionTime);

					rotationHashtable.Add("easetype", iTween.EaseType.easeInOutSine);

					iTween.RotateTo(CoverUser.gameObject, rotationHashtable);
				}

				while(CoverUser.gameObject.MultipleiTweensActive())
					yield return new WaitForFixedUpdate();
			}
			else
				yield return new WaitForSeconds(popActionTime);

			// Flags change only now, so during the tween CurrentlyPoppedOutOfCover is still false.
			CurrentlyPoppedOutOfCover = true;
			CurrentlyGlancingInCover = false;
			ActionDirection = direction;

			OnPoppedOutFromCover(CoverUser, new PoppingFromCoverEventArgs(CoverUser, CoverUser.EnteredCoverObject, CoverUser.CurrentCoverMode, direction));
		}

		private IEnumerator MovingBackCoroutine()
		{
			while(CoverUser.gameObject.MultipleiTweensActive())
				yield return new WaitForFixedUpdate();

			// If a previous return already finished, the user is no longer popped out, so nothing
			// is done.
			if(!CurrentlyPoppedOutOfCover)
				yield break;

			// The start event carries a freshly detected mode for the entered cover object, while
			// the finish event uses CoverUser.CurrentCoverMode.
			CoverMode detectFrontCoverMode = coverDetector.DetectCoverMode(CoverUser.EnteredCoverObject);

			OnStartingMovingBackIntoCover(CoverUser, new MovingBackToCoverArgs(CoverUser, CoverUser.EnteredCoverObject, detectFrontCoverMode, originalCoverPosition));
			
			if(MovePlayerOnPop)
			{
				Hashtable movementHashtable = new Hashtable();
				movementHashtable.Add("position", originalCoverPosition);
				// The return always takes PopSidewaysActionTime with linear easing, also after
				// PopUp.
				movementHashtable.Add("time", PopSidewaysActionTime);
				movementHashtable.Add("easetype", iTween.EaseType.linear);
				iTween.MoveTo(CoverUser.gameObject, movementHashtable);

				if (CoverUser.AvailableAnimationSet != AvailableAnimationSet.NoAnimations)
				{
					Hashtable rotationHashtable = new Hashtable();
					rotationHashtable.Add("rotation", CoverUser.CurrentAwayFacingRotation.eulerAngles);
					rotationHashtable.Add("time", PopSidewaysActionTime);
					rotationHashtable.Add("easetype", iTween.EaseType.linear);
					iTween.RotateTo(CoverUser.gameObject, rotationHashtable);
				}

				while(CoverUser.gameObject.MultipleiTweensActive())
					yield return new WaitForFixedUpdate();
			}
			else
				yield return new WaitForSeconds(PopSidewaysActionTime);

			// Snaps to the saved rotation after the tween, replacing the away-facing rotation the
			// tween turned toward.
			CoverUser.gameObject.transform.rotation = originalCoverRotation;

			CurrentlyPoppedOutOfCover = false;
			CurrentlyGlancingInCover = false;
			ActionDirection = Vector2.zero;
			// The saved pose is cleared after OnFinishedMovingBackIntoCover, so that event reports
			// the cover position returned to.
			OnFinishedMovingBackIntoCover(CoverUser, new MovingBackToCoverArgs(CoverUser, CoverUser.EnteredCoverObject, CoverUser.CurrentCoverMode, originalCoverPosition));

			originalCoverPosition = Vector3.zero;
			originalCoverRotation = Quaternion.identity;
		}
		#endregion

		#region Private Methods
		private bool CanPopInDirection(int movementDirection)
		{
			// A nonzero ForcedCoverPopDirection on the entered cover rules out every other
			// direction.
			if (CoverUser.EnteredCoverObject.ForcedCoverPopDirection != 0 && movementDirection != CoverUser.EnteredCoverObject.ForcedCoverPopDirection)
				return false;

			float popDistance = movementDirection == -1 ? RightPopDistance : LeftPopDistance;

			// Offsets are in the user's local frame: sideways by the pop distance and up by half
			// the character height.
			Vector3 raycastOrigin = CoverUser.transform.position + CoverUser.transform.TransformDirection(movementDirection * popDistance, getCharacterHeight() / 2, 0);
			// Without an animation set the user faces the cover (third person), so the ray
			// direction is flipped to still point toward the cover.
			Vector3 raycastDirection = CoverUser.transform.TransformDirection((CoverUser.AvailableAnimationSet != AvailableAnimationSet.NoAnimations) ? Vector3.back : Vector3.forward);
			
			// True only when the ray hits nothing within ten character radii, e.g. 5 units for
			// radius 0.5.
			return !Physics.Raycast(raycastOrigin, raycastDirection, getCharacterRadius() * 10);
		}

		/// <summary>
		/// Prefers CharacterController and falls back to CapsuleCollider, both from the base
		/// provider; getCharacterHeight does the same.
		/// </summary>
		private float getCharacterRadius()
		{
			if (CharacterController != null)
				return CharacterController.radius;

			return CapsuleCollider.radius;
		}

		private float getCharacterHeight()
		{
			if (CharacterController != null)
				return CharacterController.height;

			return CapsuleCollider.height;
		}
		#endregion
	}
}
