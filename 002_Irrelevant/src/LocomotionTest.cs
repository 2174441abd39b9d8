/*
 * Each frame reads movement input and feeds it to a PlayerCharacterMotor with fixed run speed
 * limits. It then sets blend weights for the directional walk, strafe and idle clips from the
 * motor's velocity. Update runs the input, movement and animation steps in that order. Other
 * methods configure fire, reload, jump and weapon clips on their own layers and masks.
 */
using UnityEngine;


public class LocomotionTest : MonoBehaviour{
	
	private PlayerState _state;
	public GameObject radarObject;
	private InputManager m_inputManager;
	
	[HideInInspector]
	public WeaponName currentWeaponName;
	
	[HideInInspector]
	public Weapon m_currentWeapon;
	public WeaponAnimationSet m_currentWeaponAnims;
	public Transform m_weaponAnimMixingTransform;

	public LocomotionAnimationGroup animSet;

	public float runSpeed = 4.6f;
	public float runStrafeSpeed= 3.07f;
	public float walkSpeed = 1.22f;
	public float walkStrafeSpeed= 1.22f;
	public float crouchRunSpeed= 5f;
	public float crouchRunStrafeSpeed= 5f;
	public float crouchWalkSpeed= 1.8f;
	public float crouchWalkStrafeSpeed= 1.8f;
	
	private bool animsInitialized = false;
	[HideInInspector]
	public Vector3 moveDir;
	public float maxRotationSpeed = 540; //degrees/sec
	
	
	public float firingDelay;
	public float firingTimer;
	
	public float idleTimer = 0.0f;

	float animTimer = 0.2f;

	public float holsteringTimer = 0.0f;
	public float unholsteringTimer = 0.0f;
	
	bool _useIK = false;
	
	private 	bool isFireButtonPressed;
	
	bool inputJump;
	bool inAir;

	public float frontWeight;
	public float backWeight;
	public float rightWeight;
	public float leftWeight;
	public float idleWeight;

	public float forwardMovement;
	public float sideMovement;

	private PlayerCharacterMotor m_motor;

	public PlayerState playerState{
		get{return _state;}
	}
	
	
	/// <summary>
	/// setupLocoAnims needs animSet assigned, with its clips present on this Animation component.
	/// The motor must sit on the same GameObject, or the update steps fail on a null m_motor.
	/// </summary>
	void Start () {
		this.setupLocoAnims();
		m_motor =  this.GetComponent<PlayerCharacterMotor>();
	}
	
	void Update () {
		this.OnInputUpdate();
		this.OnMovementUpdate();
		this.OnAnimationUpdate();
	}
	
	void OnInputUpdate(){

		bool fire = Input.GetButton("Fire1");
	}
	
    void OnMovementUpdate(){

		this.moveDir = new Vector3(Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));
		// Only vectors longer than 1 are normalized. Full diagonal input (1,0,1) becomes about
		// (0.71,0,0.71), while half-tilted input keeps its smaller magnitude.
		if (moveDir.sqrMagnitude > 1) moveDir = moveDir.normalized;
		
		this.inputJump = Input.GetButton("Jump");

		// Forward and backward limits both follow runSpeed, and sideways follows runStrafeSpeed.
		// They are rewritten every frame, so inspector changes apply at once.
		m_motor.movement.maxForwardSpeed = this.runSpeed;
		m_motor.movement.maxBackwardsSpeed = m_motor.movement.maxForwardSpeed;
		m_motor.movement.maxSidewaysSpeed = this.runStrafeSpeed;
		m_motor.inputMoveDirection = moveDir;

		
		// Any non-zero input clears idleTimer.
		if(moveDir != Vector3.zero)
			idleTimer = 0.0f;
		
		this.inAir = !this.m_motor.grounded;
		
    }
    void OnAnimationUpdate(){

		Debug.Log("Movement : "+m_motor.movement.velocity);

		// Velocity is normalized, so the weights depend on direction only, not speed. A stopped
		// motor normalizes to zero, which gives idle weight 1.
		Vector3 playerMovement = m_motor.movement.velocity;
		float magnitude = m_motor.movement.velocity.magnitude;
		playerMovement.Normalize();

		// Projection is on world forward and right, not the character's own axes. For velocity
		// (3,0,4) the unit vector is (0.6,0,0.8), giving front 0.8, right 0.6, back and left 0,
		// and idle clamp01(1 - 1.4) = 0. Vertical speed is part of the unit vector, so falling
		// straight down at (0,-5,0) gives idle 1.
		forwardMovement = Vector3.Project(playerMovement, Vector3.forward).z;

		if(forwardMovement > 0){
			this.frontWeight = forwardMovement;
			this.backWeight = 0.0f;;
		}else{
			this.frontWeight = 0.0f;
			this.backWeight = Mathf.Abs(forwardMovement);
		}
		
		sideMovement = Vector3.Project(playerMovement, Vector3.right).x;

		if(sideMovement > 0){
			this.rightWeight = sideMovement;
			this.leftWeight = 0.0f;
		}else{
			this.rightWeight = 0.0f;
			this.leftWeight = Mathf.Abs(sideMovement);
		}

		// Idle fades against horizontal motion in any direction, so any walk or strafe removes the
		// idle weight.
		this.idleWeight = Mathf.Clamp01(1.0f - (Mathf.Abs(forwardMovement) + Mathf.Abs(sideMovement)));

		base.animation[this.animSet.walkF.name].weight = this.frontWeight;
		base.animation[this.animSet.walkB.name].weight = this.backWeight;
		// The strafe weights are applied directly: rightWeight drives strafeR and leftWeight drives
		// strafeL.
		base.animation[this.animSet.strafeL.name].weight = this.leftWeight;
		base.animation[this.animSet.strafeR.name].weight = this.rightWeight;
		base.animation[this.animSet.idle.name].weight = this.idleWeight;
		
    }

	/// <summary>
	/// Moves a weight toward 1 by deltaTime/fadeTime and clamps it. With fadeTime 0.25 and 0.02 s
	/// frames, it rises 0.08 per frame, about 13 frames from 0 to 1.
	/// </summary>
	private float CrossFadeUp(float weight, float fadeTime){
		return Mathf.Clamp01(weight + Time.deltaTime / fadeTime);

	}

	/// <summary>
	/// Takes the same step as CrossFadeUp, but toward 0, clamped at 0.
	/// </summary>
	private float CrossFadeDown(float weight, float fadeTime){
		return Mathf.Clamp01(weight - Time.deltaTime / fadeTime);
	}

		
		#region Animation
		
		void SetupAnimations () {
		
		// The Fire state is built once from the Don_GunShoot_2 clip under a new name, and the null
		// check stops a repeat call from adding it again. Mixing limits it to the Spine1 subtree,
		// and Additive lays it over the layers beneath.
		if(base.animation["Fire"] == null){
			base.animation.AddClip(base.animation["Don_GunShoot_2"].clip, "Fire");
			base.animation["Fire"].AddMixingTransform(base.transform.Find ("Main_J/Root/Spine1"));
			base.animation["Fire"].blendMode = AnimationBlendMode.Additive;
			base.animation["Fire"].wrapMode = WrapMode.Once;
			base.animation["Fire"].layer = 112;
			
			base.animation["Fire"].time = 0.0f;
			base.animation["Fire"].speed = 1.0f;
		}

		// FireCrouch keeps the default blend mode, covers only Spine2 and below, and shares layer
		// 112 with Fire.
		if(base.animation["FireCrouch"] == null){
			base.animation.AddClip(base.animation["Don_Crouch_Gun_Shoot"].clip, "FireCrouch");
			base.animation["FireCrouch"].AddMixingTransform(base.transform.Find ("Main_J/Root/Spine1/Spine2"));
			base.animation["FireCrouch"].wrapMode = WrapMode.Once;
			base.animation["FireCrouch"].layer = 112;
			
			base.animation["FireCrouch"].time = 0.0f;
			base.animation["FireCrouch"].speed = 1.0f;
		}
		
		
		
		// Reload sits on layer 114, above both fire states on 112.
		base.animation["Don_GunReload"].AddMixingTransform(base.transform.Find ("Main_J/Root/Spine1/Spine2"));
		base.animation["Don_GunReload"].wrapMode = WrapMode.Once;
		base.animation["Don_GunReload"].layer = 114;
		base.animation["Don_GunReload"].time = 0.0f;
		base.animation["Don_GunReload"].speed = 1.0f;
		
		// Jump states are enabled at weight 0 and speed 0, so they stay parked on one frame until
		// their weight and speed are raised. SyncLayer keeps the layer 2 states aligned in time.
		base.animation["Don_Long_Jump"].layer = 2;
		base.animation["Don_Long_Jump"].weight = 0.0f;
		base.animation["Don_Long_Jump"].speed = 0.0f;
		base.animation["Don_Long_Jump"].enabled = true;
			
		base.animation["Don_Normal_Jump"].layer = 2;
		base.animation["Don_Normal_Jump"].weight = 0.0f;
		base.animation["Don_Normal_Jump"].speed = 0.0f;
		base.animation["Don_Normal_Jump"].enabled = true;
			
		base.animation.SyncLayer(2);
			
		this.animsInitialized = true;			
		}
		
		/// <summary>
		/// Layers come from ANIMATION_PRIORITY. Aim idle loops and blends, and the shot plays once
		/// additively; both are masked to m_weaponAnimMixingTransform.
		/// </summary>
		void setupWeaponAnims(WeaponAnimationSet a_weaponAnims){
			if(a_weaponAnims == null)
				return;

			base.animation[a_weaponAnims.m_aimIdle.m_animClip.name].layer = (int)ANIMATION_PRIORITY.AIM_IDLE;
			base.animation[a_weaponAnims.m_aimIdle.m_animClip.name].AddMixingTransform(m_weaponAnimMixingTransform);					  
			base.animation[a_weaponAnims.m_aimIdle.m_animClip.name].blendMode = AnimationBlendMode.Blend;
			base.animation[a_weaponAnims.m_aimIdle.m_animClip.name].wrapMode = WrapMode.Loop;

			base.animation[a_weaponAnims.m_shoot.m_animClip.name].layer = (int)ANIMATION_PRIORITY.SHOOT;
			base.animation[a_weaponAnims.m_shoot.m_animClip.name].AddMixingTransform(m_weaponAnimMixingTransform);
			base.animation[a_weaponAnims.m_shoot.m_animClip.name].blendMode = AnimationBlendMode.Additive;
			base.animation[a_weaponAnims.m_shoot.m_animClip.name].wrapMode = WrapMode.Once;
			
			// When the set reuses the aim-idle clip for reload, reload setup is skipped, so the
			// looping aim settings on that shared state are not overwritten.
			if(a_weaponAnims.m_aimIdle.m_animClip != a_weaponAnims.m_reload.m_animClip){
				base.animation[a_weaponAnims.m_reload.m_animClip.name].layer = (int)ANIMATION_PRIORITY.RELOAD;
				base.animation[a_weaponAnims.m_reload.m_animClip.name].AddMixingTransform(m_weaponAnimMixingTransform);
				base.animation[a_weaponAnims.m_reload.m_animClip.name].blendMode = AnimationBlendMode.Blend;
				base.animation[a_weaponAnims.m_reload.m_animClip.name].wrapMode = WrapMode.Once;
			}

			a_weaponAnims.m_animationSetup = true;

		}

		/// <summary>
		/// All nine locomotion clips loop on layer 1 and are enabled at time 0. OnAnimationUpdate
		/// writes the weights for idle, the two walks and the two walking strafes.
		/// </summary>
		void setupLocoAnims(){

			this.setupAnim(this.animSet.idle);
			
			this.setupAnim(this.animSet.walkF);
			this.setupAnim(this.animSet.runF);
			this.setupAnim(this.animSet.walkB);
			this.setupAnim(this.animSet.runB);
			this.setupAnim(this.animSet.strafeL);
			this.setupAnim(this.animSet.strafeRunL);
			this.setupAnim(this.animSet.strafeR);
			this.setupAnim(this.animSet.strafeRunR);

		}
		void setupAnim(AnimationClip clip){

			// Null slots are skipped. A non-null clip must exist on this Animation component,
			// since its state is looked up by name.
			if(clip != null){
				Debug.Log("Set clip "+clip.name);
				AnimationState animstate = base.animation[clip.name];
				animstate.wrapMode = WrapMode.Loop;
				animstate.layer = 1;
				animstate.enabled = true;
				animstate.time = 0.0f;
			}
		}
		
		#endregion

}
