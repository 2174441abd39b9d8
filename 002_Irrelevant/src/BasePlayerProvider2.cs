using UnityEngine;
using TELSALIA;
using CS.Animation;

public class BasePlayerProvider2 : PlayerProvider
{
	bool gunAim = false;
	
	private PlayerState _state;

	private AlignmentTracker tr;
	
	// Current weapon info
	[HideInInspector]
	public WeaponName currentWeaponName;
	[HideInInspector]
	public Weapon m_currentWeapon;
	private WeaponAnimationSet m_currentWeaponAnims;

	public float firingDelay;
	public float aimDelay;

	public float firingTimer;
	public float idleTimer;
	public float timeSinceLastFire;
	public float moveTimer;
	
	public float aimingTimer;
	public float holsteringTimer;
	public float unholsteringTimer;
	
	public float unAimTime = 4f;
	private float animTimer = 0.2f;
	
	private bool animsInitialized = false;
	
	// Movement input
	[HideInInspector]
	public Vector3 moveDir;
	
	// IK controls and settings
	bool _useIK;
	// Default Gun Layer weight
	public float NoGunGroupWeight;
	
	// Toggle Ik State
	bool prevToggle = false;
	public bool Toggle = false;
	
	// Set up CrossFading
	private float groundedWeight = 1f;
	private float relaxedWeight = 1f;
	float crouchWeight;
	float aimWeight;
	float fireWeight;
	
	public float crossDownWeight = 0.1f;
	public float crossUpWeight = 0.2f;
	
	public float velocity;
	public float norm;
	
	// Footstep timing
	public float m_footstepsVelocityFactor = 2f;
	
	// Enable/Disable Footstep sound
	public bool	m_enableFootstepSound = false;
	
	
	
	///////////////////////////////
	// SOUNDS
	///////////////////////////////
	public AudioClip m_footstepSoundL;
	public AudioClip m_footstepSoundR;
	public AudioClip m_footstepSoundWoodL;
	public AudioClip m_footstepSoundWoodR;
	public AudioSource m_footL;
	public AudioSource m_footR;
	Footstep currentStep = Footstep.Left;
	
	private HypeSoundManager soundManager;
	private string collisionTag = string.Empty;
	
	///////////////////////////////
	// ANIMSET SETUP
	///////////////////////////////
	public LocomotionAnimationGroup animSet;
	
	
	// Jumping anims
	public AnimationClip m_standJumpAnim;
	public AnimationClip m_runJumpAnim;

	void SetupAnimations()
	{
		animation[m_standJumpAnim.name].layer = 200;
		animation[m_standJumpAnim.name].wrapMode = WrapMode.Once;
		
		animation[m_runJumpAnim.name].layer = 200;
		animation[m_runJumpAnim.name].wrapMode = WrapMode.Once;
		
		animation.SyncLayer(200);
		
		animsInitialized = true;
	}
	
	///////////////////////////////
	// BASE PLAYER PROVIDER IMPL
	///////////////////////////////
	public float runSpeed = 4.6f;
	public float runStrafeSpeed = 3.07f;
	public float walkSpeed = 1.22f;
	public float walkStrafeSpeed = 1.22f;
	public float runSpeedWithGun = 2.1f;
	public float runStrafeSpeedWithGun = 2.1f;
	public float maxRotationSpeed = 540f;
	
	public float GunGroupWeight = 1f;
	
	public float jumpAnimStretch = 5f;
	
	public PlayerState playerState{get{return _state;}}
	
	void Start(){
		soundManager = (GameManager.levelManager as GameLevel).soundManager;
	}
	
	public override void Initialize (PlayerController a_player, CameraController a_camera)
	{
		base.Initialize (a_player, a_camera);
		
		if (!animsInitialized)
		{
			SetupAnimations();
		}
		animSet.setupLocoAnims(gameObject);
		
		_state = TPSController._state;
		// The head-look effect is switched on here and zeroed in DeInitialize.
		_state.m_headLookController.effect = 1f;
		m_inputManager = GameManager.inputManager;
		
		tr = GetComponent<AlignmentTracker>();
	}

	public override void DeInitialize ()
	{
		base.DeInitialize ();
		_state.m_headLookController.effect = 0f;
		Utilities.Assert("Base player deinit");
	}
	
	// Input updated every frame (not just on a timer)
	public override void OnInputUpdate()
	{
		bool fire = m_inputManager.getButton (GameButton.Fire1);
		
		float deltaTime = Time.deltaTime;
		// Holding fire with the gun drawn first enters aim. Real fire is only allowed once
		// aimingTimer, reset to aimDelay while not aiming, has counted down.
		if( !_state.aim )
		{
			if(fire && !_state.m_weaponManager.isGunHolstered)
				_state.aim = true;
			else
				aimingTimer = aimDelay;
			
			_state.fire = false;
			timeSinceLastFire = 0;
		}
		else if (aimingTimer <= 0)
		{
			// Unlike the first provider, this one also blocks fire while hurt.
			_state.fire = fire && !_state.m_weaponManager.isGunHolstered && _state.m_weaponManager.m_currentWeapon.FreeToShoot && 
				!_state.dead && !_state.inAir && !_state.holstering && !_state.unholstering && !_state.hurt;
		}
		else
		{
			aimingTimer -= deltaTime;
			_state.fire = false;
		}
			
		idleTimer += Time.deltaTime;
		
		if (_state.fire)
		{
			firingTimer -= deltaTime;
			idleTimer = 0;
			timeSinceLastFire = 0;
		}
		else
		{
			if (m_currentWeapon != null)
			{
				firingTimer = m_currentWeapon.firingDelay;
			}
			else
			{
				firingTimer = 0;
			}
			// Counts time since fire was last held. Once it passes unAimTime (4 seconds by
			// default), aim drops and the next press has to wait out aimDelay again.
			timeSinceLastFire += deltaTime;
		}
		if( timeSinceLastFire > unAimTime && _state.aim)
		{
			_state.aim = false;
		}
		
		// Check if we are ready to fire (if fire pressed and the timer went off)
		_state.firing = ((firingTimer <= 0) && _state.fire); 
		
		
		// Input for weapons, only if there's a weapon
		if( !_state.m_weaponManager.isGunHolstered ){
			// Inform the current weapon of fire state
			m_currentWeapon = _state.m_weaponManager.m_currentWeapon;
			m_currentWeapon.fire = _state.firing;
			
			// Check if we are reloading (or reload buttom is pressed)
			_state.reloading = m_currentWeapon.reloading;
			
			// Check for holster
			if( m_inputManager.getButtonUp( GameButton.WeaponToggle ) ){
				_state.m_weaponManager.ToggleWeapon();
			}
			
		}
		else{
			m_currentWeapon = null;
		}

		if (_state.dead) _state.crouch = true; // Force crouch if dead
	}
	
	// Update movement-related state, called by player
	public override void OnMovementUpdate()
	{
		// Always reset control, locking is decided below
			_state.m_motor.canControl = true;
		
		// Being hurt zeroes movement and locks control the same way death does.
		if (_state.dead == false && !_state.hurt)
		{
			// Get mouse object space move direction and store
			Vector2 joyDir = m_inputManager.getAxis(GameJoystick.Movement);
			moveDir = new Vector3(joyDir.x, 0, joyDir.y);
		}
		else
		{
			moveDir = Vector3.zero;
			_state.m_motor.canControl = false;
		}
		
		// Prevent diag moving faster
		if (moveDir.sqrMagnitude > 1)
		{
			moveDir = moveDir.normalized;
		}
				
		// Set motor direction
		moveDir = transform.TransformDirection(moveDir);
		_state.m_motor.inputMoveDirection = moveDir;
		_state.m_motor.inputJump = m_inputManager.getButton(GameButton.Jump);
		// Cache movement magnitude
		float mag = moveDir.magnitude;
		
		// Adjust speed from stats and mode
		if( !_state.aim )
		{
			if(_state.canRun)
			{
				_state.m_motor.movement.maxForwardSpeed = runSpeed * mag;
				_state.m_motor.movement.maxBackwardsSpeed = runSpeed * mag;
				_state.m_motor.movement.maxSidewaysSpeed = runStrafeSpeed * mag;
			}
			
			else
			{
				_state.m_motor.movement.maxForwardSpeed = walkSpeed * mag;
				_state.m_motor.movement.maxBackwardsSpeed = walkSpeed * mag;
				_state.m_motor.movement.maxSidewaysSpeed = walkStrafeSpeed * mag;
			}
		}
		else
		{
			// Aiming overrides the run and walk speeds, whatever canRun says.
			_state.m_motor.movement.maxForwardSpeed = runSpeedWithGun * mag;
			_state.m_motor.movement.maxBackwardsSpeed = runSpeedWithGun * mag;
			_state.m_motor.movement.maxSidewaysSpeed = runStrafeSpeedWithGun * mag;
		}
		
		// Reset idle timer if we are moving to prevent the idle anim from being triggered (or aim idle shooting at one time)
		if (moveDir != Vector3.zero)
		{
			idleTimer = 0;
		}
		
		// Wrap the rotation difference into [-180, 180] so we always rotate along the shortest path
		_state.inAir = !_state.m_motor.grounded;
		float cur	    = _state.m_playerTransform.localRotation.eulerAngles.y;
	    float difference = Mathf.Repeat(_state.targetYRotation - cur, 360f);
	    if( difference > 180f )
	        difference -= 360f;
		Vector3 rotation = _state.m_playerTransform.localRotation.eulerAngles;
		rotation.y = Mathf.MoveTowards(cur, cur + difference, Time.deltaTime * maxRotationSpeed);
		_state.m_playerTransform.localRotation = Quaternion.Euler(rotation);
		
		if (m_enableFootstepSound)
			handleFootsteps();
	}
	
	// Update animation states
	public override void OnAnimationUpdate()
	{	
		// Sets the locomotion animation
		animSet.handleLocoAnims(tr.velocitySmoothed);
		
		// Store new weapon anims reference
		if( m_currentWeapon != null )
		{
			if( m_currentWeapon.animationType == WeaponAnimationType.MixingTransform )
			{
				m_currentWeaponAnims = m_currentWeapon.weaponAnims;
			
				if( !m_currentWeaponAnims.m_animationSetup )
				{
					m_currentWeaponAnims.setupAnimations(animation);
				}
			}
		}
		else if (m_currentWeaponAnims != null)
		{
			animation.Stop(m_currentWeaponAnims.m_aimIdle.m_animClip.name);
			m_currentWeaponAnims = null;
		}
		
		// Dividing by 2 and clamping does not change the sign test. The result is true for any
		// positive forward velocity.
		bool movingForward = Mathf.Clamp01(Vector3.Dot(_state.m_motor.movement.velocity, transform.forward) / 2.0f) > 0f;
		
		//Vertical movement and jump affect the animation
		if (_state.inAir)
		{
			if (movingForward) //jumping while moving forward playes run jump
			{
				base.animation.CrossFade(m_runJumpAnim.name, 0.3f);
			}
			else //jumping while standing playes normal jump
			{
				base.animation.CrossFade(m_standJumpAnim.name, 0.3f);
			}
		}
		
		// Vertical movement (jump, falling)
		velocity = _state.m_motor.movement.velocity.y;
		
		
		// Aiming anim
		if( m_currentWeaponAnims != null ){
			// Blend out when no gun is pointed (should do this elsewhere, as it's not needed every frame but just when holstering)
			if (_state.aim)
				base.animation.CrossFade(m_currentWeaponAnims.m_aimIdle.m_animClip.name, aimDelay);
			else
				animation.Stop(m_currentWeaponAnims.m_aimIdle.m_animClip.name);
		}
		
		// Reload anim
		if(_state.reloading && m_currentWeaponAnims != null )
		{
			base.animation.CrossFade(m_currentWeaponAnims.m_reload.m_animClip.name, 0.1f);
		}
		
		// Fire anim
		
		if( _state.fire && m_currentWeaponAnims != null && m_currentWeapon != null ){
			// Rewinding before the crossfade restarts the shot clip on every frame fire is held.
			base.animation[ m_currentWeaponAnims.m_shoot.m_animClip.name ].time = 0;
			base.animation.CrossFade( m_currentWeaponAnims.m_shoot.m_animClip.name, 0.1f );
		}
	}
	public void RenderAnimationStates(){
		foreach(AnimationState state in animation ){
			Utilities.Assert( state.name + " - " + state.weight );
		}
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Keeps the tag of the last object the controller touched, which may be a wall rather than
		// the floor.
		collisionTag = hit.gameObject.tag; // Cache tag
	}
	
	void handleFootsteps()
	{
		float mag = tr.velocitySmoothed.magnitude;
		bool isNewMove = false;
		
		if(mag >= 0 && !_state.inAir)
		{
			// Accumulates faster at higher speed. At a speed of 2 with the factor at 2, a step
			// triggers about once per second.
			moveTimer += Time.deltaTime * (mag/m_footstepsVelocityFactor);
			
			if(moveTimer >= 1)
			{
				isNewMove = true;
				moveTimer = 0;
			}
		}
		else
		{
			moveTimer = 0;
		}
		
		if (isNewMove)
		{		
			// Check if we are on wood and play wood, else stone
			AudioClip footL = m_footstepSoundL;
			AudioClip footR = m_footstepSoundR;
			
			// Wood clips are used only when the last collision was solely from below and the
			// cached tag is "wood".
			if (_state.m_motor.movement.collisionFlags == CollisionFlags.Below && collisionTag == "wood")
			{
				footL = m_footstepSoundWoodL;
				footR = m_footstepSoundWoodR;
			}
			
			switch( currentStep )
			{
			case Footstep.Left:
				m_footL.pitch = Random.Range(1f, 1.5f);
				// Volume is capped by the global SFX volume, so footsteps never exceed the
				// player's sound setting.
				m_footL.volume = Mathf.Min(Random.Range(0.6f, 0.8f), HypeSoundManager.SFX_VOLUME);
				
				m_footL.PlayOneShot(footL);
				currentStep = Footstep.Right;
				break;
			case Footstep.Right:
				m_footR.pitch = Random.Range(1f, 1.5f);
				m_footR.volume = Mathf.Min(Random.Range(0.6f, 0.8f), HypeSoundManager.SFX_VOLUME);
				m_footR.PlayOneShot(footR);
				currentStep = Footstep.Left;
				break;
			}
		}
	}
	
	void ToggleHolstering()
	{
		if( !_state.holstering && !_state.unholstering ){
			if( _state.m_weaponManager.isGunHolstered ){
				if( _state.m_weaponManager.ToggleHolstering(false) ){
					unholsteringTimer = _state.m_weaponManager.currentUnholsteringTime;
					_state.unholstering = true;
				}
			}
			else{
				if( _state.m_weaponManager.ToggleHolstering(true) ){
					holsteringTimer = _state.m_weaponManager.currentHolsteringTime;
					_state.holstering = true;
				}
			}
		}
	}
}
