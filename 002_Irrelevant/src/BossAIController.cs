using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This is the core of Turret Boss AI
/// </summary>
public class BossAIController : MonoBehaviour
{
    //
    // Movement
    //
    public float walkSpeed = 1f;                                    // The speed at which the AI controlled enemy will be moving by default
    public float runSpeed = 2f;                                     // The speed at which the AI controlled enemy will be running while moving by default
    public float rotationSpeed = .2f;                               // The speed at which the AI controlled enemy will turn to face the target
    public AnimationCurve shootCurve = new AnimationCurve(new Keyframe(-1, -1), new Keyframe(0, 0), new Keyframe(1, 1)); // The curve to control the error in shooting accuracy

    //
    // Spotting and attacking settings
    //
    public Transform target;                            // The target that the enemy will follow (This should always be the Player GameObject)
    public Transform spawnPoint;                        // The projectiles should originate from here
    public float maxFieldOfView;                        // The cone of vision that this enemy can see through
    public float maxViewDistance;                       // How far away we can see a target
    public float maxAttackingDistance;                  // The max distance we can attack a target from
    public float maxMinimalDistance;                    // How close we can get to the target
    public int maxDamageToPlayer;                       // How much damage this enemy should do to its Target,
    public LayerMask collidableLayers = -1;             // In order for minimal distance to work, the layers that will stop the linecast needs to be added here.
    public GameObject Player;
    public GameObject throwObject;
    public Transform throwObjectTransformReference;
    public GameObject snaptarget;
    [HideInInspector]
    public bool isVulnerable;
    public List<AnimationClip> ImpactAnimations;        // The list of animations to play when hit
    
    //
    // Animation
    //
    [HideInInspector]
    public string attackAnimation = string.Empty;        // Given name of the attacking animation
    [HideInInspector]
    public string idleAnimation = string.Empty;          // Given name of the idling animation
    [HideInInspector]
    public string specialIdleAnimation = string.Empty;   // Given name of the special idling animation
    [HideInInspector]
    public string pickupAnimation = string.Empty;        // Given name of the pickup animation
    [HideInInspector]
    public string throwAnimation = string.Empty;         // Given name of the throw animation
    [HideInInspector]
    public string vulnerableAnimation = string.Empty;    // Given name of the vulnerable animation
    [HideInInspector]
    public string threatenAnimation = string.Empty;      // Given name of the threaten animation
    [HideInInspector]
    public string deathAnimation = string.Empty;         // Given name of the death animation
    [HideInInspector]
    public string backToTurretAnimation = string.Empty;  // Given name of the back to turret animation
    public enum BossAnimationStates
    {
        Attack = 0,
        Idle = 1,
        SpecalIdle = 2,
        Pickup = 3,
        Throw = 4,
        Vulnerable = 5,
        threaten = 6,
        Death = 7,
        BackToTurret = 8,
    }

    BossAnimationStates currentAnimationState = BossAnimationStates.Idle;
    
    //
    // Character Properties
    //
    [HideInInspector]
    public TargetProperties targetProps = new TargetProperties();   // A struct that holds all values of where the enemy is in relation to the target

    public float maxHealth;
    public bool isAlwaysIdle;                                       //For prop.
    public GameObject hitParticles = null;
    public Transform healthMeter = null;
    [HideInInspector]
    public Transform myTargetPoint;                                 // Current character's target point
    [HideInInspector]
    public Transform otherTargetPoint;                              // Other target point 
    [HideInInspector]
    public Vector3 myTargetPointPosition = Vector3.zero;            // Saved value of Transform.localPosition 

    //
    // Misc Settings
    //
    public float maxCoreRaycastTimer = .5f;                         // The length of time it takes to activate the core raycast, this raycast is for updating the players current position must always run but can be slow if need be
    public float attackTimer = 10.0f;              //Prop
    [HideInInspector]
    public float maxVulnerabilityTimer = 2.6f;
    float gravityFactor = 2f;
    float waypointDistance = 5f;                                    // Prop size allowed overlaping with ai enemy size
    [HideInInspector]
    public float waypointModusMinimalDistance = 1f;                 // If we are using waypoints this is the minial distance we will use
    float obstacleAvoidanceDistance = 1f;                           // This is the distance we will cast a ray out to avoid objects while in waypoint modus
    bool isPlayerSpotted;                                           // For tracking whether or not tee player has been spotted
    private Animation m_animation;                                  // Store animation clip, add this variable to character
    private bState currentState;                                    // Reference to current state
    private float viewDistance;                                     // Max distance we can see players from, sqrViewDistance
    private float attakingDistance;                                 // Max distance we can attack players from, sqrAttackingDistance
    private float minimalDistance;                                  // Min distance we can get to our target, sqrMinimalDistance
    private float maximumDistance;                                  // Max distnce we can be to our waypoints, sqrMaximumDistance     
    [HideInInspector]
    public float fieldOfView;                                      
    private float coreRaycastTimer;                                 // This is updated overtime. If it equals maxCoreRayCastTimer, we update our target info
    private float fightAnimationLength;
    private float fightAltAnimationLength;
    private float hitAnimationLength;
    [HideInInspector]
    public Vector3 currentVelocity = Vector3.zero;
    [HideInInspector]
    public int currentWaypoint;                                     // Used to track which waypoint we are moving towards
    [HideInInspector]
    public float currentHealth;
    [HideInInspector]
    public RaycastHit rHit;                                         // Linecast variable, added here so we don't redefine it every frame
    bool isDead;
    [HideInInspector]
    public float sqrViewDistance;                                   // SquaredMagnitude of max distance. Used instead of Magnitude for runtime speed
    [HideInInspector]
    public float sqrAttakingDistance;                               //Prop.                   
    [HideInInspector]
    public float sqrMinimalDistance;                                // SquaredMagnitude of the minimal distance. Used instead of Magnitude for runtime speed
    [HideInInspector]
    public float sqrWaypointModusMinimalDistance;                   // SquaredMagnitude of the minimal distance while in waypoint modus. Used instead of Magnitude for runtime speed
    [HideInInspector]
    public float sqrWeaponRange;                                    // Prop.  Linecast length we are using to aim, cached here so we don't have to call SquarMagnitude every frame
    [HideInInspector]
    public float sqrMaximumDistance;                                // Prop.  SquaredMagnitude of the maximum distance. Used instead of Magnitude for runtime speed
    [HideInInspector]
    public bool hasEnteredTurret;                                   // Prop.  Will track if the player has entered a vehicle
    [HideInInspector]
    public float halfFieldOfView;                                   // Prop.  Half of the field of view angle
    [HideInInspector]
    public BossAnimationStates newAnimationState;
    [HideInInspector]
    public bool hasRegisteredTarget;
    [HideInInspector]
    public bool collidedWithObstacle;
    [HideInInspector] public bool isFirstTransition;
    [HideInInspector] public float currentAnimationLength;
    [HideInInspector] public bool isHit;
    [HideInInspector]
    public WeaponDamage killingHit;
    [HideInInspector] public bool canBeVulnerable;
    GameObject tObject;
    [HideInInspector] 
    public bool isThrowObjectInstantiated;
    [HideInInspector] 
    public bool isThrowObjectLaunched;
    float throwObjectDestroyTimer;
    [HideInInspector]
    public CapsuleCollider cCollider;
    Vector3 resetPosition;
    bState newState;
    float recoverAfterHitTimer;
    [HideInInspector]
    public int rIndex; 
    [HideInInspector]
    public bool isNowHoldingThrowObject;
    [HideInInspector]
    public bool isGoingToLaunchThrowObject;
    [HideInInspector]
    public bool willUseTurret;
    [HideInInspector]
    public bool isRestingInPeace;
    [HideInInspector]
    public bool stopPlayingDeathAnimation;
    [HideInInspector]
    public bool hasFinishedUsingTurret;
    [HideInInspector]
    public float rotationUpdateTimer;
    [HideInInspector]
    public bool activateThrowObjectCollision;
    [HideInInspector]
    public int currentBarrelCount;
    [HideInInspector] 
    public float shootErrorAngle = 4f;
    [HideInInspector]
    public Vector3 launchDirection = Vector3.zero;
    public bool isUseless;

    //
    // Initialization
    //
    protected void Awake()
    {
        // Default our references if available
        m_animation = animation;

        isVulnerable = false;

        // Fixed world position stored for a reset; it is kept in this field only and is not
        // applied anywhere in this class.
        resetPosition = new Vector3(-20.38416f, 2.778415f, -161.3594f);

        cCollider = GetComponent<CapsuleCollider>();
    }

    void Start()
    {
        if (snaptarget)
        {
            snaptarget.SetActiveRecursively(false);
        }

        // Only angles from 180 to 360 are accepted; anything narrower or wider, including the
        // default 0, falls back to a full 360 degree view.
        if (maxFieldOfView >= 180 && maxFieldOfView <= 360)
        {
            fieldOfView = maxFieldOfView;
        }
        else
        {
            fieldOfView = 360;
        }

        // Both view and attack distances must be positive or both fall back together, so a single
        // valid value is discarded if the other is zero.
        if (maxViewDistance > 0 && maxAttackingDistance > 0)
        {
            viewDistance = maxViewDistance;
            attakingDistance = maxAttackingDistance;
        }
        else
        {
            viewDistance = 75;
            attakingDistance = 65;
        }

        if (maxMinimalDistance > 0)
        {
            minimalDistance = maxMinimalDistance;
        }
        else
        {
            minimalDistance = 5;
        }

        // A zero or negative maxHealth starts the boss at 100 health, which is also the scale the
        // health meter in ApplyDamage expects.
        if (maxHealth > 0)
        {
            currentHealth = maxHealth;
        }
        else
        {
            currentHealth = 100;
        }

        // Cache away our squared distances for runtime speed
        sqrViewDistance = viewDistance * viewDistance;
        sqrMinimalDistance = minimalDistance * minimalDistance;
        sqrAttakingDistance = attakingDistance * attakingDistance;
        sqrWaypointModusMinimalDistance = waypointModusMinimalDistance * waypointModusMinimalDistance;
        halfFieldOfView = fieldOfView / 2;

        // If we don't have a spawnpoint assigned, try and find one if we have one
        if (spawnPoint == null)
        {
            Transform[] trans = GetComponentsInChildren<Transform>();
            // No break, so if several children are named SpawnPoint the last one found wins.
            foreach (Transform tr in trans)
            {
                if (tr.gameObject.name == "SpawnPoint")
                {
                    spawnPoint = tr;
                }
            }
        }

        // This is if we are using a checking sphere for spawn point, we will destroy it on load
        if (spawnPoint != null && spawnPoint.collider != null)
        {
            // A collider left on the spawn point would collide with the thrown object spawned
            // there, so it is removed at load.
            Destroy(spawnPoint.collider);
        }

        InitBossAnimations();

        // Entering the initial state calls InitializeTargetPoint, which needs target assigned; a
        // null target throws here.
        currentState = new BossInitialState();
        currentState.Enter(this);
    }

    /// <summary>
    /// This initializes the AISemple's targetPoint, as well as the AI's enemy target as the target
    /// </summary>
    public void InitializeTargetPoint()
    {
        // There is a target point on the core object. Not the top object, but the AI component should be attached
        // to the core object.
        if (GetComponentInChildren<TargetPointBehaviour>() != null)
        {
            TargetPointBehaviour targetPoint = GetComponentInChildren<TargetPointBehaviour>();
            myTargetPoint = targetPoint.gameObject.transform;
            myTargetPointPosition = myTargetPoint.position;
        }
        else
        {
            Debug.LogError("AI Character has no TargetPoint.");
        }

        // Dereferences target without a null check, so target must be set in the Inspector before
        // Start.
        if (target.gameObject.GetComponentInChildren<TargetPointBehaviour>() != null)
        {
            TargetPointBehaviour targetPoint = (TargetPointBehaviour)target.gameObject.GetComponentInChildren<TargetPointBehaviour>();
            otherTargetPoint = targetPoint.gameObject.transform;
        }
        else
        {
            Debug.LogError("Target has no TargetPoint.");
        }

        // Set even if either target point was missing, so SetTargetProperties still runs and
        // relies on IsTargetAlive to guard a null otherTargetPoint.
        hasRegisteredTarget = true;
    }

    /// <summary>
    /// This will initialize animations associated with boss behaviour
    /// </summary>
    public void InitBossAnimations()
    {
        // Any clip not configured below keeps this default loop mode.
        m_animation.wrapMode = WrapMode.Loop;

        if (attackAnimation != string.Empty && m_animation[attackAnimation])
        {
            m_animation[attackAnimation].wrapMode = WrapMode.Loop;
            // All boss clips share layer 1 so CrossFade between them blends out the previous clip
            // instead of stacking layers.
            m_animation[attackAnimation].layer = 1;
            m_animation.Stop(attackAnimation);
        }

        if (idleAnimation != string.Empty && m_animation[idleAnimation])
        {
            m_animation[idleAnimation].wrapMode = WrapMode.Loop;
            m_animation[idleAnimation].layer = 1;
            m_animation.Stop(idleAnimation);
        }
        if (specialIdleAnimation != string.Empty && m_animation[specialIdleAnimation])
        {
            m_animation[specialIdleAnimation].wrapMode = WrapMode.Loop;
            m_animation[specialIdleAnimation].layer = 1;
            m_animation.Stop(specialIdleAnimation);
        }
        if (pickupAnimation != string.Empty && m_animation[pickupAnimation])
        {
            // Pickup, throw, threaten, death and back to turret play once; the states time these
            // by their own timers, not by clip end.
            m_animation[pickupAnimation].wrapMode = WrapMode.Once;
            m_animation[pickupAnimation].layer = 1;
            m_animation.Stop(pickupAnimation);
        }
        if (throwAnimation != string.Empty && m_animation[throwAnimation])
        {
            m_animation[throwAnimation].wrapMode = WrapMode.Once;
            m_animation[throwAnimation].layer = 1;
            m_animation.Stop(throwAnimation);
        }
        if (vulnerableAnimation != string.Empty && m_animation[vulnerableAnimation])
        {
            m_animation[vulnerableAnimation].wrapMode = WrapMode.Loop;
            m_animation[vulnerableAnimation].layer = 1;
            m_animation.Stop(vulnerableAnimation);
        }
        if (threatenAnimation != string.Empty && m_animation[threatenAnimation])
        {
            m_animation[threatenAnimation].wrapMode = WrapMode.Once;
            m_animation[threatenAnimation].layer = 1;
            m_animation.Stop(threatenAnimation);
        }
        if (deathAnimation != string.Empty && m_animation[deathAnimation])
        {
            m_animation[deathAnimation].wrapMode = WrapMode.Once;
            m_animation[deathAnimation].layer = 1;
            m_animation.Stop(deathAnimation);
        }
        if (backToTurretAnimation != string.Empty && m_animation[backToTurretAnimation])
        {
            m_animation[backToTurretAnimation].wrapMode = WrapMode.Once;
            m_animation[backToTurretAnimation].layer = 1;
            m_animation.Stop(backToTurretAnimation);
        }
        if (ImpactAnimations.Count > 0)
        {
            for (int i = 0; i < ImpactAnimations.Count; i++)
            {
                // Each clip is checked against the Animation component by name, so an impact clip
                // not added to it is skipped instead of erroring.
                if (ImpactAnimations[i].name != string.Empty && m_animation[ImpactAnimations[i].name])
                {
                    m_animation[ImpactAnimations[i].name].layer = 1;
                    m_animation.Stop(ImpactAnimations[i].name);
                }
            }
        }
    }

    /// <summary>
    /// This is meant to be called in the FixedUpdate loop for relaying animations
    /// </summary>
    protected void PlayAnimations()
    {
        switch (currentAnimationState)
        {
            case BossAnimationStates.Idle:
                m_animation.CrossFade(idleAnimation);
                // This is the character count of the clip name string, not the clip duration in
                // seconds.
                currentAnimationLength = idleAnimation.Length;
                break;

            case BossAnimationStates.SpecalIdle:
                m_animation.CrossFade(specialIdleAnimation);
                currentAnimationLength = specialIdleAnimation.Length;
                break;

            case BossAnimationStates.Attack:
                m_animation.CrossFade(attackAnimation);
                currentAnimationLength = attackAnimation.Length;
                break;

            case BossAnimationStates.Pickup:
                m_animation.CrossFade(pickupAnimation);
                currentAnimationLength = pickupAnimation.Length;
                break;

            case BossAnimationStates.Throw:
                m_animation.CrossFade(throwAnimation);
                currentAnimationLength = throwAnimation.Length;
                break;

            case BossAnimationStates.Vulnerable:
                m_animation.CrossFade(vulnerableAnimation);
                currentAnimationLength = vulnerableAnimation.Length;
                break;

            case BossAnimationStates.threaten:
                m_animation.CrossFade(threatenAnimation);
                currentAnimationLength = threatenAnimation.Length;
                break;

            case BossAnimationStates.BackToTurret:
                m_animation.CrossFade(backToTurretAnimation);
                currentAnimationLength = backToTurretAnimation.Length;
                break;
                
            case BossAnimationStates.Death:
                // Once the death state sets stopPlayingDeathAnimation, CrossFade is no longer
                // reissued and the clip stays on its last played state.
                if (!stopPlayingDeathAnimation)
                {
                    m_animation.CrossFade(deathAnimation);
                    currentAnimationLength = deathAnimation.Length;
                }
                break;
        }
    }

    /// <summary>
    /// This fixed update is only to allow for smoother controlling and animation updates
    /// </summary>
    void FixedUpdate()
    {
        // Stays 0 unless a hit is in progress, so the recovery check below only resets an already
        // zero timer outside of hits.
        float timer = 0;

        // AI runs the state machine first, so the animation state it sets this tick is the one
        // played right after.
        AI();
        PlayAnimations();

        if (isThrowObjectInstantiated)
        {
            UpdateThrowObject();
        }

        if (isThrowObjectLaunched)
        {
            throwObjectDestroyTimer += Time.deltaTime;

            // Collision on the thrown object is enabled 0.2 seconds after launch, presumably so it
            // clears the boss first; after 3 seconds the object is destroyed and all throw flags
            // reset.
            if (throwObjectDestroyTimer > .2f)
            {
                activateThrowObjectCollision = true;
            }
            if (throwObjectDestroyTimer > 3)
            {
                throwObjectDestroyTimer = 0;

                if (tObject)
                {
                    Destroy(tObject);
                }

                isThrowObjectLaunched = false;
                isGoingToLaunchThrowObject = false;
                activateThrowObjectCollision = false;
            }
        }

        if (isHit)
        {
            recoverAfterHitTimer += Time.deltaTime;

            // Every pass plays the same clip chosen by rIndex; the loop count only repeats the
            // same CrossFade call.
            for (int i = 0; i < ImpactAnimations.Count; i++)
            {
                m_animation.CrossFade(ImpactAnimations[rIndex].name);
                timer = ImpactAnimations[rIndex].length;
            }
        }

        // Once the hit has lasted longer than the chosen impact clip, the boss leaves the hit
        // state; for example a 0.8 second clip clears isHit after about 0.8 seconds of ticks.
        if (recoverAfterHitTimer > timer)
        {
            recoverAfterHitTimer = 0;
            isHit = false;
        }
    }

    // Enemy sight tests, is the target of line of sight, is it within the distance and field of view
    // If so check the distance and update the enemy's target properties such as the distance and angle
    // We have to check for the angle of view in case we are using a linecast, we only do a linecast if we
    // are within the distance and we only can see the target if we are within the angle variables.
    void AI()
    {
        // Keep the cached position of our target point up to date
        if (myTargetPoint != null)
        {
            myTargetPointPosition = myTargetPoint.position;
        }

        #region Target Death check
        //
        // Check to see if we are dead
        //
        if (currentHealth <= 0)
        {
            isDead = true;
        }
        #endregion

        // The current state runs before death handling, so on the killing tick the previous state
        // still executes once.
        currentState.Execute(this);
        #region AIController

        //
        // Turret Behaviour Stuff Here
        if (isDead == false)
        {
            if (isUseless == false && hasRegisteredTarget == true)
            {
                SetTargetProperties();
            }
        }
        else
        {
            // isRestingInPeace is set by BossDeathState.Enter, so the death state is entered only
            // once.
            if(isRestingInPeace == false)
            {
                newState = new BossDeathState();
                ChangeCurrentState(newState);
            }
        }       
        #endregion
    }

    /// <summary>
    /// Sets and updates the target properties for the AI based on what the AI can see
    /// </summary>
    void SetTargetProperties()
    {
        // If we don't have a target, there is no need to set target properties and we don't have a target
        targetProps.isAlive = IsTargetAlive();

        // Do we have an active target
        if (targetProps.isAlive)
        {
            // The line of sight test runs only every maxCoreRaycastTimer seconds, 0.5 by default;
            // between tests only the last visible position is refreshed.
            if (coreRaycastTimer > maxCoreRaycastTimer)
            {
                coreRaycastTimer = 0;

                Vector3 targetPosition = otherTargetPoint.position;
                Vector3 distance = targetPosition - myTargetPointPosition;
                float distanceSqr = distance.sqrMagnitude;

                // If the target is beyond view distance, sight is cleared.
                if (distanceSqr <= sqrViewDistance)
                {
                    // Yes we can check to see if we can see the target
                    if (Physics.Linecast(myTargetPointPosition, targetPosition, out rHit, (int)collidableLayers))
                    {
                        // A linecast hit on anything other than the Player object counts as
                        // blocked sight.
                        if (rHit.collider.gameObject == Player)
                        {
                            // We can see the target
                            targetProps.freeSight = true;
                            targetProps.lastVisiblePosition = targetPosition;
                        }
                        else
                        {
                            isPlayerSpotted = false;
                            targetProps.freeSight = false;
                        }
                    }
                    else // There are no objects between us, we can see it
                    {
                        targetProps.freeSight = true;
                    }
                }
                else
                {
                    isPlayerSpotted = false;
                    targetProps.freeSight = false;
                }

                if (targetProps.freeSight)
                {
                    // We can see the target
                    targetProps.lastVisiblePosition = targetPosition;
                    Vector3 newtargetDir = targetPosition - myTargetPointPosition;
                    targetProps.sqrDistance = newtargetDir.sqrMagnitude;
                    // Check to see if we are within the angle of view
                    // Calculate the left/right angle
                    Quaternion targetRotation = Quaternion.LookRotation(newtargetDir);
                    // Quaternion.Angle is never negative, so this angle is unsigned from 0 to 180;
                    // comparing it to halfFieldOfView, for example 90 for a 180 view, tests the
                    // full cone.
                    targetProps.angle = targetProps.angleYNormalized = Quaternion.Angle(myTargetPoint.rotation, targetRotation);

                    if (Mathf.Abs(targetProps.angleYNormalized) <= halfFieldOfView)
                    {
                        // Once spotted, this stays true until a linecast is blocked; leaving the
                        // cone alone does not clear it.
                        isPlayerSpotted = true;
                    }
                }
            }
            else
            {
                coreRaycastTimer += Time.deltaTime;
                targetProps.lastVisiblePosition = otherTargetPoint.transform.position;
            }
        }
    }

    /// <summary>
    /// This will return true if the player has been spotted
    /// </summary>
    /// <returns>
    /// A <see cref="System.Boolean"/>
    /// </returns>
    public bool IsPlayerSpotted()
    {
        return isPlayerSpotted;
    }

    /// <summary>
    /// A simple true/false check to see if the target is still alive, we use this for updating and reseting things
    /// </summary>
    /// <returns>
    /// A <see cref="System.Boolean"/>
    /// </returns>
    bool IsTargetAlive()
    {
        bool isAlive = false;

        if (otherTargetPoint != null)
        {
            isAlive = true;
        }

        return isAlive;
    }

    public void SetCurrentAnimationState(BossAnimationStates nState)
    {
        currentAnimationState = nState;
    }

    public void SetVelocityZero()
    {
        currentVelocity = Vector3.zero;
    }

    public void SetRigidbodyVelocity(Vector3 vel)
    {
    }

    /// <summary>
    /// Exit of the old state always runs before Enter of the new one, so flags cleared on Exit
    /// cannot undo those set on Enter.
    /// </summary>
    public void ChangeCurrentState(bState newState)
    {
        currentState.Exit(this);
        currentState = newState;
        currentState.Enter(this);
    }

    /// <summary>
    /// This is a custom message that is sent by BulletDamage's SendMessges function. This function is called when it has connected
    /// with AI here. We add damage here, and to get impact animations, this is where we can process those things.
    /// </summary>
    /// <param name="bullet">
    /// A <see cref="BulletDamage"/>
    /// </param>
    public void OnBulletHit(BulletDamage bullet)
    {
        // Bullets have no effect unless something outside this class has set isVulnerable.
        if(isVulnerable == false)
        {
            return;
        }
        
        isHit = true;

        // Random.Range with ints excludes the upper bound, so the index stays within the list; an
        // empty list gives 0, which FixedUpdate would then index.
        rIndex = Random.Range(0, ImpactAnimations.Count);

        currentHealth -= bullet.damage;

        // The remaining health is passed, not the damage, because the meter shows absolute health.
        ApplyDamage(currentHealth);

        if (hitParticles)
        {
            GameObject obj = Instantiate(hitParticles, bullet.hit.point, Quaternion.LookRotation(-bullet.ray.direction)) as GameObject;
            obj.transform.parent = transform;
        }

        // Strictly below zero, so a hit that leaves exactly 0 health kills the boss without being
        // recorded as killingHit.
        if (currentHealth < 0)
        {
            killingHit = bullet;
        }
    }

    //
    // Throw Behaviors
    //
    public void InstantiateThrowObject()
    {
        if (throwObject)
        {
            // Gravity is off while the object is held, since UpdateThrowObject snaps it to the
            // hand reference every tick.
            tObject = Instantiate(throwObject, spawnPoint.position, Quaternion.LookRotation(spawnPoint.transform.forward)) as GameObject;
            isThrowObjectInstantiated = true;
            tObject.rigidbody.useGravity = false;
        }
    }

    public void UpdateThrowObject()
    {
        // Assumes tObject exists; only called while isThrowObjectInstantiated is true.
        tObject.transform.position = throwObjectTransformReference.transform.position;
        tObject.transform.rotation = throwObjectTransformReference.transform.rotation;
    }

    public void LaunchThrowObject()
    {
        // The direction is stored for use elsewhere; this method itself applies no force to the
        // object.
        launchDirection = target.position - spawnPoint.position;

        // Clearing this stops the per-tick snap to the hand and keeps DestroyThrowObject from
        // removing an object already in flight.
        isThrowObjectInstantiated = false;
        isGoingToLaunchThrowObject = true;
        isThrowObjectLaunched = true;
    }

    public void UseTurret()
    {
    }

    public void DestroyThrowObject()
    {
        if(isThrowObjectInstantiated)
        {
            Destroy(tObject);
            isThrowObjectInstantiated = false;
        }
    }

    /// <summary>
    /// This will rotate the enemy to face the direction of the specified Vector3
    /// </summary>
    /// <param name="targetPosition">
    /// A <see cref="Vector3"/>
    /// </param>
    public void RotateTo(Vector3 targetPosition)
    {        
        Vector3 myTargetPos = targetPosition;
        Vector3 myPos = myTargetPointPosition;
        // Heights are flattened so the boss only yaws and never tilts toward a higher or lower
        // target.
        myTargetPos.y = 0;
        myPos.y = 0;

        Vector3 targetDir = myTargetPos - myPos;

        if(targetDir != Vector3.zero)
        {
            Quaternion lookRotation = Quaternion.LookRotation(targetDir);
            // rotationSpeed is a Slerp fraction per call, not degrees; 0.2 covers one fifth of the
            // remaining angle each tick.
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, rotationSpeed); 
        }
    }

    /// <summary>
    /// This applies the damage in a form to match the custom healthmeter
    /// </summary>
    /// <param name="val">
    /// A <see cref="System.Single"/>
    /// </param>
    public void ApplyDamage(float val)
    {
        // Health is scaled onto 100 by the starting health before mapping onto 100 to 0; for
        // example half of the starting health gives 50, a cutoff of 0.5.
        val = val * 100f / (maxHealth > 0 ? maxHealth : 100f); 

        // The cutoff is clamped to at least 0.04 so the meter never reaches a fully zero cutoff.
        healthMeter.renderer.material.SetFloat("_Cutoff", Mathf.Clamp(Mathf.InverseLerp(100, 0, val), .04f, 1));
    }
}
