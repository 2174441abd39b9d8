/*
 * Drives a player character from keyboard and mouse input. Each frame it shows or hides the
 * cover-entry marker, then reads fire, aim, cover, peek, holster, crouch and run input, then turns
 * the axes into motor movement, jump and speed limits and turns the body toward targetYRotation.
 * Start subscribes to the cover user's events, and those handlers keep crouch, inCover and
 * enterexitCover in step with it; Update and GetUserInputs read those flags. The weapon manager's
 * current weapon is given the delayed firing flag each frame and reports reload state and name
 * back.
 */
using Irrelevant.Assets.CoverSystem.CoverUser;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces;
using UnityEngine;

public class PlayerController1 : MonoBehaviour {
		
	// Set this to the radar map prefab to use...
	public GameObject radarObject;	
	/// <summary>
	/// Read every frame in GetUserInputs. Its holstered flag gates firing, and while a gun is drawn
	/// its current weapon receives the firing flag and supplies reloading and the weapon name.
	/// </summary>
	public WeaponManager weaponManager;
	public float minCarDistance;
		
	/// <summary>
	/// Static, so one value is shared by every instance. While it is true, input movement is
	/// zeroed, motor control is switched off, fire and aim are blocked and crouch is forced on.
	/// </summary>
	public static bool dead = false;
	[HideInInspector]	
	public bool walk = false;
	[HideInInspector]	
	public bool crouch = false;
	[HideInInspector]
	public bool inAir = false;
	[HideInInspector]
	public bool fire = false;
	[HideInInspector]
	public bool aim = false;
	[HideInInspector]
	public bool reloading = false;
	[HideInInspector]
	public bool inCover = false;
    [HideInInspector]
    public bool enterexitCover = false;
	[HideInInspector]
	public string currentWeaponName;		
	[HideInInspector]
	public Weapon m_currentWeapon;
	[HideInInspector]
	public bool grounded;
	/// <summary>
	/// Yaw in degrees that Update turns the transform toward along the shorter way round, at most
	/// maxRotationSpeed degrees per second.
	/// </summary>
	public float targetYRotation;
	[HideInInspector]
	public bool holstering;
	[HideInInspector]
	public bool unholstering;
	
	Transform playerTransform;
	
	CharacterController controller;
	HeadLookController headLookController;
	PlayerCharacterMotor motor;
	
	/// <summary>
	/// True only once firingTimer has run out while fire is set. This value, not fire, is written
	/// to the weapon.
	/// </summary>
	bool firing = false;
	public float firingDelay;
	/// <summary>
	/// Counts down while aim or fire is held, and is reset to firingDelay on any frame with
	/// neither.
	/// </summary>
	float firingTimer = 0;	
	public float idleTimer = 0;
	public float holsteringTimer;
	public float unholsteringTimer;
	public Transform enemiesRef ;
	public Transform enemiesShootRef ;
	public static Transform enemiesReference ;
	public static Transform enemiesShootReference ;
	public float runSpeed = 4.6f;
	public float runStrafeSpeed = 3.07f;
	public float walkSpeed = 1.22f;
	public float walkStrafeSpeed = 1.22f;
	public float crouchRunSpeed = 5.0f;
	public float crouchRunStrafeSpeed = 5.0f;
	public float crouchWalkSpeed = 1.8f;
	public float crouchWalkStrafeSpeed = 1.8f;
	/// <summary>
	/// At 540 degrees per second and 60 frames per second, one frame turns the body at most 9
	/// degrees.
	/// </summary>
	public float maxRotationSpeed = 540.0f;	
	[HideInInspector]
	public Vector3 moveDir = Vector3.zero;

	bool _useIK = false;
	private CoverUser m_CoverUser;
    public GameObject CoverEntryHighlightingObjectPrefab;
    private GameObject highlightGameObjectInstance;
    private bool inCoverMovement;
	
	/// <summary>
	/// Copies the inspector references into static fields shared by all instances, but only when
	/// they are assigned, so a null reference leaves an earlier value in place.
	/// </summary>
	void Awake () {	
		if (enemiesRef != null)	{
			enemiesReference = enemiesRef ;	
		}
		
		if (enemiesShootRef != null) {
			enemiesShootReference = enemiesShootRef ;	
		}
	}
	/// <summary>
	/// Needs a CoverUser component on the same object; every cover handler is wired here, and only
	/// Start does this, so a component enabled later still relies on these subscriptions.
	/// </summary>
	void Start () {
		idleTimer = 0;
		playerTransform = transform;		
		walk = true;
		aim = false;
		reloading = false;
        controller = gameObject.GetComponent<CharacterController>();
        motor = gameObject.GetComponent<PlayerCharacterMotor>();

	    m_CoverUser = gameObject.GetComponent<CoverUser>();
	    m_CoverUser.OnEnteredCover += HandleM_CoverUserOnEnteredCover;
        m_CoverUser.OnEnteringCover += HandleM_CoverUserOnEnteringCover;
        m_CoverUser.OnExitedCover += HandleM_CoverUserOnExitedCover;
        m_CoverUser.OnMovingToCover += HandleM_CoverUserOnMovingToCover;
	    m_CoverUser.OnEndOfCoverReached += HandleM_CoverUserOnEndOfCoverReached;
        m_CoverUser.OnStartedMovingInCover += HandleM_CoverUserOnStartedMovingInCover;
	    m_CoverUser.OnStartedGlancingInCover += HandleM_CoverUserOnStartedGlancingInCover;
	    m_CoverUser.OnStoppedGlancingInCover += HandleM_CoverUserOnStoppedGlancingInCover;
        m_CoverUser.OnStartedToPopOutFromCover += HandleM_CoverUserOnStartedToPopOutFromCover;
        m_CoverUser.OnPoppedOutFromCover += HandleM_CoverUserOnPoppedOutFromCover;
        m_CoverUser.OnStartingMovingBackIntoCover += HandleM_CoverUserOnStartingMovingBackIntoCover;
        m_CoverUser.OnFinishedMovingBackIntoCover += HandleM_CoverUserOnFinishedMovingBackIntoCover;
        
	}

    private void HandleM_CoverUserOnFinishedMovingBackIntoCover(object sender, MovingBackToCoverArgs e)
    {
        TELSALIA.Utilities.Assert("Moved back to cover");
    }

    private void HandleM_CoverUserOnStartingMovingBackIntoCover(object sender, MovingBackToCoverArgs e)
    {
        TELSALIA.Utilities.Assert("Started to move back to cover");
    }

    private void HandleM_CoverUserOnStartedToPopOutFromCover(object sender, PoppingFromCoverEventArgs e)
    {
        TELSALIA.Utilities.Assert("Started to pop out of cover");
    }
    private void HandleM_CoverUserOnPoppedOutFromCover(object sender, PoppingFromCoverEventArgs e)
    {
        TELSALIA.Utilities.Assert("Popped out of cover");
        // Set on popping out and cleared when the end of the cover is reached.
        this.inCoverMovement = true;
    }

    private void HandleM_CoverUserOnStartedGlancingInCover(object sender, StartedGlancingInCoverArgs e)
    {
        TELSALIA.Utilities.Assert("Started glancing in cover");
    }
    private void HandleM_CoverUserOnStoppedGlancingInCover(object sender, object a)
    {
        TELSALIA.Utilities.Assert("Stopped glancing in cover");
    }

    private void HandleM_CoverUserOnStartedMovingInCover(object sender, MovingInCoverEventArgs e)
    {
        TELSALIA.Utilities.Assert("Started moving in cover");
    }

    private void HandleM_CoverUserOnEndOfCoverReached(object sender, MovingInCoverEventArgs e)
    {
        TELSALIA.Utilities.Assert("End of cover reached");
        this.inCoverMovement = false;
    }

    private void HandleM_CoverUserOnMovingToCover(object sender, OnMovingToCoverArgs e)
    {
        
    }

    private void HandleM_CoverUserOnExitedCover(object sender, System.EventArgs e)
    {
        this.inCover = false;
        // Clears the pending-request flag so a new cover press is accepted again.
        this.enterexitCover = false;
        
            
    }
    
    private void HandleM_CoverUserOnEnteringCover(object sender, CoverEntryEventArgs e)
    {
        // Full cover stands the player up and half cover crouches them; any other mode leaves
        // crouch unchanged.
        if (e.CoverMode == CoverMode.Full)
        {
            crouch = false;
        }
        else if (e.CoverMode == CoverMode.Half)
        {
            crouch = true;
        }
    }
    
    private void HandleM_CoverUserOnEnteredCover(object sender, CoverEntryEventArgs e)
	{
        TELSALIA.Utilities.Assert("Entered Cover");
        // Entering cover also clears the pending-request flag, which unlocks cover presses and,
        // together with inCover, decides whether jumping is possible.
        this.inCover = true;
        this.enterexitCover = false;

        
    
    }


    /// <summary>
    /// Re-fetches the head look controller on each enable; OnDisable uses this reference, so it
    /// depends on OnEnable having run first.
    /// </summary>
    void OnEnable () {
		if (radarObject != null)	{
			radarObject.SetActiveRecursively (true);	
		}
		moveDir = Vector3.zero;
		headLookController = gameObject.GetComponent<HeadLookController>();	
		headLookController.enabled = true;
		walk = true;
		aim = false;
		reloading = false;
    }
	/// <summary>
	/// Mirrors OnEnable: hides the radar, stops the head look and resets movement, walk, aim and
	/// reload flags.
	/// </summary>
	void OnDisable () {
		if (radarObject != null)	{
			radarObject.SetActiveRecursively (false);	
		}
		moveDir = Vector3.zero;
		headLookController.enabled = false;
		walk = true;
		aim = false;
		reloading = false;
	}
	/// <summary>
	/// Inputs are read before movement is built, so the walk flag set in GetUserInputs sees last
	/// frame's moveDir.
	/// </summary>
	void Update () {
        ShowCoverEntryObject();

		GetUserInputs ();		
		
		// Control is handed back every frame and taken away again below while dead.
		if (!motor.canControl) {
			motor.canControl = true;
		}
		
		if (! dead) {			
			moveDir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));		
		} else {		
			moveDir = Vector3.zero;
			motor.canControl = false;		
		}
	
        if (inCover)
        {
            // In cover, forward and back input is dropped and only sideways input is used, to
            // slide along the cover.
            moveDir.z = 0;
        }
        
	    // Normalizing only above length 1 keeps partial analog input: (1,0,1) has squared length 2
	    // and becomes about (0.707,0,0.707), while (0.5,0,0) is left alone.
	    if (moveDir.sqrMagnitude > 1)
	    {
	        moveDir = moveDir.normalized;
	    }

		if(!inCover)
		{
			motor.inputMoveDirection = transform.TransformDirection(moveDir);
		}
		else
		{
			m_CoverUser.MoveSidewaysInCover(moveDir.x);
		}
			
		// Jumping needs the button held while standing, out of cover and with no cover request
		// pending.
		motor.inputJump = Input.GetButton("Jump") && !crouch && !inCover && !enterexitCover;
		
		// Walk and crouch pick one of four limits: walk with crouch gives crouchWalkSpeed (1.8),
		// run without crouch gives runSpeed (4.6). Backward speed copies forward speed.
		motor.movement.maxForwardSpeed = walk ? (crouch ? crouchWalkSpeed : walkSpeed) : (crouch ? crouchRunSpeed : runSpeed);
		motor.movement.maxBackwardsSpeed = motor.movement.maxForwardSpeed;
		motor.movement.maxSidewaysSpeed = walk ? (crouch ? crouchWalkStrafeSpeed : walkStrafeSpeed) : (crouch ? crouchRunStrafeSpeed : runStrafeSpeed);

		if (moveDir != Vector3.zero) {
			idleTimer = 0;
		}
		inAir = !motor.grounded;
		
		float curYRotation = playerTransform.localRotation.eulerAngles.y;
		// Repeat maps the gap into 0 to 360 and values above 180 go negative, giving the shorter
		// turn: target 10 with current 350 gives 20, and target 350 with current 10 gives 340,
		// which becomes -20.
		float deltaYRotation = Mathf.Repeat((targetYRotation - curYRotation), 360.0f);
		if (deltaYRotation > 180.0f)
		{
			deltaYRotation -=  360.0f;
		}
		Vector3 newEuler = playerTransform.localRotation.eulerAngles;
		
		newEuler.y = Mathf.MoveTowards(curYRotation, curYRotation + deltaYRotation, Time.deltaTime * maxRotationSpeed);

        // In cover the body keeps its facing unless popped out, when the turn is applied as usual.
        if (!inCover)
            playerTransform.localRotation = Quaternion.Euler(newEuler);

        // Rotate while peeking out of cover
        if (m_CoverUser.CurrentlyPoppedOutOfCover)
        {
            playerTransform.localRotation = Quaternion.Euler(newEuler);
        }
		
	}
	
	/// <summary>
	/// Turns input into the controller's state flags; Update calls it once per frame before
	/// building movement.
	/// </summary>
	void GetUserInputs() {
				
		bool fireNow = Input.GetButton("Fire1");		
		if (! weaponManager.isGunHolstered) {
			// Fire is only possible with a gun drawn whose weapon reports freeToShoot, while
			// alive, grounded and not holstering or unholstering.
			fire = fireNow && weaponManager.m_currentWeapon.freeToShoot && !dead && !inAir && !holstering && !unholstering;
		} else {
			 fire = false;			
		}

		// Only a fresh press counts, and enterexitCover blocks further requests until the cover
		// user reports entry or exit.
		if (Input.GetButtonDown("Cover") && !inAir && !enterexitCover)
		{
            if (m_CoverUser.InCover)
            {
                m_CoverUser.ExitCover();
                enterexitCover = true;
            }
            else if (m_CoverUser.CanEnterCoverInFront)
            {
                m_CoverUser.EnterCoverInFront();
                enterexitCover = true;
            }
		}

        if (inCover)
        {
             // Peak out
            if (Input.GetKeyDown(KeyCode.Z))
            {
                // At either end of the cover's range Z pops out sideways in the current movement
                // direction. Elsewhere it pops up, but only from half cover, so in the middle of
                // full cover it does nothing.
                if (m_CoverUser.AtEndOfCoverMovementRange)
                {
                    m_CoverUser.PopSideways(m_CoverUser.CurrentMovementDirection);
                }
                else
                {
                    if (m_CoverUser.CurrentCoverMode == CoverMode.Half)
                    {
                        m_CoverUser.PopUp();
                    }
                }
            }
            // Releasing Z always asks to move back behind cover, whichever pop was started.
            if (Input.GetKeyUp(KeyCode.Z))
            {
                m_CoverUser.MoveBackBehindCover();
            }

            
        }
		
		
		
		// Only a fresh press counts, and ToggleHolstering ignores presses while either timer is
		// still running.
		if (Input.GetButtonDown("Holster") && !inAir) {
			ToggleHolstering();
		}
		
		aim = (Input.GetButton("Fire2") && !dead);

		idleTimer += Time.deltaTime;
				
		// With firingDelay 0.3, pressing fire cold waits 0.3 seconds before firing turns true, but
		// aiming first for 0.3 seconds lets the first shot go at once, because the timer keeps
		// running while aim is held.
		if (aim || fire) {
			firingTimer -= Time.deltaTime;
			idleTimer = 0;
		} else {
			firingTimer = firingDelay;
		}
		
		// Each timer was loaded by ToggleHolstering and its flag drops on the first frame it
		// reaches zero or below.
		if (holstering) {
			holsteringTimer -= Time.deltaTime;
			
			if (holsteringTimer <= 0) {
				holstering = false;
			}
		}
				
		if (unholstering) {
			unholsteringTimer -= Time.deltaTime;
			
			if (unholsteringTimer <= 0) {
				unholstering = false;
			}
		}
		
		// The weapon only gets this flag while a gun is drawn; m_currentWeapon below is copied
		// either way.
		firing = (firingTimer) <= 0 && fire;
		if ( !weaponManager.isGunHolstered ) {
			weaponManager.m_currentWeapon.fire = firing;
			reloading = weaponManager.m_currentWeapon.reloading;
			currentWeaponName = weaponManager.m_currentWeapon.gunName;
		}
		m_currentWeapon = weaponManager.m_currentWeapon;
		
		if (Input.GetKeyDown("left ctrl")) {
			crouch = ! crouch;
			idleTimer = 0;
		}
		
		// Death forces crouch on after the toggle, so the toggle cannot stand a dead player up.
		crouch = crouch || dead;

		// Running needs left shift held, being alive, last frame's movement and no crouch;
		// otherwise walk is true.
		walk = ((! Input.GetKey("left shift") && ! dead) || moveDir == Vector3.zero || crouch);				
	}
	
	/// <summary>
	/// Ignores the request while a holster or unholster is still timing. The timer and flag are set
	/// only when the weapon manager accepts the toggle, with the duration taken from the manager.
	/// </summary>
	private void ToggleHolstering() {
		if (!holstering && !unholstering) {
			if (weaponManager.isGunHolstered) {
				// Now unholster
				if (weaponManager.ToggleHolstering(false)) {
					unholsteringTimer = weaponManager.currentUnholsteringTime;
					Debug.Log("Holstering time : " + unholsteringTimer);
					unholstering = true;
				}
			} else {
				// Now holster
				if (weaponManager.ToggleHolstering(true)) {
					holsteringTimer = weaponManager.currentHolsteringTime;
					Debug.Log("Unholstering time : " + holsteringTimer);
					holstering = true;
				}
			}
		}
	}

    /// <summary>
    /// Keeps at most one marker instance: created on demand when cover can be entered ahead and a
    /// prefab is set, moved to the estimated entry point every frame, and destroyed when entry is
    /// not possible or the player is already in cover.
    /// </summary>
    private void ShowCoverEntryObject()
    {
       
        if (!m_CoverUser.InCover)
        {
            if (m_CoverUser.CanEnterCoverInFront)
            {
                // Object instance needs to be created
                if (highlightGameObjectInstance == null &&
                    CoverEntryHighlightingObjectPrefab != null)
                {
                    this.highlightGameObjectInstance =
                        Instantiate(CoverEntryHighlightingObjectPrefab) as GameObject;
                }

                // Object needs setting to correct position
                if (this.highlightGameObjectInstance != null)
                {
                    this.highlightGameObjectInstance.transform.position =
                        m_CoverUser.EstimatedCoverEntryPoint;
                }
            }
            else
            {
                if (this.highlightGameObjectInstance != null)
                {
                    // Unity's overloaded null check reports a destroyed object as null, so a later
                    // frame can create a fresh marker.
                    Destroy(highlightGameObjectInstance);
                }
            }
        }
        else
        {
            if(this.highlightGameObjectInstance != null)
            {
                Destroy(this.highlightGameObjectInstance);
            }
        }
    }
	
}
