/*
 * Drives a third-person character while it uses cover. It waits for the player to hold the
 * movement stick toward an enterable cover object and then asks the provider controller to switch
 * to itself. After that it turns stick and trigger input into CoverUser calls (sideways movement,
 * popping out, moving back, exiting) and plays matching legacy animation clips. CoverUser reports
 * each transition back through events, and the handlers set the shared flags (inCover,
 * startendPopCover, poppedOutCover, exitingCover) that the input, movement and animation updates
 * read every frame. The character controller's center and height are saved in Initialize, reshaped
 * while in or popping out of cover, and restored when cover is exited. Start must run before
 * Initialize, since it caches the CoverUser and the shared player state.
 */
using UnityEngine;
using Irrelevant.Assets.CoverSystem.CoverUser;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Implementations;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using MoveDirection = Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces.MovementDirection;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;

public class CoverPlayerProvider : PlayerProvider {

	private CoverUser m_CoverUser;
	public GameObject CoverEntryHighlightingObjectPrefab;
	private GameObject highlightGameObjectInstance;
	public CoverCameraProvider m_CamProvider;
	public float crouchWalkStrafeSpeed = 1.8f;
	/// <summary>
	/// Guards initializeAnimations so clip layers and wrap modes are applied only on the first
	/// Initialize.
	/// </summary>
	private bool m_animsInitialized;
	public float maxRotationSpeed = 540f;
	public float m_animCrossfadeTime = 0.3f;
	private bool inCoverMovement;
	private CoverObject enteredCoverObject;
	/// <summary>
	/// Set by the entered-cover handler and cleared on exit or DeInitialize; it gates the input,
	/// movement and animation handling.
	/// </summary>
	[HideInInspector] public bool inCover;
	private bool enteringCover;
	private bool exitingCover;
	private CoverMode coverMode;
	/// <summary>
	/// True from Initialize until the entered event, and again from the exit request until the
	/// exited event; while true, Update does not look for new cover.
	/// </summary>
	[HideInInspector] public bool enterexitCover;
	[HideInInspector] public Vector3 moveDir;
	/// <summary>
	/// Standing controller shape saved in Initialize; adjustCharacterController derives the
	/// in-cover shapes from it and the exited handler restores it.
	/// </summary>
	private Vector3 origControllerCenter = Vector3.zero;
	public PlayerState _state;
	private Vector3 rootTransformX = Vector3.zero;
	/// <summary>
	/// Scale applied to controller center and height in half cover; it is set to 0.8 when half
	/// cover is entered and is not changed for full cover.
	/// </summary>
	private float heightScale = 1;
	[HideInInspector] public Weapon m_currentWeapon;
	private WeaponAnimationSet m_currentWeaponAnims;
	public LayerMask objectMask;
	public float firingDelay;
	/// <summary>
	/// Counts down from firingDelay while fire is held; firing is reported only once it reaches
	/// zero.
	/// </summary>
	private float firingTimer;
	/// <summary>
	/// Seconds since aim or fire was last set; OnInputUpdate resets it to zero while either is set.
	/// </summary>
	public float idleTimer;
	public CoverAnimGroup halfCoverAnims;
	public CoverAnimGroup fullCoverAnims;
	/// <summary>
	/// Clip group for the cover in use, chosen from the cover mode in the entering and entered
	/// handlers; OnAnimationUpdate reads it without a null check, so it is set in the same handlers
	/// that raise enteringCover and inCover.
	/// </summary>
	private CoverAnimGroup currentCoverAnims;
	public float coverEnterTime = 1;
	public float coverExitTime = 1;
	public float glanceTime = 1;
	private float origControllerHeight;
	public Transform rootTransform;
	private bool stickingToCover;
	/// <summary>
	/// Seconds left of holding the stick forward before cover is requested; starts at
	/// coverEnterTime.
	/// </summary>
	private float timeBeforeCover;
	private bool leavingFromCover;
	/// <summary>
	/// Seconds left of pulling the stick back before ExitCover is called; starts at coverExitTime.
	/// </summary>
	private float timeBeforeLeavingCover;
	MoveDirection movementDirection = MoveDirection.Left;
	private bool glancing;
	private float timeBeforeGlance;
	private bool movingInCover;
	public bool endOfCover;
	public MoveDirection endCoverDirection;
	/// <summary>
	/// True while a pop-out or move-back transition plays, between its started and finished events;
	/// it blocks new pops and stick movement.
	/// </summary>
	private bool startendPopCover;
	public bool poppedOutCover;
	public PopDirection popDirection;
	/// <summary>
	/// Selects pop clips or move-back clips while startendPopCover is true.
	/// </summary>
	private PopPhase popPhase;

	/// <summary>
	/// Subscribes to every CoverUser transition event so the handlers below keep the flags in step
	/// with the cover state, and caches the input manager and shared player state used by all later
	/// updates.
	/// </summary>
	void Start()
	{
		m_CoverUser = gameObject.GetComponent<CoverUser>();
		m_CoverUser.objectLayer = objectMask;

		// Register for events
		
		m_CoverUser.OnEnteredCover += HandleM_CoverUserOnEnteredCover;
		m_CoverUser.OnEnteringCover += HandleM_CoverUserOnEnteringCover;
		m_CoverUser.OnExitedCover += HandleM_CoverUserOnExitedCover;
		m_CoverUser.OnMovingToCover += HandleM_CoverUserOnMovingToCover;
		m_CoverUser.OnEndOfCoverReached += HandleM_CoverUserOnEndOfCoverReached;
		m_CoverUser.OnStartedMovingInCover += HandleM_CoverUserOnStartedMovingInCover;
		m_CoverUser.OnStoppedMovingInCover += HandleM_CoverUserOnStoppedMovingInCover;
		m_CoverUser.OnStartedGlancingInCover += HandleM_CoverUserOnStartedGlancingInCover;
		m_CoverUser.OnStoppedGlancingInCover += HandleM_CoverUserOnStoppedGlancingInCover;
		m_CoverUser.OnStartedToPopOutFromCover += HandleM_CoverUserOnStartedToPopOutFromCover;
		m_CoverUser.OnPoppedOutFromCover += HandleM_CoverUserOnPoppedOutFromCover;
		m_CoverUser.OnStartingMovingBackIntoCover += HandleM_CoverUserOnStartingMovingBackIntoCover;
		m_CoverUser.OnFinishedMovingBackIntoCover += HandleM_CoverUserOnFinishedMovingBackIntoCover;

		// Cache inputmanager
		m_inputManager = GameManager.inputManager;
		_state = TPSController._state;
	}

	/// <summary>
	/// Called when the provider controller switches to this provider; asks CoverUser to enter the
	/// cover in front and marks the transition in progress so Update stops searching.
	/// </summary>
	public override void Initialize(PlayerController a_player, CameraController a_camera)
	{
		base.Initialize(a_player, a_camera);

		TELSALIA.Utilities.Assert("Cover provider initialized!");
		// Clip settings only need applying once per Animation component, so later initializations
		// skip this.
		if(!m_animsInitialized)
		{
			initializeAnimations();
		}


		// Reset so that after an exit Update starts a fresh hold instead of reusing the negative
		// timer and requesting cover again at once.
		stickingToCover = false;

		m_CoverUser.EnterCoverInFront();

		enterexitCover = true;

		// Clears the last free-movement input so the motor does not keep walking into the cover.
		_state.m_motor.inputMoveDirection = Vector3.zero;

		_state.inCover = true;

		// Saved so the exited handler and adjustCharacterController have the standing shape to
		// restore or scale.
		origControllerCenter = _state.m_controller.center;
		origControllerHeight = _state.m_controller.height;

		// enteredCoverObject is the one Update found in front; it is notified again through
		// CoverExited in DeInitialize.
		enteredCoverObject.CoverEntered();
	}

	/// <summary>
	/// Called when the provider controller switches away; clears the cover flags, tells the cover
	/// object it was left, stops all clips and returns motor control, which OnMovementUpdate may
	/// have turned off.
	/// </summary>
	public override void DeInitialize()
	{
		base.DeInitialize();

		_state.inCover = false;
		inCover = false;
		enterexitCover = false;

		enteredCoverObject.CoverExited();

		animation.Stop();
		_state.m_motor.canControl = true;

	}

	// Trying to enter cover
	void Update()
	{
		// Acts only outside cover. Pushing the stick forward (y above 0.3) toward an enterable
		// cover object starts a timer, and holding it for coverEnterTime seconds requests this
		// provider; for example, with coverEnterTime 1 the request comes just over a second after
		// the hold starts.
		if(GameManager.gameManager.isPause) return;

		// Do nothing if we're in cover
		if(inCover || enterexitCover) return;

		// If we don't want to stick yet
		Vector2 joyAxis = m_inputManager.getAxis( GameJoystick.Movement );

		if(!stickingToCover)
		{
			// If we are trying to move towards an entering cover-object
			if(joyAxis.y > 0.3f)
			{
				// Register entered cover object and start sticking
				enteredCoverObject = m_CoverUser.ClosestForwardEnterableCoverObject;

				if(enteredCoverObject != null)
				{
					stickingToCover = true;
					timeBeforeCover = coverEnterTime;
				}
			}
		}
		else
		{
			// Stop sticking if there is no enterable cover object in front anymore
			enteredCoverObject = m_CoverUser.ClosestForwardEnterableCoverObject;
			// Turning away so that no cover is in front cancels the hold; the timer restarts on
			// the next forward push.
			if(enteredCoverObject == null)
			{
				stickingToCover = false;
				return;
			}

			timeBeforeCover -= Time.deltaTime;

			if(timeBeforeCover < 0)
			{
				// Repeats every frame while the timer stays negative, until Initialize sets
				// enterexitCover and Update returns early.
				ProviderController.providerControl.RequestChangeProvider(this, m_CamProvider);
			}
		}
	}

	// Handle controlling the camera and character
	public override void OnInputUpdate()
	{
		// Set anims
		bool pullTrigger = m_inputManager.getButton(GameButton.Fire1);

		//Don't aim and don't fire if we are holstering
		if(!_state.m_weaponManager.isGunHolstered)
		{
			// Set fire state
			_state.fire = pullTrigger && _state.m_weaponManager.m_currentWeapon.freeToShoot &&
				!_state.dead && !_state.inAir && !_state.holstering && !_state.unholstering;
		}
		else
		{
			_state.fire = false;
		}

		// In cover the trigger drives popping: holding it starts a pop when none is running, and
		// releasing it while popped out moves back behind cover. Fire is kept false until the pop
		// completes.
		if(inCover)
		{
			if(pullTrigger)
			{
				if(!poppedOutCover)
				{
					_state.fire = false;
				}

				// Pop out / aim or shoot from cover
				if(!startendPopCover && (!poppedOutCover))
				{
					// At the end of the cover's movement range the pop is sideways in the current
					// movement direction; otherwise half cover pops up, and in the middle of full
					// cover the trigger does nothing.
					if(m_CoverUser.AtEndOfCoverMovementRange)
					{
						m_CoverUser.PopSideways(m_CoverUser.CurrentMovementDirection);
					}
					else if(coverMode == CoverMode.Half)
					{
						m_CoverUser.PopUp();
					}
					else
					{
						_state.fire = false;
					}
				}
			}
			else
			{
				// Releasing the trigger ends the pop; the move-back events then clear
				// poppedOutCover and startendPopCover.
				if(poppedOutCover)
				{
					Debug.Log("Move back behind cover");
					m_CoverUser.MoveBackBehindCover();
				}
			}
		}

		// Don't aim... yet
		_state.aim = false;
		
		// Check if we're aiming or shooting
		idleTimer += Time.deltaTime;
		
		// aim is forced false just above, so only fire takes this branch.
		if(_state.aim || _state.fire)
		{
			firingTimer -= Time.deltaTime;
			idleTimer = 0;
		}else{
			firingTimer = firingDelay;
		}
		
		// Example: with firingDelay 0.2, fire must be held for about 0.2 seconds before firing
		// turns true; any frame without fire resets the countdown.
		_state.firing = firingTimer <= 0 && _state.fire;
		
		// Get current weapon and check if we'se firing, walking or crouching
		if(!_state.m_weaponManager.isGunHolstered)
		{
			m_currentWeapon = _state.m_weaponManager.m_currentWeapon;
			// The weapon fires only while popped out, even when firing is true.
			m_currentWeapon.fire = _state.firing && poppedOutCover;

			// Get reloading status from weapon
			_state.reloading = m_currentWeapon.reloading;
			
		}else{
			// With the gun holstered there is no weapon, so OnAnimationUpdate skips weapon clip
			// setup.
			m_currentWeapon = null;
		}
		
		
		_state.crouch = false;
		
		// Dead dudes crouch
		_state.crouch |= _state.dead;

		_state.walk = true;
	}

	public override void OnMovementUpdate()
	{
		// Runs only in cover: turns the stick into a sideways step for CoverUser, locks forward
		// and backward motor speed, and turns the body toward the target yaw only while popped
		// out.
		if(inCover)
		{
			// Get direction axis
			moveDir.z = 0;
			// Stick input is ignored while dead, popped out or mid-pop, and motor control is
			// turned off; the entered handler or DeInitialize turns it back on.
			if(!_state.dead && !poppedOutCover && !startendPopCover)
			{
				// Get joystick axis
				Vector2 joyAxis = m_inputManager.getAxis( GameJoystick.Movement );
				
				// joystick is the direction to move
				moveDir = new Vector3(joyAxis.x, 0, joyAxis.y);
			}
			else
			{
				moveDir = Vector3.zero;
				_state.m_motor.canControl = false;
			}

			// Only the sign of the horizontal axis is passed, as -1, 0 or 1; for example, an x of
			// 0.4 sends 1 and any negative x sends -1.
			m_CoverUser.MoveSidewaysInCover(moveDir.x == 0? 0 : Mathf.Sign(moveDir.x));

			// Disallow jumping
			_state.m_motor.inputJump = false;
			// Zero forward and backward speed keeps the character on the cover line, while the
			// sideways speed allows shuffling along it.
			_state.m_motor.movement.maxForwardSpeed = 0f;
			_state.m_motor.movement.maxBackwardsSpeed = 0f;
			_state.m_motor.movement.maxSidewaysSpeed = crouchWalkStrafeSpeed;

			_state.inAir = false;

			float curYAngle = _state.m_playerTransform.localRotation.eulerAngles.y;
			// Wraps the yaw difference into (-180, 180] so the turn takes the short way. Example:
			// current 350 and target 10 give Repeat(-340, 360) = 20, so the yaw moves toward 370
			// by at most 540 * 0.016 = 8.64 degrees in one frame, reaching 358.64.
			float diffYAngle = Mathf.Repeat(_state.targetYRotation - curYAngle, 360f);
			if(diffYAngle > 180f) diffYAngle -= 360f;
			Vector3 newRotation = _state.m_playerTransform.localRotation.eulerAngles;
			newRotation.y = Mathf.MoveTowards(curYAngle, curYAngle + diffYAngle, Time.deltaTime * maxRotationSpeed);
			if(m_CoverUser.CurrentlyPoppedOutOfCover)
			{
				// Only apply rotating to ybody while popped out of cover
				_state.m_playerTransform.localRotation = Quaternion.Euler(newRotation);
			}

			// Once an exit has been requested, no further exit checks run until the exited handler
			// clears exitingCover.
			if(!exitingCover)
				checkTryingToLeaveCover();
		}
	}

	/// <summary>
	/// Pulling the stick back arms a timer of coverExitTime, holding it counts down, and releasing
	/// it disarms; when the timer goes negative, CoverUser is told to exit and the exit flags hold
	/// further input until the exited event.
	/// </summary>
	private void checkTryingToLeaveCover()
	{
		Vector2 joyAxis = m_inputManager.getAxis( GameJoystick.Movement );
		if(!leavingFromCover)
		{
			// If we are trying to move away from the cover-object
			if(joyAxis.x < 0.2f && joyAxis.y < -0.3f)
			{
				leavingFromCover = true;
				timeBeforeLeavingCover = coverExitTime;
			}
		}
		else
		{
			if(joyAxis.x < 0.2f && joyAxis.y < -0.3f)
			{
				timeBeforeLeavingCover -= Time.deltaTime;
				
				if(timeBeforeLeavingCover < 0)
				{
					TELSALIA.Utilities.Assert("Leaving from cover");
					m_CoverUser.ExitCover();
					enterexitCover = true;
					exitingCover = true;
				}
			}
			else
			{
				leavingFromCover = false;
			}
		}
	}

	/// <summary>
	/// The state blocks below are checked in order, and more than one can run in a frame; for
	/// example, when exiting from idle, the idle crossfade is followed by the get-out crossfade.
	/// </summary>
	public override void OnAnimationUpdate()
	{
		if(inCover)
		{
			// Weapon clips for mixing-transform weapons are set up on this Animation component
			// once, on first use.
			if(m_currentWeapon != null && m_currentWeapon.animationType == WeaponAnimationType.MixingTransform)
			{
				m_currentWeaponAnims = m_currentWeapon.weaponAnims;
				
				if(!m_currentWeaponAnims.m_animationSetup)
				{
					m_currentWeaponAnims.setupAnimations(animation);
				}
			}

			// Idle
			if(!movingInCover && !startendPopCover && !poppedOutCover)
			{
				if(movementDirection == MoveDirection.Left)
				{
					animation.CrossFade(currentCoverAnims.m_IdleL.name, m_animCrossfadeTime);	
				}else{
					animation.CrossFade(currentCoverAnims.m_IdleR.name, m_animCrossfadeTime);
				}
			}

			if(movingInCover)
			{
				if(movementDirection == MoveDirection.Left)
				{
					animation.CrossFade(currentCoverAnims.m_WalkL.name, m_animCrossfadeTime);	
				}else{
					animation.CrossFade(currentCoverAnims.m_WalkR.name, m_animCrossfadeTime);
				}
			}

			// Pop and move-back clips use a 0.1 second crossfade instead of m_animCrossfadeTime.
			if(startendPopCover)
			{
				if(popPhase == PopPhase.PopOut)
				{
					if(popDirection == PopDirection.Left)
					{
						animation.CrossFade(currentCoverAnims.m_PopL.name, 0.1f);	
					}
					else if(popDirection == PopDirection.Right)
					{
						animation.CrossFade(currentCoverAnims.m_PopR.name, 0.1f);
					}
					else if(popDirection == PopDirection.Up)
					{
						animation.CrossFade(currentCoverAnims.m_PopU.name, 0.1f);
					}
				}
				else
				{
					if(popDirection == PopDirection.Left)
					{
						animation.CrossFade(currentCoverAnims.m_MoveBackL.name, 0.1f);	
					}
					else if(popDirection == PopDirection.Right)
					{
						animation.CrossFade(currentCoverAnims.m_MoveBackR.name, 0.1f);
					}
					else if(popDirection == PopDirection.Up)
					{
						// m_MoveBackU, m_GetIn and m_GetOut may be left empty in a group and are
						// skipped when they are.
						if(currentCoverAnims.m_MoveBackU != null)
							animation.CrossFade(currentCoverAnims.m_MoveBackU.name, 0.1f);
					}
				}
			}

			// The aim clip loops on layer 104 while held fire adds the shoot clip on top with Play
			// in Mix mode.
			if(poppedOutCover)
			{
				if(popDirection == PopDirection.Left)
				{
					animation.CrossFade(currentCoverAnims.m_AimL.name, m_animCrossfadeTime);

					if(_state.fire)
					{
						animation.Play(currentCoverAnims.m_ShootL.name, AnimationPlayMode.Mix);
					}
				}
				else if(popDirection == PopDirection.Right)
				{
					animation.CrossFade(currentCoverAnims.m_AimR.name, m_animCrossfadeTime);
					
					if(_state.fire)
					{
						animation.Play(currentCoverAnims.m_ShootR.name, AnimationPlayMode.Mix);
					}
				}
				else if(popDirection == PopDirection.Up)
				{
					animation.CrossFade(currentCoverAnims.m_AimU.name, m_animCrossfadeTime);
					
					if(_state.fire)
					{
						animation.Play(currentCoverAnims.m_ShootU.name, AnimationPlayMode.Mix);
					}
				}
			}

			// Get in cover/out of cover
			if(exitingCover)
			{
				if(currentCoverAnims.m_GetOut != null)
				{
					animation.CrossFade(currentCoverAnims.m_GetOut.name, 0.05f);
				}
			}

			// m_currentWeaponAnims is assigned only for mixing-transform weapons, so other weapons
			// play no reload clip here.
			if(_state.reloading)
			{
				if(m_currentWeaponAnims != null)
					animation.CrossFade(m_currentWeaponAnims.m_reload.m_animClip.name, 0.1f);
			}
		}
		else if(enteringCover)
		{
			// Between the entering and entered events inCover is still false, so the get-in clip
			// is played from this branch.
			if(currentCoverAnims.m_GetIn != null)
				animation.CrossFade(currentCoverAnims.m_GetIn.name, 0.05f);
		}
	}

	/// <summary>
	/// Applies layer 104 and wrap modes to both groups' base clips, and the additive settings to
	/// the shoot clips: transitions use Once, while held poses and walks use Loop.
	/// </summary>
	private void initializeAnimations()
	{
		setAnimationProperties(halfCoverAnims.m_GetIn, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_GetOut, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_AimL, WrapMode.Loop);
		setAnimationProperties(halfCoverAnims.m_AimR, WrapMode.Loop);
		setAnimationProperties(halfCoverAnims.m_AimU, WrapMode.Loop);
		setAnimationProperties(halfCoverAnims.m_IdleL, WrapMode.Loop);
		setAnimationProperties(halfCoverAnims.m_IdleR, WrapMode.Loop);
		setAnimationProperties(halfCoverAnims.m_MoveBackL, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_MoveBackR, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_MoveBackU, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_PeekL, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_PeekR, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_PeekU, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_PopL, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_PopR, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_PopU, WrapMode.Once);
		setAnimationProperties(halfCoverAnims.m_WalkL, WrapMode.Loop);
		setAnimationProperties(halfCoverAnims.m_WalkR, WrapMode.Loop);

		setShootAnimationProperties(halfCoverAnims.m_ShootL);
		setShootAnimationProperties(halfCoverAnims.m_ShootR);
		setShootAnimationProperties(halfCoverAnims.m_ShootU);

		setAnimationProperties(fullCoverAnims.m_GetIn, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_GetOut, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_AimL, WrapMode.Loop);
		setAnimationProperties(fullCoverAnims.m_AimR, WrapMode.Loop);
		setAnimationProperties(fullCoverAnims.m_AimU, WrapMode.Loop);
		setAnimationProperties(fullCoverAnims.m_IdleL, WrapMode.Loop);
		setAnimationProperties(fullCoverAnims.m_IdleR, WrapMode.Loop);
		setAnimationProperties(fullCoverAnims.m_MoveBackL, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_MoveBackR, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_MoveBackU, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_PeekL, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_PeekR, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_PeekU, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_PopL, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_PopR, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_PopU, WrapMode.Once);
		setAnimationProperties(fullCoverAnims.m_WalkL, WrapMode.Loop);
		setAnimationProperties(fullCoverAnims.m_WalkR, WrapMode.Loop);

		setShootAnimationProperties(fullCoverAnims.m_ShootL);
		setShootAnimationProperties(fullCoverAnims.m_ShootR);
		setShootAnimationProperties(fullCoverAnims.m_ShootU);

		m_animsInitialized = true;
	}

	/// <summary>
	/// Each clip must already be on this object's Animation component, since its state is looked up
	/// by clip name; empty slots are skipped.
	/// </summary>
	private void setAnimationProperties(AnimationClip clip, WrapMode wrapMode)
	{
		if(clip != null)
		{
			// Base cover clips use layer 104 and shoot clips use layer 105. In legacy Animation a
			// higher layer gets weight first.
			animation[clip.name].layer = 104;
			animation[clip.name].wrapMode = wrapMode;
		}
	}

	/// <summary>
	/// Limits each shoot clip to the Spine1 bone and its children and blends it additively, so it
	/// moves the upper body over the aim pose; the bone must exist at that path under this
	/// transform.
	/// </summary>
	private void setShootAnimationProperties(AnimationClip clip)
	{

		if(clip != null)
		{
			animation[clip.name].AddMixingTransform(transform.Find("Main_J/Root/Spine1"));
			animation[clip.name].blendMode = AnimationBlendMode.Additive;
			animation[clip.name].wrapMode = WrapMode.Once;
			animation[clip.name].layer = 105;
			animation[clip.name].time = 0.0f;
			animation[clip.name].speed = 1.0f;
		}
	}

	#region Events

	/// <summary>
	/// Ends the move-back transition, turns head look off and returns the controller to its
	/// in-cover shape; poppedOutCover was already cleared when the move-back started.
	/// </summary>
	void HandleM_CoverUserOnFinishedMovingBackIntoCover (object sender, MovingBackToCoverArgs e)
	{
		startendPopCover = false;

		_state.m_headLookController.effect = 0;

		adjustCharacterController();

		TELSALIA.Utilities.Assert("Moved back to cover");
	}

	/// <summary>
	/// Clearing poppedOutCover here stops the aim clips and weapon fire at once, while
	/// startendPopCover and the MoveIn phase select the move-back clip.
	/// </summary>
	void HandleM_CoverUserOnStartingMovingBackIntoCover (object sender, MovingBackToCoverArgs e)
	{
		startendPopCover = true;
		poppedOutCover = false;
		popPhase = PopPhase.MoveIn;

		TELSALIA.Utilities.Assert("Started to move back to cover");
	}

	/// <summary>
	/// Maps the pop direction vector to a clip side: a y of 1 means up, an x of -1 means left, and
	/// anything else, including a zero vector, is treated as right.
	/// </summary>
	void HandleM_CoverUserOnStartedToPopOutFromCover (object sender, PoppingFromCoverEventArgs e)
	{
		startendPopCover = true;
		popPhase = PopPhase.PopOut;

		if(e.Direction.y == 1)
		{
			popDirection = PopDirection.Up;
		}else if(e.Direction.x == -1){
			popDirection = PopDirection.Left;
		}else{
			popDirection = PopDirection.Right;
		}

		TELSALIA.Utilities.Assert("Started to pop out of cover");
	}

	/// <summary>
	/// Flags are set before adjustCharacterController so it takes the popped-out branch; head look
	/// is fully enabled for aiming.
	/// </summary>
	void HandleM_CoverUserOnPoppedOutFromCover (object sender, PoppingFromCoverEventArgs e)
	{
		TELSALIA.Utilities.Assert("Popped out of cover");
		poppedOutCover = true;
		startendPopCover = false;

		_state.m_headLookController.effect = 1f;

		adjustCharacterController();
	}

	void HandleM_CoverUserOnStartedGlancingInCover(object sender, StartedGlancingInCoverArgs e)
	{
		TELSALIA.Utilities.Assert("Started glancing in cover");
	}
	
	void HandleM_CoverUserOnStoppedGlancingInCover(System.Object sender, System.EventArgs e)
	{
		TELSALIA.Utilities.Assert("Stopped glancing in cover");
	}

	/// <summary>
	/// Starting to move clears any end-of-cover mark and records the side, which picks the left or
	/// right idle and walk clips.
	/// </summary>
	void HandleM_CoverUserOnStartedMovingInCover(System.Object sender, MovingInCoverEventArgs e)
	{
		movingInCover = true;
		endOfCover = false;
		movementDirection = (MoveDirection)e.MovementDirection;
	}
	
	void HandleM_CoverUserOnStoppedMovingInCover(System.Object sender, System.EventArgs e)
	{
		movingInCover = false;
	}
	
	/// <summary>
	/// Records which end was reached in public fields; starting to move again clears endOfCover.
	/// </summary>
	void HandleM_CoverUserOnEndOfCoverReached(System.Object sender, MovingInCoverEventArgs e)
	{
		endOfCover = true;
		endCoverDirection = (MoveDirection)e.MovementDirection;
	}

	void HandleM_CoverUserOnMovingToCover (object sender, OnMovingToCoverArgs e)
	{
		TELSALIA.Utilities.Assert("Moving to cover");
	}

	/// <summary>
	/// Restores the standing controller shape, hands control back to the default provider and
	/// clears every cover flag, which lets Update look for cover again.
	/// </summary>
	void HandleM_CoverUserOnExitedCover (object sender, System.EventArgs e)
	{
		TELSALIA.Utilities.Assert("Exiting");

		_state.m_controller.center = origControllerCenter;
		_state.m_controller.height = origControllerHeight;

		ProviderController.providerControl.RequestRevertToDefaultProvider();

		inCover = false;
		_state.inCover = false;
		enterexitCover = false;
		exitingCover = false;
	}

	/// <summary>
	/// Picks the clip group as soon as entry begins so the get-in clip has a group to read.
	/// </summary>
	void HandleM_CoverUserOnEnteringCover (object sender, CoverEntryEventArgs e)
	{
		Debug.Log("Entering Cover : " + Time.time);
		enteringCover = true;

		if(e.CoverMode == CoverMode.Half)
		{
			currentCoverAnims = halfCoverAnims;
		}else{
			currentCoverAnims = fullCoverAnims;
		}
	}

	/// <summary>
	/// Completes entry: marks cover, sets the controller shape for the mode and returns motor
	/// control.
	/// </summary>
	void HandleM_CoverUserOnEnteredCover (object sender, CoverEntryEventArgs e)
	{
		Debug.Log("Entered Cover : " + Time.time);
		enteringCover = false;
		inCover = true;
		_state.inCover = true;
		// coverMode is set from the event here. The entering handler runs earlier and reads the
		// mode from its own event.
		coverMode = e.CoverMode;

		if(coverMode == CoverMode.Half)
		{
			// Example: a standing height of 2 with center y of 1 becomes height 1.6 and center y
			// 0.8 behind half cover.
			heightScale = 0.8f;
			currentCoverAnims = halfCoverAnims;
		}else{
			currentCoverAnims = fullCoverAnims;
		}

		adjustCharacterController();
		_state.m_motor.canControl = true;
		enterexitCover = false;
	}

	#endregion



	
	
	/// <summary>
	/// Keeps one highlight marker at CoverUser's estimated entry point while cover in front can be
	/// entered, creating it from the prefab when needed and destroying it once cover cannot be
	/// entered or is already in use.
	/// </summary>
	void ShowCoverEntryObject()
	{
		// Only show if we're not already in cover
		if(!m_CoverUser.InCover)
		{
			// Show
			if(m_CoverUser.CanEnterCoverInFront)
			{
				if(highlightGameObjectInstance == null && CoverEntryHighlightingObjectPrefab != null)
					highlightGameObjectInstance = Instantiate(CoverEntryHighlightingObjectPrefab) as GameObject;
				if(highlightGameObjectInstance != null)
					highlightGameObjectInstance.transform.position = m_CoverUser.EstimatedCoverEntryPoint;
			}
			// Hide if shown
			else
			{
				if(highlightGameObjectInstance != null)
					Destroy(highlightGameObjectInstance);
			}
		}
		else
		{
			// If in cover, destroy indicator
			if(highlightGameObjectInstance != null)
				Destroy(highlightGameObjectInstance);
		}
	}

	/// <summary>
	/// Reshapes the controller only while in cover. Behind half cover it is scaled by heightScale,
	/// and popped up from half cover it returns to standing size. Popped out of full cover, its
	/// center moves +0.5 on x for a left pop and -0.5 for a right pop; behind full cover the added
	/// offset is zero, so the center returns to the saved value.
	/// </summary>
	private void adjustCharacterController()
	{

		if(inCover)
		{
			if(!poppedOutCover)
			{
				// In cover
				if(coverMode == CoverMode.Half)
				{
					_state.m_controller.center = origControllerCenter * heightScale;
					_state.m_controller.height = origControllerHeight * heightScale;
				}
				
				if(coverMode == CoverMode.Full)
				{
					if(popDirection == PopDirection.Left)
					{
						_state.m_controller.center = origControllerCenter + new Vector3(0,0,0);
					}
					if(popDirection == PopDirection.Right)
					{
						_state.m_controller.center = origControllerCenter + new Vector3(-0,0,0);
					}
				}
			}
			else
			{
				// Shooting
				if(coverMode == CoverMode.Full)
				{
					if(popDirection == PopDirection.Left)
					{
						_state.m_controller.center = origControllerCenter + new Vector3(0.5f,0,0);
					}
					if(popDirection == PopDirection.Right)
					{
						_state.m_controller.center = origControllerCenter + new Vector3(-0.5f,0,0);
					}
				}
				else
				{
					if(popDirection == PopDirection.Up)
					{
						_state.m_controller.center = origControllerCenter;
						_state.m_controller.height = origControllerHeight;
					}
				}
			};
		}
	}
}

/// <summary>
/// Inspector-editable clip set for one cover type, with one instance each for half and full cover;
/// the L, R and U variants are chosen by movement side or pop direction.
/// </summary>
[System.Serializable]
public class CoverAnimGroup
{
	public AnimationClip m_GetIn;
	public AnimationClip m_GetOut;

	public AnimationClip m_IdleL;
	public AnimationClip m_IdleR;

	public AnimationClip m_WalkL;
	public AnimationClip m_WalkR;

	public AnimationClip m_PeekL;
	public AnimationClip m_PeekR;
	public AnimationClip m_PeekU;

	public AnimationClip m_PopL;
	public AnimationClip m_PopR;
	public AnimationClip m_PopU;

	public AnimationClip m_MoveBackL;
	public AnimationClip m_MoveBackR;
	public AnimationClip m_MoveBackU;

	public AnimationClip m_AimL;
	public AnimationClip m_AimR;
	public AnimationClip m_AimU;

	public AnimationClip m_ShootL;
	public AnimationClip m_ShootR;
	public AnimationClip m_ShootU;
}
