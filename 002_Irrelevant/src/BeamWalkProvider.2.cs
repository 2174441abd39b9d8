/*
 * Walks the player along a beam while a pendulum angle decides whether they walk, lean or fall.
 * BalanceWalkInit stores the start pose, the waypoint list and the camera yaw limits, then asks
 * the provider controller to switch to this provider; Initialize reads those stored values, so
 * BalanceWalkInit has to run first. Each frame Update integrates the angle from a gravity term
 * plus the steering input and sets the walk, lean and fall flags. OnMovementUpdate steers the
 * motor toward the current waypoint or sinks a falling player, and OnAnimationUpdate crossfades
 * clips from the same flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeamWalkProvider : PlayerProvider {
	public GameObject[] mChildrenWalkStart;
	public GameObject[] mChildrenWalkEnd;
	private GameplayManager gameplaymanager;
	private Transform[] currentBeamWaypoints;
	private Transform currentPlayerPos;
	public PlayerState _state;
	public bool isFiring;
	/// <summary>
	/// Signed lean angle built up in Update. From -10 to 10 the player walks, past 10 up to 20 (18
	/// with ChangeSpeed) they lean, and beyond that they fall.
	/// </summary>
	public float anglePendulum;
	public float smooth = 2.0F;
	public float speed = 0.2f;
	public float radius = 100f;
	public float gravitationalConstant = -9f;
	public float angularAcceleration = 0.01f;
	public float friction = 0.9f;
	public float inputSpeed = 0.3f;
	public float rotationSpeed = 0.2f;
	public bool init = false;
	/// <summary>
	/// Horizontal steering axis, sampled in OnInputUpdate and added unscaled to the angular
	/// acceleration every Update.
	/// </summary>
	private float counteraccel;
	private bool leaningRight = false;
	private bool leaningLeft = false;
	private bool leaningRightFall = false;
	private bool leaningLeftFall = false;
	private bool balanceWalk = false;
	private bool balanceIdle = false;
	private Vector3 forward;
	private Vector2 camMinMaxLimit;
	/// <summary>
	/// Index into currentBeamWaypoints of the waypoint being walked to; being on the last index
	/// disables the lean checks in Update.
	/// </summary>
	private int currentPoint = 0;
	private Vector3 direction;
	public Vector3 point = Vector3.zero;
	public float angle = 0f;
	public BeamCamProvider m_CamProvider;
	private int count = 0;
	/// <summary>
	/// Gates the pendulum in Update; it is cleared while waitForGetAngle runs and once the player
	/// falls.
	/// </summary>
	private bool isActive = false;
	/// <summary>
	/// When true, Update uses the tighter ±18 lean and fall limits instead of ±20.
	/// </summary>
	public bool ChangeSpeed = false;

	public float m_footstepsVelocityFactor = 2.0f;

	//--------------------------------- SOUNDS ---------------------------------
	public AudioClip m_footstepSoundL;
	public AudioClip m_footstepSoundR;
	/// <summary>
	/// Accumulates toward 1 in handleFootsteps; each time it gets there, one footstep plays.
	/// </summary>
	public float moveTimer = 0.0f; 
	public AudioSource m_footL;
	public AudioSource m_footR;
	HypeSoundManager soundManager;
	/// <summary>
	/// Alternates so that left and right step sounds take turns.
	/// </summary>
	Footstep currentStep = Footstep.Left;
	private AlignmentTracker tr;
	//--------------------------------- SOUNDS ---------------------------------

	void Start()
	{
		soundManager = (GameManager.levelManager as GameLevel).soundManager;
		InitAnimations();
	}

	public override void Initialize(PlayerController a_player, CameraController a_camera) {
		base.Initialize(a_player, a_camera);
		// Supplies the smoothed velocity that handleFootsteps uses to pace the step sounds.
		tr = gameObject.GetComponent<AlignmentTracker>();

		animation.Stop();
		_state = TPSController._state;
		TELSALIA.Utilities.Assert("BeamWalk Provider active");

		_state.m_headLookController.effect = 0.0f;
		_state.m_motor.inputMoveDirection = Vector3.zero;

		// Only the steering axis may act on the beam, so the movement stick and Fire1 are switched
		// off; DeInitialize turns them back on.
		m_inputManager.setAxisState(GameJoystick.Movement, false);
        m_inputManager.setButtonState(GameButton.Fire1, false);

		// currentPlayerPos comes from BalanceWalkInit; if it is unset here, this dereference
		// fails.
		_state.m_playerTransform.localRotation = currentPlayerPos.rotation;
		// x of the stored limit is the camera's minimum yaw and y its maximum.
		m_CamProvider.xMinLimit = camMinMaxLimit.x;
		m_CamProvider.xMaxLimit = camMinMaxLimit.y;
        _state.m_weaponManager.ToggleHolstering(true);
        TPSController._state.m_playerTargetHud.isActive = false;

		currentPoint = 0;
		leaningRight = false;
		leaningLeft = false;
		leaningRightFall = false;
		leaningLeftFall = false;
		// Walking starts at once and the pendulum starts upright.
		balanceWalk = true;
		balanceIdle = false;
		anglePendulum = 0;

		// CHANGE SOME PARAMETERS.
		radius = 100f;
		gravitationalConstant = -9f;
		// Overrides the inspector values so every crossing starts from the same swing; an
		// acceleration of 1 tips the angle by 0.1 per frame.
		angularAcceleration = 1f;
		friction = 0.9f;
		inputSpeed = 0.3f;
		point = Vector3.zero;
		isActive = true;

		// With the default speed of 0.2, the motor is capped at 0.1 in every direction.
		_state.m_motor.movement.maxForwardSpeed = speed/2;
		_state.m_motor.movement.maxSidewaysSpeed = speed/2;
		_state.m_motor.movement.maxBackwardsSpeed = speed/2;
	}

    // Important Object References are passed.
    public void BalanceWalkInit(Transform a_playerPos, Transform[] a_waypoints, Vector2 a_minMaxLimit, bool changespeed)
	{
		// Assign given gameplay objects.
		currentPlayerPos = a_playerPos;
		currentBeamWaypoints = a_waypoints;
		camMinMaxLimit = a_minMaxLimit;

		// change the speed or not.
		ChangeSpeed = changespeed;
		// Request Provider Change.
        ProviderController.providerControl.RequestChangeProvider(this, m_CamProvider);
	}

	/// <summary>
	/// Idle plays on layer 1 and the walk on layer 2; lean and fall clips play once on layer 4, so
	/// a crossfaded lean overrides the looping walk or idle beneath it.
	/// </summary>
	void InitAnimations()
	{
		// Initialize Animations.
		// Balance Idle.
		animation["Don_Balence_Idle"].layer = 1;
		animation["Don_Balence_Idle"].wrapMode = WrapMode.Loop;
		
		// Don Balance Left.
		animation["Don_Balence_left"].layer = 4;
		animation["Don_Balence_left"].wrapMode = WrapMode.Once;
		
		// Don Balance Right.
		animation["Don_Balence_Right"].layer = 4;
		animation["Don_Balence_Right"].wrapMode = WrapMode.Once;
		
		// Don Balance Fall Left.
		animation["Don_Balence_LeftFall"].layer = 4;
		animation["Don_Balence_LeftFall"].wrapMode = WrapMode.Once;	
		
		// Don Balance Fall Right.
		animation["Don_Balence_RightFall"].layer = 4;
		animation["Don_Balence_RightFall"].wrapMode = WrapMode.Once;

		// Don Walk angular.
		animation["Don_Balence_WalkTogether_trase"].layer = 2;
		animation["Don_Balence_WalkTogether_trase"].wrapMode = WrapMode.Loop;
	}

	/// <summary>
	/// Undoes Initialize's input locks and head-look suppression, then clears every balance flag.
	/// </summary>
	public override void DeInitialize() {
		base.DeInitialize();
		animation.Stop();

		_state.m_motor.canControl = true;
		_state.m_headLookController.effect = 1.0f;

		m_inputManager.setAxisState(GameJoystick.Movement, true);
        m_inputManager.setButtonState(GameButton.Fire1, true);

		leaningRight = false;
		leaningLeft = false;
		leaningRightFall = false;
		leaningLeftFall = false;
		balanceWalk = false;
		balanceIdle = false;
	}

	public override void OnInputUpdate() {
		counteraccel = m_inputManager.getAxis(GameJoystick.Steering).x;
	}

	/// <summary>
	/// A set fall flag replaces all walking with the sinking branch below.
	/// </summary>
	public override void OnMovementUpdate() {
		if(!leaningLeftFall && !leaningRightFall)
		{
			if(balanceWalk && !balanceIdle)
			{
				// The target's height is replaced with the player's, so only horizontal distance
				// and direction count.
				point = currentBeamWaypoints[currentPoint].position;
				Vector3 pos = transform.position;
				point.y = pos.y;
				direction = point - pos;
				Vector3 moveDir = ( direction ).normalized ;
				// normalized yields zero for a near-zero vector, so the raw (equally tiny) offset
				// is used instead.
				if(moveDir == Vector3.zero){
					moveDir = direction;
				}

				// Within 0.5 units the waypoint counts as reached; on that frame the motor keeps
				// its previous direction.
				if(Vector3.Distance(pos, point) > 0.5f){
		            _state.m_motor.inputMoveDirection = moveDir;
					_state.m_motor.movement.maxForwardSpeed = speed/2;
					_state.m_motor.movement.maxSidewaysSpeed = speed/2;
					_state.m_motor.movement.maxBackwardsSpeed = speed/2;
				}else{
					UpdateCurrentPoint();
				}

				//--------------------------------- SOUNDS --------------------------------------
				handleFootsteps();
				//--------------------------------- SOUNDS --------------------------------------
			}

			// Leaning, or having finished the path, stops the motor.
			if(!balanceWalk)
			{
				_state.m_motor.inputMoveDirection = Vector3.zero;
			}
		}else{
			if(transform.position.y > -10)
			{
				// Moves the player one unit per frame along local down until y reaches -10; from y
				// = 0 that takes about ten frames.
				transform.Translate(Vector3.down);
			}
			// Clearing isActive freezes the pendulum, so the fall state stays put.
			init = false;
			isActive = false;
		}
	}

	/// <summary>
	/// With three waypoints the index goes 0 → 1 → 2; reaching index 2 leaves it at 2 and stops
	/// walking.
	/// </summary>
	void UpdateCurrentPoint()
	{
		if(currentPoint < currentBeamWaypoints.Length - 1)
		{
			currentPoint++;
		}
		else
		{
			currentPoint = currentBeamWaypoints.Length - 1;
			balanceWalk = false;
		}
	}

	//--------------------------------- SOUNDS ---------------------------------
	void handleFootsteps()
	{
		// Handle the sound in context with current velocity.
		float speed = tr.velocitySmoothed.magnitude;
		
		bool canPlay = false;
		if(speed >= 0.0f && !_state.inAir)
		{
			// This speed is the local smoothed velocity, not the walk-speed field. At factor 2 and
			// velocity 1, the timer gains 0.5 per second, so one step plays every 2 seconds.
			moveTimer += Time.deltaTime * (speed/m_footstepsVelocityFactor);
			if(moveTimer >= 1.0f)
			{
				canPlay = true;
				moveTimer = 0.0f;
			}
		} else {
			// Being in the air resets the timer, so the first step after landing waits a full
			// cycle.
			moveTimer = 0.0f;
		}

		// Handle Footsteps.
		if(canPlay)
		{
			// Get soundClip based on move dir.
			AudioClip clipL = m_footstepSoundL; 
			AudioClip clipR= m_footstepSoundR;
			switch(currentStep)
			{
				case Footstep.Left:
				// Pitch is randomised between 1 and 1.5, and volume between 0.6 and 1 but never
				// above the global SFX volume.
				m_footL.pitch = Random.Range(1.0f, 1.5f);
				m_footL.volume = Mathf.Min(Random.Range(0.6f, 1.0f), HypeSoundManager.SFX_VOLUME );
				m_footL.PlayOneShot(clipL);
				currentStep = Footstep.Right;
				break;
				case Footstep.Right:
				m_footR.pitch = Random.Range(1.0f, 1.5f);
				m_footR.volume = Mathf.Min(Random.Range(0.6f, 1.0f), HypeSoundManager.SFX_VOLUME );
				m_footR.PlayOneShot(clipR);
				currentStep = Footstep.Left;
				break;
			}
		}
	}
	//--------------------------------- SOUNDS ---------------------------------

	public override void OnAnimationUpdate() {
		// Several flags can be true together; each true flag issues its own crossfade, and the
		// layer-4 lean clips win over walk or idle.
		if(leaningRight)
		{
			animation.CrossFade("Don_Balence_Right", 0.1f);
		}
		if(leaningLeft)
		{
			animation.CrossFade("Don_Balence_left", 0.1f);
		}
		if(leaningRightFall)
		{
			animation.CrossFade("Don_Balence_RightFall", 0.1f);
		}
		if(leaningLeftFall)
		{
			animation.CrossFade("Don_Balence_LeftFall", 0.1f);
		}
		if(balanceWalk)
		{
			animation.CrossFade("Don_Balence_WalkTogether_trase", 0.1f);
		}
		if(!balanceWalk)
		{
			animation.CrossFade("Don_Balence_Idle", 0.1f);
		}
	}

	// COROUTINES USEFUL FOR PLAYER.
	IEnumerator waitForGetAngle() {
		// Clearing the lean flags first sends the animation back toward idle during the pause.
		leaningRight = false;
		leaningLeft = false;
		balanceIdle = false;
		leaningLeftFall = false;
		leaningRightFall = false;
		yield return new WaitForSeconds(1.0f);
		// After a second the swing direction is reversed and the angle recentred, so the player
		// resumes walking, tipping the other way.
		if(angularAcceleration > 0)
		{
			angularAcceleration = -1f;
		}else{
			angularAcceleration = 1f;
		}
		anglePendulum = 0;
		balanceWalk = true;
		yield return new WaitForSeconds(2.0f);
		// The pendulum stays frozen for two more seconds of walking before it swings again.
		isActive = true;
	}

	// UPDATE.
	void Update () {
		if(m_initialized && isActive)
		{
			// Acceleration when on beam.
			angularAcceleration += ( ( (-gravitationalConstant / radius) * (Mathf.Sin(anglePendulum)) * Time.deltaTime ) + counteraccel );
			anglePendulum += angularAcceleration/10;
			
			// Move the player.
			if(!ChangeSpeed)
			{
				// Once on the last waypoint, all lean checks are skipped and walking is forced on.
				if(currentPoint != currentBeamWaypoints.Length -1)
				{
					// Walking conditions taken into account.
					if(anglePendulum <= 10.0f && anglePendulum >= 0)
					{
						balanceWalk = true;
						leaningRight = false;
						leaningLeft = false;
						leaningLeftFall = false;
						leaningRightFall = false;
					}
					
					if(anglePendulum <= 0 && anglePendulum >= -10.0f)
					{
						balanceWalk = true;
						leaningRight = false;
						leaningLeft = false;
						leaningLeftFall = false;
						leaningRightFall = false;
					}
					
					// init is true exactly when the player is not walking after the band checks.
					if(balanceWalk)
					{
						init = false;
					}
					else
					{
						init = true;
					}
					
					// Left lean band, bounds exclusive. balanceIdle halts the waypoint walk, and
					// steering positive (back toward centre) starts the recovery coroutine.
					if(anglePendulum > -20 && anglePendulum < -10)
					{
						balanceWalk = false;
						leaningRight = false;
						leaningLeft = true;
						leaningRightFall = false;
						leaningLeftFall = false;
						balanceIdle = true;
						if(counteraccel > 0)
						{
							isActive = false;
							StartCoroutine(waitForGetAngle());
						}
					}
					
					// Mirror of the left band: steering negative while leaning right starts the
					// recovery.
					if(anglePendulum < 20 && anglePendulum > 10)
					{
						balanceWalk = false;
						leaningLeft = false;
						leaningRight = true;
						leaningRightFall = false;
						leaningLeftFall = false;
						balanceIdle = true;
						if(counteraccel < 0)
						{
							isActive = false;
							StartCoroutine(waitForGetAngle());
						}
					}
					
					// Falling conditions.
					if(anglePendulum  < -20)
					{
						leaningRight = false;
						leaningLeft = false;
						leaningRightFall = false;
						leaningLeftFall = true;
						balanceWalk = false;
						balanceIdle = false;
					}
					
					if(anglePendulum  > 20)
					{
						balanceIdle = false;
						leaningLeftFall = false;
						leaningRight = false;
						leaningLeft = false;
						leaningRightFall = true;
						balanceWalk = false;
					}
				}else{
					balanceWalk = true;
				}
			}else{
				// Same state machine, but leans and falls trigger at ±18, and a fall also clears
				// init.
				if(currentPoint != currentBeamWaypoints.Length -1)
				{
					// Walking conditions taken into account.
					if(anglePendulum <= 10.0f && anglePendulum >= 0)
					{
						balanceWalk = true;
						leaningRight = false;
						leaningLeft = false;
						leaningLeftFall = false;
						leaningRightFall = false;
					}
					
					if(anglePendulum <= 0 && anglePendulum >= -10.0f)
					{
						balanceWalk = true;
						leaningRight = false;
						leaningLeft = false;
						leaningLeftFall = false;
						leaningRightFall = false;
					}
					
					if(balanceWalk)
					{
						init = false;
					}
					else
					{
						init = true;
					}
					
					if(anglePendulum > -18 && anglePendulum < -10)
					{
						balanceWalk = false;
						leaningRight = false;
						leaningLeft = true;
						leaningRightFall = false;
						leaningLeftFall = false;
						balanceIdle = true;
						if(counteraccel > 0)
						{
							isActive = false;
							StartCoroutine(waitForGetAngle());
						}
					}
					
					if(anglePendulum < 18 && anglePendulum > 10)
					{
						balanceWalk = false;
						leaningLeft = false;
						leaningRight = true;
						leaningRightFall = false;
						leaningLeftFall = false;
						balanceIdle = true;
						if(counteraccel < 0)
						{
							isActive = false;
							StartCoroutine(waitForGetAngle());
						}
					}
					
					// Falling conditions.
					if(anglePendulum  < -18)
					{
						leaningRight = false;
						leaningLeft = false;
						leaningRightFall = false;
						leaningLeftFall = true;
						balanceWalk = false;
						balanceIdle = false;
						init = false;
					}
					
					if(anglePendulum  > 18)
					{
						balanceIdle = false;
						leaningLeftFall = false;
						leaningRight = false;
						leaningLeft = false;
						leaningRightFall = true;
						balanceWalk = false;
						init = false;
					}
				}else{
					balanceWalk = true;
				}
			}

		}
	}
	
	public void OnTrigger(bool isTriggered)
	{
	}
	
	// HELPER FUNCTIONS.
	public void ExitBeamWalk()
	{
		// Restores the weapon and target HUD that Initialize hid, and hands control back to the
		// default provider.
		init = false;
		ProviderController.providerControl.RequestRevertToDefaultProvider();
		TPSController._state.m_weaponManager.ToggleHolstering(false);
		TPSController._state.m_playerTargetHud.isActive = true;
	}
}
