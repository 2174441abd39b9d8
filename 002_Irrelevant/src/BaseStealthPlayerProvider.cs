/*
 * Drives the player character through three per-frame hooks: input, movement and animation.
 * OnInputUpdate turns the Fire1 button into fire, aim and firing flags using countdown timers, and
 * writes them into the PlayerState shared through TPSController. Movement and camera code read
 * that same PlayerState. OnMovementUpdate feeds the character motor from the movement stick,
 * scales its speed limits by stick tilt, and turns the body toward the state's targetYRotation.
 * OnAnimationUpdate then picks locomotion, jump and weapon clips from those flags. Initialize must
 * run first, because it fetches the state, input manager and tracker that every hook dereferences.
 */
using UnityEngine;

public class BaseStealthPlayerProvider : PlayerProvider
{
	#region Variables

	/// <summary>
	/// Speed limit at full stick tilt; OnMovementUpdate multiplies it by the input magnitude each
	/// frame.
	/// </summary>
	public float runSpeed = 4.6f;
	public float runStrafeSpeed = 3.07f;
	public float walkSpeed = 1.22f;
	public float walkStrafeSpeed = 1.22f;
	private PlayerState _state;
	/// <summary>
	/// Degrees per second; caps how fast the body turns toward targetYRotation.
	/// </summary>
	public float maxRotationSpeed = 540;

	/// <summary>
	/// Supplies the smoothed velocity used for locomotion blending and footstep pacing.
	/// </summary>
	private AlignmentTracker tr;

	private float animTimer = 0.2f;


    //Weapons
    [HideInInspector]
    public WeaponName currentWeaponName;
    [HideInInspector]
    public Weapon m_currentWeapon;
    private WeaponAnimationSet m_currentWeaponAnims;

    //Timers
    public float firingDelay = 0f;
    /// <summary>
    /// Seconds Fire1 must be held before aim becomes true; aimingTimer is reset to this whenever
    /// the button is up.
    /// </summary>
    public float aimDelay;

    /// <summary>
    /// Counts down while fire is set; firing only becomes true once it reaches zero.
    /// </summary>
    public float firingTimer = 0f;
    public float idleTimer;

    /// <summary>
    /// Footstep progress; a step sound plays each time it reaches 1, then it restarts from 0.
    /// </summary>
    public float moveTimer = 0f;
    public float aimingTimer = 0f;
    public float holsteringTimer = 0f;
    public float unholsteringTimer = 0f;

    //Animation Timers
    public float GunGroupWeight = 1f;
    public float NoGunGroupWeight;

    //Animation
    private bool animsInitialized = false;
    [HideInInspector]
    public Vector3 moveDir = Vector3.zero;   

    bool _useIK = false;

    //toggle aiming
    bool prevToggle;
    public bool Toggle;   

    public float jumpAnimStretch = 5f;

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
    /// Tag of the last collider the character controller touched; handleFootsteps compares it with
    /// "wood".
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
    /// Smoothed speed that yields one step per second; at speed 4 with factor 2, steps come twice a
    /// second.
    /// </summary>
    public float m_footstepsVelocityFactor = 2f;
	
	#endregion



	#region PlayerProvider Methods

	/// <summary>
	/// Base setup comes first; the jump clip setup is guarded so repeated Initialize calls
	/// configure the layers only once.
	/// </summary>
	public override void Initialize(PlayerController a_player, CameraController a_camera)
	{
		base.Initialize(a_player, a_camera);

		if (!animsInitialized)
			SetupAnimations();

		animSet.setupLocoAnims(this.gameObject);

		// The state object is shared, so every flag written below is also seen by the camera
		// providers.
		_state = TPSController._state;

        // Enables head look while this provider is active; DeInitialize sets it back to 0.
        _state.m_headLookController.effect = 1;

		m_inputManager = GameManager.inputManager;

		tr = GetComponent<AlignmentTracker>();
	}

	public override void DeInitialize()
	{
		base.DeInitialize();

        _state.m_headLookController.effect = 0;

		// Stops every clip on the component, so no weapon or jump clip keeps playing after control
		// moves on.
		animation.Stop();
        TELSALIA.Utilities.Assert("Base player deinit");
	}


    /// <summary>
    /// Fire1 serves both aiming and firing. When allowed, fire is set at once, aim only after
    /// aimDelay, and firing only after the weapon's firingDelay.
    /// </summary>
    public override void OnInputUpdate()
    {
        bool m_aimInput = m_inputManager.getButton(GameButton.Fire1);

        float deltaTime = Time.deltaTime;

        // With a gun drawn, fire needs the weapon's FreeToShoot and a character that is not dead,
        // airborne, holstering, unholstering or hurt.
        if (!_state.m_weaponManager.isGunHolstered)
        {
            _state.fire = m_aimInput && _state.m_weaponManager.m_currentWeapon.FreeToShoot && !_state.dead && !_state.inAir && !_state.holstering && !_state.unholstering && !_state.hurt;

            if (m_aimInput)
                aimingTimer -= deltaTime;
            else
                aimingTimer = aimDelay;
        }
        else
        {
            _state.fire = false;

            // With the gun holstered, a zero timer makes aim true on the first frame Fire1 is
            // held, with no delay.
            aimingTimer = 0f;
        }

        // Grows every frame and is zeroed by firing here or by stick movement in OnMovementUpdate.
        idleTimer += deltaTime;

        //firingTimer
        if (_state.fire)
        {
            firingTimer -= deltaTime;

            idleTimer = 0f;
        }
        else if (m_currentWeapon != null)
        {
            // While not firing, the timer is held at the weapon's delay, so each new press waits
            // the full delay; m_currentWeapon still holds last frame's weapon here.
            firingTimer = m_currentWeapon.firingDelay;
        }
        else
        {
            firingTimer = 0f;
        }

        //holsteringTimer
        if (_state.holstering)
        {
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
            // Passes the firing decision to the weapon and reads its reload state back for the
            // animation hook.
            m_currentWeapon.fire = _state.firing;

            _state.reloading = m_currentWeapon.reloading;

            // The weapon switches on button release, so holding the button switches only once.
            if (m_inputManager.getButtonUp(GameButton.WeaponToggle))
            {
                _state.m_weaponManager.ToggleWeapon();
            }

        }
        else
        {
            m_currentWeapon = null;
        }



        // Death forces crouch; OR-ing never clears a crouch set elsewhere.
        _state.crouch |= _state.dead;


    }


    /// <summary>
    /// Control is re-enabled every frame and only withdrawn while dead or hurt, when the stick is
    /// also ignored.
    /// </summary>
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

        // Only lengths above 1 are normalized: a diagonal (1,1) becomes length 1, while a half
        // tilt keeps its 0.5.
        if (moveDir.sqrMagnitude > 1)
            moveDir = moveDir.normalized;
       

        // Converts from the character's local space, so pushing forward moves along its current
        // facing.
        moveDir = transform.TransformDirection(moveDir);
        _state.m_motor.inputMoveDirection = moveDir;
       
        _state.m_motor.inputJump = m_inputManager.getButton(GameButton.Jump);

        Vector3 tempDir = moveDir;

        float mag = tempDir.magnitude;

        // Example: a half tilt gives a forward and backward limit of 2.3 and a sideways limit of
        // about 1.54.
        _state.m_motor.movement.maxForwardSpeed = runSpeed * mag;
        _state.m_motor.movement.maxBackwardsSpeed = _state.m_motor.movement.maxForwardSpeed;
        _state.m_motor.movement.maxSidewaysSpeed = runStrafeSpeed * mag;
        
        if (moveDir != Vector3.zero)
            idleTimer = 0f;

        _state.inAir = !_state.m_motor.grounded;

        // The yaw difference is wrapped into -180..180 to take the short way round. Example:
        // current 350 and target 10 give a difference of -340, wrapped to +20.
        float rotation = _state.m_playerTransform.localRotation.eulerAngles.y;
        float rotDiff = _state.targetYRotation - rotation;
        rotDiff = Mathf.Repeat(rotDiff, 360F);

        if (rotDiff > 180)
            rotDiff -= 360;

        Vector3 euler = _state.m_playerTransform.localRotation.eulerAngles;
        // Each frame the turn is capped at maxRotationSpeed times deltaTime; 540 at 60 fps allows
        // 9 degrees per frame.
        euler.y = Mathf.MoveTowards(rotation, rotation + rotDiff, Time.deltaTime * maxRotationSpeed);

        _state.m_playerTransform.localRotation = Quaternion.Euler(euler);

        if (m_enableFootstepSound)
        {
            handleFootsteps();
        }
    }


    /// <summary>
    /// Locomotion blending runs first; weapon and jump clips are then issued on top from the flags
    /// set in OnInputUpdate.
    /// </summary>
    public override void OnAnimationUpdate()
    {   
        animSet.handleLocoAnims(tr.velocitySmoothed);

        //Init animation group
        if (m_currentWeapon != null)
        {
            // Only MixingTransform weapons supply a clip set here; each set is configured on this
            // component once, guarded by its m_animationSetup flag.
            if (m_currentWeapon.animationType == WeaponAnimationType.MixingTransform)
            {
                m_currentWeaponAnims = m_currentWeapon.weaponAnims;
                if (!m_currentWeaponAnims.m_animationSetup)
                    m_currentWeaponAnims.setupAnimations(animation);
            }
        }
        else
        {
            // With no weapon out, the last set's aim idle is stopped and the set is forgotten.
            if (m_currentWeaponAnims != null)
                animation.Stop(m_currentWeaponAnims.m_aimIdle.m_animClip.name);

            m_currentWeaponAnims = null;
        }

        // Clamp01 of half the forward speed is positive exactly when velocity points along the
        // facing; moving backward clamps to 0 and picks the standing jump.
        bool runJump = Mathf.Clamp01(Vector3.Dot(_state.m_motor.movement.velocity, transform.forward) / 2) > 0f;

        if (_state.inAir)
        {
            if (runJump)
                animation.CrossFade(m_runJumpAnim.name, 0.3f);
            else
                animation.CrossFade(m_standJumpAnim.name, 0.3f);
        }

        // Exposes the motor's vertical speed.
        velocity = _state.m_motor.movement.velocity.y;

        if (m_currentWeaponAnims != null)
            animation.Play(m_currentWeaponAnims.m_aimIdle.m_animClip.name);

        if (_state.reloading && m_currentWeaponAnims !=null)
            animation.CrossFade(m_currentWeaponAnims.m_reload.m_animClip.name, 0.1f);

        // The clip is rewound before the crossfade, so the shot restarts from its beginning on
        // every frame that fire is set.
        if (_state.fire && m_currentWeaponAnims != null && m_currentWeapon != null)
        {
            animation[m_currentWeaponAnims.m_shoot.m_animClip.name].time = 0;
            animation.CrossFade(m_currentWeaponAnims.m_shoot.m_animClip.name, 0.1f);
        }
    }

    /// <summary>
    /// Passes each animation state's name and weight to GS.Utilities.Assert.
    /// </summary>
    public void RenderAnimationStates()
    {
        int count = 0;
        foreach (AnimationState state in animation)
        {
            TELSALIA.Utilities.Assert(state.name + " - " + state.weight);
        }
    }

    /// <summary>
    /// Unity sends this when the CharacterController hits a collider while moving.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        collisionTag = hit.gameObject.tag;
    }

    /// <summary>
    /// Example: smoothed speed 4, factor 2 and 1/60 s frames add 1/30 per frame, so one step every
    /// 30 frames. Being airborne resets the progress.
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

            // Wood clips are used only when the motor touches nothing but ground and the last hit
            // tag was "wood".
            if (_state.m_motor.movement.collisionFlags == CollisionFlags.Below)
                if (collisionTag == "wood")
                {
                    cL = m_footstepSoundWoodL;
                    cR = m_footstepSoundWoodR;
                }

            // Feet alternate; pitch is randomized in 1..2 and volume in 0.6..1 on each step.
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

        // At smoothed speeds of 2.1 or more, the position is broadcast every frame, independent of
        // the step timer and of being airborne.
        if (vel >= 2.1f)
            Messenger<Vector3>.Invoke("MayAlertAI", transform.position);//Global noise vector
    }

    /// <summary>
    /// Requests are ignored while a transition runs. A timer starts only if the weapon manager
    /// accepts the change, and OnInputUpdate then counts it down.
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
    /// Layer 200 puts the jump clips above the lower layers, and Once plays each clip a single
    /// time; SyncLayer keeps the clips on that layer in step.
    /// </summary>
    void SetupAnimations()
    {
        animation[m_standJumpAnim.name].layer = 200;
        animation[m_standJumpAnim.name].wrapMode = WrapMode.Once;


        animation[m_runJumpAnim.name].layer = 200;
        animation[m_runJumpAnim.name].wrapMode = WrapMode.Once;
        animation.SyncLayer(200);


        animsInitialized = true;
    }
}
