/*
 * Drives the player during beam walking and is the provider the beam-walk cameras cast to. Each
 * frame the input hook turns Fire1 into fire, aim and firing flags with countdown timers in the
 * PlayerState shared through TPSController. The movement hook pushes stick input into the motor
 * and turns the body toward the camera-set targetYRotation, and the animation hook picks
 * locomotion, jump and weapon clips from those flags. Initialize must run before the hooks,
 * because it fetches the state, input manager and tracker they use, and it re-equips the weapon
 * the state holds.
 */
using UnityEngine;

public class BeamWalkProvider : PlayerProvider
{

	#region Variables

	/// <summary>
	/// Not exposed to the Inspector; scaled by stick tilt to give the motor's forward and backward
	/// limit.
	/// </summary>
	float runSpeed = 4.6f;
	float runStrafeSpeed = 3.07f;
	float walkSpeed = 1.22f;
	float walkStrafeSpeed = 1.22f;
	private PlayerState _state;
	public float maxRotationSpeed = 540;

	private AlignmentTracker tr;

	private float animTimer = 0.2f;

    //Weapons
    [HideInInspector]
    public WeaponName currentWeaponName;
    [HideInInspector]
    public Weapon m_currentWeapon;
    Weapon newWeapon;
    private WeaponAnimationSet m_currentWeaponAnims;

    //Timers
    public float firingDelay = 0f;
    /// <summary>
    /// Fire1 must be held 0.3 s before aim turns on; aimingTimer restarts from this value on
    /// release.
    /// </summary>
    public float aimDelay = 0.3f;

    public float firingTimer = 0f;
    /// <summary>
    /// Grows every frame and is zeroed by firing or movement.
    /// </summary>
    public float idleTimer = 1.0f;

    /// <summary>
    /// Footstep progress; a step plays each time it reaches 1.
    /// </summary>
    public float moveTimer = 0f;
    public float aimingTimer = 0f;
    public float holsteringTimer = 0f;
    public float unholsteringTimer = 0f;

    //Animation Timers
    public float GunGroupWeight = 1f;
    public float NoGunGroupWeight = 1f;

    //Animation
    private bool animsInitialized = false;
    [HideInInspector]
    public Vector3 moveDir = Vector3.zero;   

    bool _useIK = false;

    public bool useIK { get; set; }  

    //toggle aiming
    bool prevToggle;
    public bool Toggle;   

    float jumpAnimStretch = 5f;

    //footstep
    public AudioClip m_footstepSoundL;
    public AudioClip m_footstepSoundR;

    public AudioClip m_footstepSoundWoodL;
    public AudioClip m_footstepSoundWoodR;

    public bool m_enableFootstepSound;

    public AudioSource m_footL;
    public AudioSource m_footR;

    Footstep currentStep;
    /// <summary>
    /// Last collider tag hit by the controller; a "wood" value switches the footstep clips.
    /// </summary>
    string collisionTag = string.Empty;

    //animations
    public LocomotionAnimationGroup animSet;

    public AnimationClip m_standJumpAnim;
    public AnimationClip m_runJumpAnim;

    float groundedWeight = 1f;

    public float crossDownWeight = .1f;
    public float crossUpWeight = .2f;
    float crouchWeight;
    float aimWeight;
    float fireWeight;

    float relaxedWeight = 1f;

    

    public PlayerState playerState { get { return _state; } }

    public float velocity;
    public float norm;

    /// <summary>
    /// Speed giving one step per second; at speed 3 with factor 2, steps come 1.5 times a second.
    /// </summary>
    public float m_footstepsVelocityFactor = 2f;
	
	#endregion

	#region PlayerProvider Methods

	public override void Initialize(PlayerController a_player, CameraController a_camera)
	{
		base.Initialize(a_player, a_camera);

		// Guarded so the jump clip layers are configured only on the first Initialize.
		if (!animsInitialized)
			SetupAnimations();

		animSet.setupLocoAnims(this.gameObject);

		_state = TPSController._state;

        _state.m_headLookController.effect = 1;

        // The weapon recorded in the shared state is switched to again, so the character keeps it
        // in this mode.
        if (_state.m_currentWeapon != null)
        {
            newWeapon = _state.m_currentWeapon;
            _state.m_weaponManager.SwitchWeapon(newWeapon, false);
        }

		m_inputManager = GameManager.inputManager;

		tr = GetComponent<AlignmentTracker>();
	}

	public override void DeInitialize()
	{
		base.DeInitialize();

        _state.m_headLookController.effect = 0;

		// Stops every clip on the component, so nothing started here keeps playing after
		// hand-over.
		animation.Stop();
        Util.Assert("Base player deinit");
	}


    /// <summary>
    /// Fire sets at once when allowed, aim follows after aimDelay, and firing after the weapon's
    /// own firingDelay.
    /// </summary>
    public override void OnInputUpdate()
    {
        bool m_aimInput = m_inputManager.getButton(GameButton.Fire1);

        float deltaTime = Time.deltaTime;

        if (!_state.m_weaponManager.isGunHolstered)
        {
            // Besides a drawn gun, firing needs FreeToShoot and no death, airborne, holstering,
            // unholstering or hurt state.
            _state.fire = m_aimInput && _state.m_weaponManager.m_currentWeapon.FreeToShoot && !_state.dead && !_state.inAir && !_state.holstering && !_state.unholstering && !_state.hurt;

            if (m_aimInput)
                aimingTimer -= deltaTime;
            else
                aimingTimer = aimDelay;
        }
        else
        {
            _state.fire = false;

            // A holstered gun skips the aim delay: aim is true from the first frame Fire1 is held.
            aimingTimer = 0f;
        }

        idleTimer += deltaTime;

        //firingTimer
        if (_state.fire)
        {
            firingTimer -= deltaTime;

            idleTimer = 0f;
        }
        else if (m_currentWeapon != null)
        {
            // Held at the weapon's delay while not firing, so each new press waits the full delay;
            // m_currentWeapon is still last frame's value here.
            firingTimer = m_currentWeapon.firingDelay;
        }
        else
        {
            firingTimer = 0f;
        }

        //holsteringTimer
        if (_state.holstering)
        {
            // Counts down the transition started in ToggleHolstering and clears the flag at zero.
            holsteringTimer -= deltaTime;

            if (holsteringTimer <= 0f)
                _state.holstering = false;
        }


        //unholsteringTimer
        if (_state.unholstering)
        {
            unholsteringTimer -= deltaTime;

            if (unholsteringTimer <= 0f)
                _state.unholstering = false;
        }



        //determine this after everything..
        _state.aim = aimingTimer <= 0f && m_aimInput;
        _state.firing = firingTimer <= 0f && _state.fire;


        if (!_state.m_weaponManager.isGunHolstered)
        {
            m_currentWeapon = _state.m_weaponManager.m_currentWeapon;
            // The weapon fires from the firing flag, and its reload state is copied back for
            // animation.
            m_currentWeapon.fire = _state.firing;

            _state.reloading = m_currentWeapon.reloading;

            // Acts on release, so one hold switches weapons once.
            if (m_inputManager.getButtonUp(GameButton.WeaponToggle))
            {
                _state.m_weaponManager.ToggleWeapon();
            }

        }
        else
        {
            m_currentWeapon = null;
        }



        // OR-ing adds crouch on death without clearing a crouch set elsewhere.
        _state.crouch |= _state.dead;


    }


    public override void OnMovementUpdate()
    {
        _state.m_motor.canControl = true;

        if (!_state.dead && !_state.hurt)
        {       
            var m_movementImput = m_inputManager.getAxis(GameJoystick.Movement);
            moveDir = new Vector3(m_movementImput.x, 0, m_movementImput.y);
        }
        else
        {
            moveDir = Vector3.zero;
            _state.m_motor.canControl = false;
        }      

        // Stick vectors longer than 1 are normalized; partial tilts keep their length, so speed
        // stays analog.
        if (moveDir.sqrMagnitude > 1)
            moveDir = moveDir.normalized;
       

        // Converts from local to world space, so forward input follows the character's facing.
        moveDir = transform.TransformDirection(moveDir);
        _state.m_motor.inputMoveDirection = moveDir;
       
        _state.m_motor.inputJump = m_inputManager.getButton(GameButton.Jump);

        Vector3 tempDir = moveDir;

        float mag = tempDir.magnitude;

        // Example: a full tilt gives 4.6 forward and backward and 3.07 sideways; a quarter tilt
        // gives 1.15 and about 0.77.
        _state.m_motor.movement.maxForwardSpeed = runSpeed * mag;
        _state.m_motor.movement.maxBackwardsSpeed = _state.m_motor.movement.maxForwardSpeed;
        _state.m_motor.movement.maxSidewaysSpeed = runStrafeSpeed * mag;
        
        if (moveDir != Vector3.zero)
            idleTimer = 0f;

        _state.inAir = !_state.m_motor.grounded;

        // Wraps the yaw gap into -180..180. Example: current 10 and target 350 give 340, which
        // becomes -20, a short left turn.
        float rotation = _state.m_playerTransform.localRotation.eulerAngles.y;
        float rotDiff = _state.targetYRotation - rotation;
        rotDiff = Mathf.Repeat(rotDiff, 360F);

        if (rotDiff > 180)
            rotDiff -= 360;

        Vector3 euler = _state.m_playerTransform.localRotation.eulerAngles;
        // The turn per frame is limited to maxRotationSpeed times deltaTime, 9 degrees at 540 and
        // 60 fps.
        euler.y = Mathf.MoveTowards(rotation, rotation + rotDiff, Time.deltaTime * maxRotationSpeed);

        _state.m_playerTransform.localRotation = Quaternion.Euler(euler);

        if (m_enableFootstepSound)
        {
            handleFootsteps();
        }
    }


    /// <summary>
    /// Locomotion runs first from smoothed velocity, then jump and weapon clips are issued from
    /// this frame's flags.
    /// </summary>
    public override void OnAnimationUpdate()
    {   
        animSet.handleLocoAnims(tr.velocitySmoothed);

        //Init animation group
        if (m_currentWeapon != null)
        {
            // Only MixingTransform weapons provide a clip set, which is configured on this
            // component once.
            if (m_currentWeapon.animationType == WeaponAnimationType.MixingTransform)
            {
                m_currentWeaponAnims = m_currentWeapon.weaponAnims;
                if (!m_currentWeaponAnims.m_animationSetup)
                    m_currentWeaponAnims.setupAnimations(animation);
            }
        }
        else
        {
            // Once the gun is put away, the previous set's aim idle is stopped and the set is
            // dropped.
            if (m_currentWeaponAnims != null)
                animation.Stop(m_currentWeaponAnims.m_aimIdle.m_animClip.name);

            m_currentWeaponAnims = null;
        }

        // True only when velocity has a positive component along the facing; sideways or backward
        // motion picks the standing jump.
        bool runJump = Mathf.Clamp01(Vector3.Dot(_state.m_motor.movement.velocity, transform.forward) / 2) > 0f;

        if (_state.inAir)
        {
            if (runJump)
                animation.CrossFade(m_runJumpAnim.name, 0.3f);
            else
                animation.CrossFade(m_standJumpAnim.name, 0.3f);
        }

        velocity = _state.m_motor.movement.velocity.y;

        if (m_currentWeaponAnims != null)
            animation.Play(m_currentWeaponAnims.m_aimIdle.m_animClip.name);

        if (_state.reloading && m_currentWeaponAnims !=null)
            animation.CrossFade(m_currentWeaponAnims.m_reload.m_animClip.name, 0.1f);

        if (_state.fire && m_currentWeaponAnims != null && m_currentWeapon != null)
        {
            // Rewinding first makes the shot start over on every frame that fire stays set.
            animation[m_currentWeaponAnims.m_shoot.m_animClip.name].time = 0;
            animation.CrossFade(m_currentWeaponAnims.m_shoot.m_animClip.name, 0.1f);
        }
    }

    /// <summary>
    /// Hands each animation state's name and weight to Util.Assert.
    /// </summary>
    public void RenderAnimationStates()
    {
        int count = 0;
        foreach (AnimationState state in animation)
        {
            Util.Assert(state.name + " - " + state.weight);
        }
    }

    /// <summary>
    /// Unity message raised when the CharacterController hits a collider while moving.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        collisionTag = hit.gameObject.tag;
    }

    /// <summary>
    /// Example: smoothed speed 2 and factor 2 add deltaTime per frame, so one step per second.
    /// Airborne frames reset the progress.
    /// </summary>
    void handleFootsteps()
    {
        float vel = tr.velocitySmoothed.magnitude;

        bool moveStep = false;

        if (vel >= 0.0f && !_state.inAir)
        {
            moveTimer += Time.deltaTime * (vel / m_footstepsVelocityFactor);

            if (moveTimer >= 1.0f)
            {
                moveStep = true;
                moveTimer = 0;
            }
        }
        else moveTimer = 0;

        if (moveStep)
        {
            AudioClip cL = m_footstepSoundL;
            AudioClip cR = m_footstepSoundR;

            // Wood clips apply only when the only contact is below and the last tag was "wood".
            if (_state.m_motor.movement.collisionFlags == CollisionFlags.Below)
                if (collisionTag == "wood")
                {
                    cL = m_footstepSoundWoodL;
                    cR = m_footstepSoundWoodR;
                }
            
            // Feet alternate, each step with random pitch 1..2 and volume 0.6..1.
            switch (currentStep)
            {
                case Footstep.Left:
                    m_footL.pitch = Random.Range(1f, 2f);
                    m_footL.volume = Random.Range(0.6f, 1f);
                    m_footL.PlayOneShot(cL);
                    currentStep = Footstep.Right;
                    break;

                case Footstep.Right:
                    m_footR.pitch = Random.Range(1f, 2f);
                    m_footR.volume = Random.Range(0.6f, 1f);
                    m_footR.PlayOneShot(cR);
                    currentStep = Footstep.Left;
                    break;
            }
        }

        // Speeds of 2.1 or more broadcast the position every frame, whether or not a step played.
        if (vel >= 2.1f)
            Messenger<Vector3>.Invoke("MayAlertAI", transform.position);//Global noise vector
    }

    /// <summary>
    /// Does nothing mid-transition; starts the timer only when the weapon manager accepts the
    /// request.
    /// </summary>
    void ToggleHolstering()
    {
        if (!_state.holstering && !_state.unholstering)
        {
            if (_state.m_weaponManager.isGunHolstered)
            {
                if (_state.m_weaponManager.ToggleHolstering(false))
                {
                    unholsteringTimer = _state.m_weaponManager.currentUnholsteringTime;
                    _state.unholstering = true;
                }
            }
            else
                if (_state.m_weaponManager.ToggleHolstering(true))
                {
                    holsteringTimer = _state.m_weaponManager.currentHolsteringTime;
                    _state.holstering = true;
                }
        }
    }


    #endregion


    /// <summary>
    /// Layer 200 places the jump clips above the others. ClampForever holds the last frame once a
    /// jump clip ends, and SyncLayer keeps that layer's clips in step.
    /// </summary>
    void SetupAnimations()
    {
        animation[m_standJumpAnim.name].layer = 200;
        animation[m_standJumpAnim.name].wrapMode = WrapMode.ClampForever;


        animation[m_runJumpAnim.name].layer = 200;
        animation[m_runJumpAnim.name].wrapMode = WrapMode.ClampForever;
        animation.SyncLayer(200);


        animsInitialized = true;
    }  
}
