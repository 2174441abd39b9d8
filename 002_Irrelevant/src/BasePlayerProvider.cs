using UnityEngine;
using TELSALIA;
using CS.Animation;

public class BasePlayerProvider : PlayerProvider
{
	public GameObject radarObject;

	private PlayerState _state;

	private AlignmentTracker tr;

	// Current weapon info
	[HideInInspector]
	public WeaponName currentWeaponName;
	[HideInInspector]
	public Weapon m_currentWeapon;
	private WeaponAnimationSet m_currentWeaponAnims;
	public Transform m_weaponAnimMixingTransform;

	public float firingDelay;

	public float firingTimer;
	public float idleTimer;
	public float holsteringTimer;
	public float unholsteringTimer;

	private bool animsInitialized = false;
	
	// Movement input
	[HideInInspector]
	public Vector3 moveDir;
	
	// IK controls and settings
	bool _useIK;
	// Default Gun Layer weight
	public float NoGunGroupWeight;
	
	public PlayerState playerState{get{return _state;}}
	
	/// <summary>
	/// Runs the base setup first, then binds locomotion clips to this object and caches the shared
	/// state and the AlignmentTracker. All three must be set before any update callback runs, since
	/// those read them without null checks.
	/// </summary>
	public override void Initialize (PlayerController a_player, CameraController a_camera)
	{
		base.Initialize (a_player, a_camera);
		
		animSet.setupLocoAnims(gameObject);
		
		_state = TPSController._state;
		m_inputManager = GameManager.inputManager;
		
		tr = GetComponent<AlignmentTracker>();
	}

	/// <summary>
	/// The head-look effect is zeroed and every clip is stopped so no blend is left running once
	/// another provider takes over.
	/// </summary>
	public override void DeInitialize ()
	{
		base.DeInitialize ();
		_state.m_headLookController.effect = 0f;
		animation.Stop();
		Utilities.Assert("Base player deinit");
	}
	
	// Input updated every frame (not just on a timer)
	public override void OnInputUpdate()
	{
		bool fire = m_inputManager.getButton (GameButton.Fire1);
		// A holstered gun can never fire. While drawn, firing also needs the weapon free to shoot
		// and the player alive, grounded and not mid holster or unholster.
		if( !_state.m_weaponManager.isGunHolstered ){
			_state.fire = fire && _state.m_weaponManager.m_currentWeapon.FreeToShoot
							&& !_state.dead && !_state.inAir && !_state.holstering && !_state.unholstering;
		}
		else{
			_state.fire = false;
		}

        // Aim is cleared every frame, so in this provider only fire input drives the firing timer
        // and resets the idle timer.
        _state.aim = false;
			
		idleTimer += Time.deltaTime;
		
		if (_state.aim || _state.fire)
		{
			firingTimer -= Time.deltaTime;
			idleTimer = 0;
		}
		else if (m_currentWeapon != null)
		{
			// While fire is not held, the timer is reloaded to the weapon's delay, so the first
			// shot of each press waits that full delay. With no weapon it is zero, so nothing
			// waits.
			firingTimer = m_currentWeapon.firingDelay;
		}
		else
		{
			firingTimer = 0;
		}
		
		// Check if holstering/unholstering is finished
		if( _state.holstering ){
			holsteringTimer -= Time.deltaTime;
			if( holsteringTimer <= 0 ){
				_state.holstering = false;
			}
		}
		if( _state.unholstering ){
			unholsteringTimer -= Time.deltaTime;
			if( unholsteringTimer <= 0 ){
				_state.unholstering = false;
			}
		}
		
		// Check if we are ready to fire (if fire pressed and the timer went off)
		_state.firing = ((firingTimer <= 0) && _state.fire); 
		
		
		// Input for weapons, only if there's a weapon
		if( !_state.m_weaponManager.isGunHolstered ){
			// Inform the current weapon of fire state
			m_currentWeapon = _state.m_weaponManager.m_currentWeapon;
			// Reassigned every frame, so the weapon only sees fire while the held timer has run
			// out and the button is still held.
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
		// Reset input if control is locked
		if( !_state.m_motor.canControl )
		{
			// Control is unlocked here and locked again below only when dead, so a lock set
			// elsewhere lasts at most until this runs.
			_state.m_motor.canControl = true;
		}
		
		if (_state.dead == false)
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
		_state.m_motor.inputMoveDirection = transform.TransformDirection(moveDir);
		_state.m_motor.inputJump = m_inputManager.getButton(GameButton.Jump);
		// Cache movement magnitude
		float mag = moveDir.magnitude;
		
		// Adjust speed from stats and mode
		_state.m_motor.movement.maxForwardSpeed = runSpeed * mag;
		// Backward speed follows forward speed, so both scale with stick magnitude. At half tilt
		// they are 4.6 * 0.5 = 2.3.
		_state.m_motor.movement.maxBackwardsSpeed = _state.m_motor.movement.maxForwardSpeed;
		_state.m_motor.movement.maxSidewaysSpeed = runStrafeSpeed * mag;
		
		// Reset idle timer if we are moving to prevent the idle anim from being triggered (or aim idle shooting at one time)
		if (moveDir != Vector3.zero)
		{
			idleTimer = 0;
		}
		
		// Wrap the rotation difference into [-180, 180] so we always rotate along the shortest path
		_state.inAir = !_state.m_motor.grounded;
		float cur	    = _state.m_playerTransform.localRotation.eulerAngles.y;
	    // Repeat maps the gap into [0, 360), and subtracting 360 above 180 gives [-180, 180]. With
	    // a target of 10 and a current angle of 350, the result is +20, not -340.
	    float difference = Mathf.Repeat(_state.targetYRotation - cur, 360f);
	    if( difference > 180f )
	        difference -= 360f;
		Vector3 rotation = _state.m_playerTransform.localRotation.eulerAngles;
		// Turn speed is capped at maxRotationSpeed degrees per second. At 540 and 60 fps that is 9
		// degrees per frame.
		rotation.y = Mathf.MoveTowards(cur, cur + difference, Time.deltaTime * maxRotationSpeed);
		_state.m_playerTransform.localRotation = Quaternion.Euler(rotation);
	}
	
	// Update animation states
	public override void OnAnimationUpdate()
	{		
		// Set locomotion animations
		// Now we use alignment tracker to smooth out the orientation at very low speeds
		animSet.handleLocoAnims(tr.velocitySmoothed);
		
		// Store new weapon anims reference
		m_currentWeaponAnims = null;
		if( m_currentWeapon != null && m_currentWeapon.animationType == WeaponAnimationType.MixingTransform ){
			m_currentWeaponAnims = m_currentWeapon.weaponAnims;
			
			// Clip layers are set up once per animation set. The flag it sets prevents repeated
			// AddMixingTransform calls.
			if( !m_currentWeaponAnims.m_animationSetup )
			{
				setupWeaponAnims(m_currentWeaponAnims);
			}
		}
		
		// Vertical movement (jump, falling)
		velocity = _state.m_motor.movement.velocity.y;
		
		// Aiming anim
		if( m_currentWeaponAnims != null ){
			animation.Play( m_currentWeaponAnims.m_aimIdle.m_animClip.name );
		}
		
		// Reload anim
		if( _state.reloading && m_currentWeaponAnims != null )
		{
			animation.CrossFade( m_currentWeaponAnims.m_reload.m_animClip.name, 0.1f );
		}
		
		// Fire anim
		if( _state.fire && m_currentWeaponAnims != null && m_currentWeapon != null ){
			animation.Play( m_currentWeaponAnims.m_shoot.m_animClip.name );
		}
				
	}
	public void RenderAnimationStates(){
		foreach(AnimationState state in animation ){
			Utilities.Assert( state.name + " - " + state.weight );
		}
	}
	
	public float runSpeed = 4.6f;
	public float runStrafeSpeed = 3.07f;
	public float walkSpeed = 1.22f;
	public float walkStrafeSpeed = 1.22f;
	
	public float crouchRunSpeed = 5f;
	public float crouchRunStrafeSpeed = 5f;
	public float crouchWalkSpeed = 1.8f;
	public float crouchWalkStrafeSpeed = 1.8f;
	
	public float maxRotationSpeed = 540f;

	public bool Toggle = false;
	bool prevToggle = false;
	
	// Animation
	private float animTimer = 0.2f;
	
	public float GunGroupWeight = 1f;
	
	public float jumpAnimStretch = 5f;
	
	///////////////////////////////
	// SOUNDS
	///////////////////////////////
	public AudioClip m_footstepSoundL;
	public AudioClip m_footstepSoundR;
	public AudioSource m_footL;
	public AudioSource m_footR;
	Footstep currentStep = Footstep.Left;
	
	///////////////////////////////
	// ANIMSET SETUP
	///////////////////////////////
	public LocomotionAnimationGroup animSet;
	
	/// <summary>
	/// The jump clips sit enabled on layer 200 at zero weight and zero speed, so they hold their
	/// pose until something else raises the weight or speed.
	/// </summary>
	void SetupAnimations(){
		// Set anim layer properties for jumping
		animation["Don_Long_Jump"].layer = 200;
		animation["Don_Long_Jump"].weight = 0.0f;
		animation["Don_Long_Jump"].speed = 0;
		animation["Don_Long_Jump"].enabled = true;
		
		animation["Don_Normal_Jump"].layer = 200;
		animation["Don_Normal_Jump"].weight = 0.0f;
		animation["Don_Normal_Jump"].speed = 0;
		animation["Don_Normal_Jump"].enabled = true;
		
		animation.SyncLayer(200);
		
		animsInitialized = true;
	}
	
	//setup weapon's animation data required by BasePlayerAnims
	void setupWeaponAnims( WeaponAnimationSet a_weaponAnims ){
		// A null set is left unmarked. Whatever calls this would try again next time.
		if( a_weaponAnims == null ) return;
		
		// Aim idle - replace hand transforms of Aimlayer with specified aim idle animation
		animation[ a_weaponAnims.m_aimIdle.m_animClip.name ].layer = (int)ANIMATION_PRIORITY.AIM_IDLE;
		animation[ a_weaponAnims.m_aimIdle.m_animClip.name ].AddMixingTransform( m_weaponAnimMixingTransform );
		animation[ a_weaponAnims.m_aimIdle.m_animClip.name ].blendMode = AnimationBlendMode.Blend;
		animation[ a_weaponAnims.m_aimIdle.m_animClip.name ].wrapMode = WrapMode.Loop;
			
		// Weapon shooting - replace hand transforms of shooting layer with specified animation
		animation[ a_weaponAnims.m_shoot.m_animClip.name ].layer = (int)ANIMATION_PRIORITY.SHOOT;
		animation[ a_weaponAnims.m_shoot.m_animClip.name ].AddMixingTransform( m_weaponAnimMixingTransform );
		// Shoot is additive, so it layers on top of the aim pose instead of replacing it.
		animation[ a_weaponAnims.m_shoot.m_animClip.name ].blendMode = AnimationBlendMode.Additive;
		animation[ a_weaponAnims.m_shoot.m_animClip.name ].wrapMode = WrapMode.Once;
		
		// Reloading - replace hand transforms of Aimlayer with specified reload animation
		if( a_weaponAnims.m_aimIdle.m_animClip != a_weaponAnims.m_reload.m_animClip ){ // Avoid reload anim reinitialization
			animation[ a_weaponAnims.m_reload.m_animClip.name ].layer = (int)ANIMATION_PRIORITY.RELOAD;
			animation[ a_weaponAnims.m_reload.m_animClip.name ].AddMixingTransform( m_weaponAnimMixingTransform );
			animation[ a_weaponAnims.m_reload.m_animClip.name ].blendMode = AnimationBlendMode.Blend;
			animation[ a_weaponAnims.m_reload.m_animClip.name ].wrapMode = WrapMode.Once;
		}
		a_weaponAnims.m_animationSetup = true;
	}
	
	///////////////////////////////
	// HELPER FUNCTIONS
	///////////////////////////////
	void OnFootStrike ()
	{
		// Left and right alternate on every strike, and each plays on its own source with random
		// pitch and volume for variety.
		switch( currentStep )
		{
		case Footstep.Left:
			m_footL.pitch = Random.Range(1f, 2f);
			m_footL.volume = Random.Range(0.6f, 1f);
			m_footL.PlayOneShot(m_footstepSoundL);
			currentStep = Footstep.Right;
			break;
		case Footstep.Right:
			m_footR.pitch = Random.Range(1f, 2f);
			m_footR.volume = Random.Range(0.6f, 1f);
			m_footR.PlayOneShot(m_footstepSoundR);
			currentStep = Footstep.Left;
			break;
		}
	}
	
	void ToggleHolstering()
	{
		// Ignored while either transition is running. A timer is armed only when the weapon
		// manager accepts the toggle.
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
	
	float CrossFadeUp(float weight, float fadeTime)
	{
		// Moves the weight by deltaTime / fadeTime, clamped to [0, 1]. With a fadeTime of 0.2, a
		// full fade takes 0.2 seconds.
		return Mathf.Clamp01(weight + Time.deltaTime / fadeTime);
	}
	
	float CrossFadeDown(float weight, float fadeTime)
	{
		return Mathf.Clamp01(weight - Time.deltaTime / fadeTime);
	}
	
	///////////////////////////////
	// PRIVATE VARIABLES
	///////////////////////////////
	float groundedWeight = 1f;
	float relaxedWeight = 1f;
	float crouchWeight;
	float aimWeight;
	float fireWeight;
	
	public float crossDownWeight = 0.1f;
	public float crossUpWeight = 0.2f;
	
	public float velocity;
	public float norm;
}
