/*
 * Controls one enemy character. Awake caches the physics, animation and capsule components. Start
 * turns the designer inputs into working ranges, squared distances and per-type defaults, builds
 * the first State object and subscribes to the CoverUser events. Each frame, Update runs AI(),
 * which refreshes the target's visibility through SetTargetProperties and then calls the current
 * State's Execute; that state calls back into the public movement, shooting and grenade helpers
 * here. Most helpers only set rigidbody velocity and currentAnimationState, and PlayAnimation
 * turns that state into a crossfade after AI returns. Damage arrives by SendMessage as OnBulletHit
 * or OnExplosionHit; once health is at or below zero, the next AI pass spawns the pickup and
 * ragdoll and destroys the object, and OnDestroy then raises the static onIsDead callback.
 */
using UnityEngine;
using System;
using TELSALIA;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces;
using System.Collections;
using System.Collections.Generic;

public class AIController : MonoBehaviour {
	/// <summary>
	/// Starts with an empty delegate, so ExecuteDeadState can raise it without a null check; it
	/// passes the game object as sender and null as the event args.
	/// </summary>
	public event EventHandler OnIsDead = delegate { };

	/**
	* Callbacks.
	*/
	public delegate void HitHandler (AIEventArgs e);
	public delegate void IsDyingHandler (AIEventArgs e);
	public delegate void IsDeadHandler (AIEventArgs e);
	
	/**
	 * Static callbacks.
	 */
	public static HitHandler onHit;
	public static IsDyingHandler onIsDying;
	/// <summary>
	/// These delegates are static, so one subscriber list serves every AIController; onIsDead is
	/// raised from OnDestroy, and only for a character that actually died.
	/// </summary>
	public static IsDeadHandler onIsDead;
	
	/**
	 * Enums
	 */
	public enum WeaponType {PISTOL = 0, UZI = 1, RIFLE = 2, RPG = 3, M16 = 4};
	public enum HostileStates {DEFAULT = 0, AGGRESSIVE = 1, DEFENSIVE = 2, ARROGANT = 3, SCOUT = 4};
	public enum AI_State {DEFAULT = 0, FRIENDLY = 1, HOSTILE = 2, DEAD = 3};
	public enum TacticalPotential {FULL = 0, HALF = 1, LOW = 2};
	/// <summary>
	/// Movement and cover code store one of these in currentAnimationState, and PlayAnimation maps
	/// it to a clip name; hit, die and launch have no case there, so they leave the current clip
	/// playing.
	/// </summary>
	public enum AnimateState {idle = 0, walk = 1, run = 2, shoot = 3,hit = 4, die = 5,launch = 6, walkAim = 7, idleAim = 8, reverseRun = 9, CrouchIdle = 10, CoverStandAim = 11, RunShoot = 12, RunAim = 13, GrenadeThrow=14};
	public enum AI_Type {DEFAULT = 0, THUG1 = 1, THUG2 = 2, SNIPER = 3, BOSS = 4};
	public enum BossAnimateState {Shooting = 0, Idle = 1, Throw = 2, Dazed = 3, Pickup = 4, SpecialIdle = 5};
	/**
	 * Editor Variables.
	 */
	public Transform target;
	public Transform spawnPoint;
	public GameObject projectile;	
	public GameObject Grenade;	
	private Animation m_animation;
	/// <summary>
	/// Height above the ground at which SetDynamicWaypoints places generated waypoints, measured
	/// from the ground hit of a downward probe.
	/// </summary>
	public float targetPointHeight = 1.0f;
	public float walkSpeed = 1.0f;
	public float runSpeed = 2.0f;
	/// <summary>
	/// Used as the Slerp fraction in RotateTo, not as degrees; at 0.2 each call closes 20% of the
	/// remaining angle, so a 90 degree turn takes 18 degrees on the first call and 14.4 on the
	/// next.
	/// </summary>
	public float rotationSpeed = 0.2f;
	/// <summary>
	/// Shoot samples this curve with a uniform random value in [-1, 1] and multiplies the result by
	/// shootErrorAngle; with these three keys the mapping is linear, so the spread stays within
	/// plus or minus that angle.
	/// </summary>
	public AnimationCurve shootCurve = new AnimationCurve (
    	new Keyframe(-1, -1),
    	new Keyframe(0,0),
    	new Keyframe(1,1) );
	/// <summary>
	/// Start copies this to shootErrorAngle and uses 10 instead when it is zero or negative.
	/// </summary>
	public float maxShootErrorAngle = 2.0f;	
	public LayerMask coverPointLayer = -1;
	/// <summary>
	/// The default -1 sets every bit of the mask; shots, sight checks, waypoint probes and obstacle
	/// probes all cast against collidableLayers.
	/// </summary>
	public LayerMask collidableLayers = -1;
	
	/// <summary>
	/// Scales the unnormalized shot direction into particle and tracer velocity for UZI and M16
	/// shots; a target 10 units away gives a tracer speed of 5000.
	/// </summary>
	[HideInInspector]
	public float m_bulletSpeed = 500.0f;
	/// <summary>
	/// RPG projectiles get this force along the spread-rotated spawn direction; a value of zero or
	/// less spawns them without a push.
	/// </summary>
	private float projectileForce = 1000.0f;
	/// <summary>
	/// Only a positive lifetime schedules Destroy on a spawned projectile; at -1 the projectile
	/// stays in the scene.
	/// </summary>
	private float projectileLifetime = -1.0f;
	[HideInInspector]	
	public string idleAnimation = System.String.Empty;
	[HideInInspector]	
	public string walkAnimation = System.String.Empty;
	[HideInInspector]		
	public string runAnimation = System.String.Empty;
	[HideInInspector]		
	public string fightAnimation = System.String.Empty;
	[HideInInspector]		
	public string fightAltAnimation = System.String.Empty;
	[HideInInspector]		
	public string hitAnimation = System.String.Empty;
	[HideInInspector]		
	public string dieAnimation = System.String.Empty;
	[HideInInspector]		
	public string walkAimAnimation = System.String.Empty;
	[HideInInspector]	
	public string idleAimAnimation = System.String.Empty;
	[HideInInspector]	
	public string reverseRunAnimation = System.String.Empty;
	[HideInInspector]	
	public string crouchIdleAnimation = System.String.Empty;
	[HideInInspector]	
	public string coverStandAimAnimation = System.String.Empty;
	[HideInInspector]	
	public string runShootAnimation = System.String.Empty;
	[HideInInspector]	
	public string runAimAnimation = System.String.Empty;
	[HideInInspector]
	public string grenadeThrowAnimation = System.String.Empty;
	/// <summary>
	/// Refreshed by SetTargetProperties while a target is acquired; Shoot, WalkForward, RunToTarget
	/// and DelayedShot read its last visible position, free-sight flag, squared distance and angle.
	/// </summary>
	[HideInInspector]
	public TargetProperties targetProps = new TargetProperties();
	
	
	private BossAnimateState currentBossAnimationState = BossAnimateState.Idle;
	/// <summary>
	/// Arrival radius for waypoints; Start squares it so that arrival can be tested against
	/// sqrMagnitude.
	/// </summary>
	[HideInInspector]	
	public float waypointModusMinimalDistance = 1.0f;
	private float gravityFactor = 2.0f;
	/// <summary>
	/// Sideways distance from the character at which SetDynamicWaypoints probes for its left and
	/// right waypoints.
	/// </summary>
	private float waypointDistance = 5.0f;
	/// <summary>
	/// Scales the diagonal probes in ObstacleAvoidance; (1,0,1) times 1.0 reaches about 1.41 units
	/// ahead and to the side.
	/// </summary>
	private float obstacleAvoidanceDistance = 1.0f;
	private bool crossFadeAnimations = true;
	/// <summary>
	/// Gates the damage step in DelayedShot.
	/// </summary>
	private bool calculationDamage = true;
	/// <summary>
	/// Shoot2 waits a random time between these two bounds between shots, and it refuses to loop
	/// unless both are positive.
	/// </summary>
	private float shootingPauseMin = 1.0f;
	private float shootingPauseMax = 2.0f;
	private float deathDelayTime = 4.0f;
	/// <summary>
	/// Delay inside DelayedShot between starting a fight animation and applying damage.
	/// </summary>
	private float fightEffectsDelay = 0.4f;
	private int hitChance = 90;
	private float chaseWaitingMaxTime = 5.0f;
	private int shouldShootCounterLimit = 50;
	[HideInInspector]
	public Vector3 myTargetPointPosition = Vector3.zero;
	[HideInInspector]
	public Vector3 previousCoverPointPosition = Vector3.zero;
	/**
	 * Editor Variables (designer inputs using Unity3D built-in UI).
	 */
	public float maxFieldOfView;
	/// <summary>
	/// Designer ranges for the field of view and distances; Start uses them only when they are
	/// positive, with the field of view also limited to 180..360, and otherwise falls back to
	/// per-type defaults.
	/// </summary>
	public float maxViewDistance;
	public float maxAttackingDistance;
	public float maxMinimalDistance;
	
	public int maxDamageToPlayer;
	
	/// <summary>
	/// THUG1 copies this to missChance when it is positive; the other types use fixed values.
	/// </summary>
	[HideInInspector]
	public int maxMissChance;
	
	/// <summary>
	/// Never assigned here, so it stays 0, and THUG2 then keeps its default maximum distance.
	/// </summary>
	private float maxMaximumDistance;
	
	/// <summary>
	/// Selects the first State in Start; DEAD starts the character as dead, so the first AI pass
	/// runs the death sequence.
	/// </summary>
	public AI_State initialGlobalState;
	
	public AI_Type AI_type;
	
	public WeaponType m_weaponType;
	private AIWeapon m_Weapon;
	
	public GameObject Player;
	public float pistolShootDelay = 1.5f;
	
	[HideInInspector]
	public bool willShoot = false;
	public float rotationUpdateTimer = 2.0f;
	
	/**
	 * Common attributes.
	 **/
	
	public float maxHealth;
	
	// For thugs
	public int maxGrenadeCount;
	/// <summary>
	/// Start replaces a value of zero or less with 15.
	/// </summary>
	public float maxGrenadeThrowDelay;
	/// <summary>
	/// OnBulletHit picks one of these clips at random for each bullet hit, and Update keeps
	/// crossfading it until its length has elapsed; InitAnimations reads this list, so it must be
	/// assigned even when empty.
	/// </summary>
	public List<AnimationClip> ImpactAnimations;
	// For RPG only
	public AnimationClip rpgReloadAnimation;
	// For bosses only
	public List<AnimationClip> BossAnimations;
	
	public bool canTurnHostile;
	public bool startIdle;
	/// <summary>
	/// Start forces this on for SNIPER, BOSS and RPG-armed characters, after the consistency checks
	/// on the cover flags have already run.
	/// </summary>
	public bool isAlwaysIdle;
	/// <summary>
	/// Start clears this when isAlwaysIdle is already set from the inspector; the later type-based
	/// setting of isAlwaysIdle does not clear it.
	/// </summary>
	public bool canTakeCover;
	
	/// <summary>
	/// Start clears this unless canTakeCover is on; OnEnteringCoverHandler sets it for FULL
	/// tactical potential characters that enter half cover.
	/// </summary>
	[HideInInspector]
	public bool isAlwaysInCover;
	
	[HideInInspector]
	public bool forceCoverExit;
	
	[HideInInspector]
	public float forceCoverExitTime;
	
	/**
	 * Guard attributes.
	 **/
	public bool isGuard;
	
	/**
	 * Patrol attributes.
	 **/
	public bool willPatrol;
	/// <summary>
	/// Replaced with 2 seconds in Start when it is zero or negative.
	/// </summary>
	public float guardWaitTimer;
	/// <summary>
	/// Designer waypoints; ClearWaypoints empties this list and SetDynamicWaypoints refills it with
	/// generated objects, so after that it no longer holds the designer's entries.
	/// </summary>
	public List<Transform> waypoints;
	
	/**
	 * Common private variables.
	 **/
	
	private Rigidbody m_rigidbody;
	public GameObject spawnGun;
	public GameObject spawnRagdoll;
	/// <summary>
	/// Holds the damage that took health to zero or below, so the death sequence can choose between
	/// a random bullet push and an explosion force on the ragdoll.
	/// </summary>
	private WeaponDamage killingHit;
	
	public GameObject hitParticles;
	public ParticleEmitter m_bulletShotparticle;
	public GameObject m_bulletTrail;

	[HideInInspector]
	public int maxShootingCounter;
	
	[HideInInspector]
	public int minShootingCounter;
	
	/// <summary>
	/// Start sets this to 3 seconds after the fallback check, whatever the inspector holds;
	/// ReducePlayerHealthProcedure fires only once shootingTimer passes it.
	/// </summary>
	public float shootingDelay;
	/// <summary>
	/// Advanced every frame in Update and reset to 0 by each damage attempt.
	/// </summary>
	private float shootingTimer;
	
	/// <summary>
	/// Start replaces a value of zero or less with 100 and derives the half and quarter tactical
	/// factors from it.
	/// </summary>
	[HideInInspector]	
	public float maxTacticalFactor;
	
	[HideInInspector]
	public TacticalPotential initialTacticalPotential;
	
	public ParticleEmitter muzzleFlash;
	
	/// <summary>
	/// While set, AI() skips state execution but still runs the death sequence once health is gone.
	/// </summary>
	public bool isUseless;
	public bool isVulnerable;
	public float blindShootingDelay;
	public bool willChasePlayer;
	
	/// <summary>
	/// Start clears this when the character is hostile and has no waypoints; WayPointTraverse and
	/// IncrementWayPoint switch to their aiming mode while it is set.
	/// </summary>
	public bool willWaypointShoot;
	public bool willWaypointRun;
	public float maxwaypointShootWaitTime;

	private float weaponRange;
	
	private bool pauseShooting = false;
	private float pauseShootingTimer = 0.0f;
	
	/// <summary>
	/// Set by OnBulletHit; WaypointRun and WayPointTraverse then hold velocity at zero until
	/// pauseMovementTimer passes 1.5 or 1.0 seconds respectively.
	/// </summary>
	private bool pauseMovement = false;
	private float pauseMovementTimer = 0.0f;
	
	/// <summary>
	/// Used as degrees of spread in Shoot, and also compared against random integers as a miss
	/// threshold in ReducePlayerHealthProcedure.
	/// </summary>
	[HideInInspector]	
	public float shootErrorAngle;
	private AIGrenade aiGrenade;
	/// <summary>
	/// Filled from maxGrenadeCount in Start; ThrowGrenade lowers it by one when a throw cycle ends.
	/// </summary>
	[HideInInspector]	
	public int currentGrenadeCount;
	[HideInInspector]	
	public float grenadeThrowTimer;
	/// <summary>
	/// ThrowGrenade clears this 1.5 seconds into a throw.
	/// </summary>
	[HideInInspector]	
	public bool willThrowGrenade;
	private float isThrowingGrenadeTimer;
	private bool grenadeInstantiated = false;
	private AI_State currentGlobalState;
	private HostileStates currentHostileState;

	[HideInInspector]
	public HostileStates initialHostileState;
	
	[HideInInspector]
	public HostileStates previousHostileState;
	
	
	private AI_Type currentAI_Type;
	
	/// <summary>
	/// Child transform carrying TargetPointBehaviour; its position is the origin for every sight,
	/// shot and distance test, and its forward axis is the running direction.
	/// </summary>
	[HideInInspector]
	public Transform myTargetPoint;

	/// <summary>
	/// The target's TargetPointBehaviour transform; IsTargetAlive treats a null or destroyed
	/// reference as a dead target.
	/// </summary>
	[HideInInspector]	
	public Transform otherTargetPoint;
	
	private float viewDistance;
	private float attakingDistance;
	private float minimalDistance;
	private float maximumDistance;
	
	/// <summary>
	/// Compared in halves through halfFieldOfView; OnBulletHit and FullFOV widen it to 360.
	/// </summary>
	[HideInInspector]
	public float fieldOfView;
	
	private bool isDead = false;
	private int minDamage;
	private int maxDamage;
	
	/// <summary>
	/// These squared ranges are compared with sqrMagnitude values, which avoids square roots; for
	/// example a view distance of 40 is stored as 1600.
	/// </summary>
	[HideInInspector]	
	public float sqrViewDistance;
	
	[HideInInspector]	
	public float sqrAttakingDistance;
	
	[HideInInspector]	
	public float sqrMinimalDistance;
	
	[HideInInspector]
	public float sqrWaypointModusMinimalDistance;
	
	[HideInInspector]
	public float sqrWeaponRange;
	
	[HideInInspector]
	public float sqrMaximumDistance;
	
	/// <summary>
	/// A target is seen when its angle from myTargetPoint's facing is at most this value; a field
	/// of view of 180 allows 90 degrees to either side.
	/// </summary>
	[HideInInspector]
	public float halfFieldOfView;
	
	private float fightAnimationLength;
	private float fightAltAnimationLength;
	private float hitAnimationLength;
	
	/// <summary>
	/// Index into waypoints; in aiming mode IncrementWayPoint can push it to waypoints.Count, which
	/// WayPointTraverse reads as the end of the route.
	/// </summary>
	[HideInInspector]
	public int currentWaypoint = 0;
	
	public AnimateState currentAnimationState;
		
	private int beHitCounter = 0;
	/// <summary>
	/// Set from maxHealth or the type default in Start; AI() treats a value of zero or below as
	/// death.
	/// </summary>
	[HideInInspector]	
	public float currentHealth;
	/// <summary>
	/// Awake stores the inverse of one mask, and Start then replaces it with another; only
	/// CheckBarrier reads it.
	/// </summary>
	private LayerMask layerMask;
	private bool activeShootCoroutine = false;
	/// <summary>
	/// Counts DelayedShot coroutines still running and is clamped so it never goes below zero.
	/// </summary>
	private int isShootingCounter = 0;
	/// <summary>
	/// Set for the duration of a Wait coroutine; while it holds, waypoint movement keeps velocity
	/// at zero and shows an idle pose.
	/// </summary>
	private bool isWaiting = false;
	private bool isWaitingAfterShooting = false;
	/// <summary>
	/// Start clamps this interval: 0 becomes 0.5, anything else below 0.25 (negatives included)
	/// becomes 0.25, and anything above 1.5 becomes 1.5.
	/// </summary>
	public float maxCoreRaycastTimer;
	private float coreRaycastTimer;
	private bool gotFirstHit;

	private bool hasTurnedHositle = false;
	
	[HideInInspector]
	public int damageToPlayer = 0;
	
	/// <summary>
	/// At 0, WayPointTraverse's walking mode starts no pause when it reaches a waypoint.
	/// </summary>
	private float waitingMaxTime = 0.0f;
	/*=================================================*/
	//NEW SECTION - Staring with the newer variables
	/*=================================================*/
	private float waypointShootWaitTime = 0.0f;
	
	[HideInInspector]
	public bool hasLostTarget = false;
	
	[HideInInspector]
	public bool firstCounter = false;
	
	[HideInInspector]
	public int currentShootingCounter = 0;
	
	[HideInInspector]
	public int currentMaxShootingCounter = 0;
	
	[HideInInspector]
	public int currentMinShootingCounter = 0;
	
	private int shouldShootCounter = 0;
	
	/// <summary>
	/// Shared between the helpers; SetVelocityZero writes only this field, so callers follow it
	/// with SetRigidbodyVeclocity to stop the body.
	/// </summary>
	[HideInInspector]
	public Vector3 velocity;
	
	[HideInInspector]
	public bool isShootingSequenceDone;
	
	/// <summary>
	/// Shared result for sweep tests and linecasts; each cast overwrites it, so read it right after
	/// the cast that filled it.
	/// </summary>
	[HideInInspector]
	public RaycastHit hit;
	
	private Vector3 rayDirection;
	
	private int missChance = 0;
	
	/// <summary>
	/// Destination for RunToLastKnownPosition.
	/// </summary>
	[HideInInspector]
	public Vector3 targetLastPosition;
	
	private float defaultSqrMinimalDistance;
	
	private float mdThreshold;
	private float lastShootTime;
	
	/// <summary>
	/// Fetched in Start; each shot that plays sound requires an AudioSource on this object.
	/// </summary>
	[HideInInspector]
	public AudioSource m_weaponAudioSource;
	
	[HideInInspector]
	public float shotDelay;
	
	private int updateCounter;
	
	/// <summary>
	/// These statics are shared by all AI instances; each instance clears both flags in its Start.
	/// </summary>
	public static Vector3 gPlayerLastPosition;
	public static bool sentPlayerPos;
	public static bool recievedPlayerPos;
	
	/// <summary>
	/// Chosen from the FULL, HALF or LOW potential in Start; bullet hits scale it by 0.75 and
	/// IncreaseAggressionPotential scales it by 1.5, with no upper bound.
	/// </summary>
	[HideInInspector]
	public float currentTacticalFactor;
	
	[HideInInspector]
	public float halfTacticalFactor;
	
	[HideInInspector]
	public float quarterTacticalFactor;
	
	/// <summary>
	/// Stays null when the initial state is DEAD or unset; ChangeCurrentState requires it to be
	/// non-null because it calls Exit on it.
	/// </summary>
	[HideInInspector]
	public State m_currentState;
	
	private ScoutState m_scoutState;
	
	[HideInInspector]
	public bool isFirstTransition;
	
	[HideInInspector]
	public bool isTargetAcquired;
	
	[HideInInspector]
	public bool hasRegisteredTarget;
	
	[HideInInspector]
	public bool hasReachedAttackingDistance;
	
	private bool isThreatened =  false;
	
	[HideInInspector]
	public bool isInCover = false;
	
	/// <summary>
	/// Stays null without a CoverUser component; the cover handlers call into it, so they run only
	/// once Start has subscribed them.
	/// </summary>
	[HideInInspector]
	public CoverUser m_coverUser;
	
	[HideInInspector]
	public bool isMovingIntoCover = false;
	
	[HideInInspector]
	public bool hasMovedIntoCover = false;
	
	[HideInInspector]
	public bool isShooting;
	
	[HideInInspector]
	public bool hasPopped;
	
	[HideInInspector]
	public bool isInPoppingMovement;
	
	
	[HideInInspector]
	public bool hasStartedMovingIntoCover = false;
	
	/// <summary>
	/// Stop radius for RunToLastKnownPosition, squared in Start; THUG1 uses 4 units, giving 16.
	/// </summary>
	private int distanceToLastKnownPosition;
	private int sqrDistanceToLastKnownPosition;
	
	/// <summary>
	/// Set when a pop out of cover finishes and cleared when the character is back in cover.
	/// </summary>
	[HideInInspector]
	public bool canShoot = false;
	
	[HideInInspector]
	public bool hasExitedCover = false;
	
	[HideInInspector]
	public Vector3 currentCoverPointPosition;
	
	[HideInInspector]
	public bool hadVisitedCoverPoint= false;
	
	[HideInInspector]
	public bool isInHalfCoverMode = false;
	
	[HideInInspector]
	public bool hasPoppedUp = false;
	
	/// <summary>
	/// CapsuleCollider.center is a struct property, so cCenter holds a copy that is edited and then
	/// assigned back; the cover handlers switch between a crouched shape (height 1.0, center 0.5)
	/// and a standing shape (height 1.7, center 0.85).
	/// </summary>
	private CapsuleCollider cCollider;
	private Vector3 cCenter;
	
	/**
	 * Pistol variables.
	 * 
	 */	
	[HideInInspector]
	public int pistolBulletCount;
	
	/// <summary>
	/// ReloadPistol refills pistolBulletCount to 6 once this timer passes 1.5 seconds; every Shoot
	/// branch lowers that count, whatever the weapon.
	/// </summary>
	[HideInInspector]
	public float pistolReloadTimer = 0.0f;
	
	//Wait normal shooting (that is not from cover)
	[HideInInspector]
	public float normalShootTimer = 0.0f;
	
	[HideInInspector]
	public float shootFromCoverTimer = 0.0f;
	
	/// <summary>
	/// Start sets this to 4, and every completed shot in Shoot lowers it by one.
	/// </summary>
	[HideInInspector]
	public float shootCounter = 4.0f;
	
	[HideInInspector]
	public float shootTimer = 0.0f;

	[HideInInspector]
	public int blindShootingCounter = 0;
	
	[HideInInspector]
	public float blindShootTimer = 0.0f;
	
	[HideInInspector]
	public WeaponType m_currentWeapon;
	
	/// <summary>
	/// Maximum length of the damage raycast in Shoot and of the pistol tracer.
	/// </summary>
	private float weaponRangeTest = 30.0f;
	
	private EffectsManager m_effectsManager;
	
	[HideInInspector]
	public Vector3 targetCurrentPosition;
	
	[HideInInspector]
	public bool startedWaypointWalk = false;
	
	[HideInInspector]
	public bool playerSpottedinScoutState = false;
	
	[HideInInspector]
	public bool reachedLastWaypoint = false;
	
	[HideInInspector]
	public bool collidedWithObstacle = false;
	
	/// <summary>
	/// Set by SetTargetProperties when the target is in clear sight and within the half field of
	/// view; blocked sight or range clears it.
	/// </summary>
	[HideInInspector]
	public bool isPlayerSpotted = false;
	/// <summary>
	/// Set by OnBulletHit; Shoot returns early while it holds, and Update clears it once the chosen
	/// impact clip's length has elapsed.
	/// </summary>
	private bool isHit = false;
	private float recoverAfterHitTimer = 0.0f;
	private int rIndex = 0;
	
	/// <summary>
	/// Holds the value just passed to SetCurrentAnimationState in most helpers.
	/// </summary>
	[HideInInspector]
	public AnimateState newAnimationState;
	
	/*=================================================*/
	//NEW SECTION -Ending with the newer variables
	/*=================================================*/
	
	
	//Unity3D Events listeners and handler.
	protected void Awake() {
		// Caches the type and components that Start and the per-frame code rely on; a
		// CapsuleCollider is required, because its center is read immediately.
		currentAI_Type = AI_type;
		layerMask = 4096;
		layerMask = ~layerMask;
		cCollider = GetComponent<CapsuleCollider>();
		cCenter = cCollider.center;
		
		m_rigidbody = rigidbody;
		m_animation = animation;
		gotFirstHit = false;
		coreRaycastTimer = 0.0F;
	}
	
	/// <summary>
	/// The initial State is entered before the rest of Start runs, so its Enter sees ranges,
	/// health, counters and animation setup at their values from before Start.
	/// </summary>
	private void Start()
	{
		if (initialGlobalState == AI_State.FRIENDLY) {
			m_currentState = new FriendlyState();
				
		} else if (initialGlobalState == AI_State.HOSTILE) {
			// WaypointShootState needs at least one waypoint; without any the character scouts
			// instead, and the waypoint-shooting flag is cleared so later movement code uses
			// walking mode.
			if (willWaypointShoot == true && waypoints.Count > 0)
			{
				m_currentState = new WaypointShootState();						
			}
			else
			{
				m_currentState = new ScoutState();
				if (willWaypointShoot == true)
				{
					willWaypointShoot = false;
				}
			}
		} else if (initialGlobalState == AI_State.DEAD) {
			isDead = true;
					
		} else {
			Debug.LogError("Please Select an Initial State for the AI");
		}
		
		if (m_currentState != null) {
			m_currentState.Enter(this);
		}
		isShooting = false;
		
		// These checks keep the cover flags consistent: always-in-cover requires canTakeCover, and
		// an always-idle character takes no cover.
		if (canTakeCover == false && isAlwaysInCover == true)
		{
			isAlwaysInCover = false;
		}
		
		if (canTakeCover == true && isAlwaysIdle == true)
		{
			canTakeCover = false;
			if (isAlwaysInCover == true) {
				isAlwaysInCover = false;
			}
		}
		
		isMovingIntoCover = false;
		m_currentWeapon = m_weaponType;
		weaponRangeTest = 30.0f;
		pistolBulletCount = 6;
		shootFromCoverTimer = 0.0f;
		shootCounter = 4;
		
		if(blindShootingDelay <= 0.0f)
		{
			blindShootingDelay = 2.0f;
		}
		
		if (guardWaitTimer <= 0.0f) {
			guardWaitTimer = 2.0f;
		}
		
		if (maxShootErrorAngle > 0.0f) {
			shootErrorAngle = maxShootErrorAngle;
		} else {
			shootErrorAngle = 10.0f;
		}
		
		if (m_bulletShotparticle) {
			m_bulletShotparticle.emit = false;
		}
		
		//Cover System
		m_coverUser = gameObject.GetComponent<CoverUser>();
		
		if (m_coverUser != null)
		{
			m_coverUser.OnEnteredCover += OnEnteredCoverHandler;
			m_coverUser.OnEnteringCover += OnEnteringCoverHandler;
			m_coverUser.OnMovingToCoverPoint += OnMovingToCoverPoint;
			m_coverUser.OnReachedCoverPoint += OnReachedCoverPoint;
			m_coverUser.OnExitedCover += OnExitedCoverHandler;
			
			m_coverUser.OnMovingToCover += OnMovingToCoverHandler;
			m_coverUser.OnEndOfCoverReached += OnEndOfCoverReachedHandler;
			m_coverUser.OnStartedMovingInCover += OnStartedMovingInCoverHandler;
			
			m_coverUser.OnStartedGlancingInCover += OnStartedGlancingInCoverHandler;
			m_coverUser.OnStoppedGlancingInCover += OnStoppedGlancingInCoverHandler;
			
			m_coverUser.OnStartedToPopOutFromCover += OnStartedToPopOutFromCoverHandler;
			m_coverUser.OnPoppedOutFromCover += OnPoppedOutFromCoverHandler;
			
			m_coverUser.OnStartingMovingBackIntoCover += OnStartingMovingBackIntoCoverHandler;
			m_coverUser.OnFinishedMovingBackIntoCover += OnFinishedMovingBackIntoCoverHandler;
		}
		
		// Keeps the sight raycast interval between 0.25 and 1.5 seconds, with 0 treated as a
		// request for the 0.5 second default.
		if (maxCoreRaycastTimer < 0.25)
		{
			if (maxCoreRaycastTimer == 0) {
				maxCoreRaycastTimer = 0.5f;
			} else {
				maxCoreRaycastTimer = 0.25f;	
			}
		} else if (maxCoreRaycastTimer > 1.5) {
			maxCoreRaycastTimer = 1.5f; 
		}
		
		if (maxwaypointShootWaitTime > 0.0f) {
			waypointShootWaitTime = maxwaypointShootWaitTime;
		}
		else
		{
			waypointShootWaitTime = 0.0f;
		}
		
		// Does nothing unless canTurnHostile is set.
		ThreatenAI();
		sentPlayerPos = false;
		m_effectsManager = EffectsManager.instance;
		recievedPlayerPos = false;
		updateCounter = 0;
		
		m_weaponAudioSource = gameObject.GetComponent<AudioSource>();
		
		isHit = false;
		hasRegisteredTarget = false;
		isFirstTransition = true;
		hasLostTarget = false;
		currentGlobalState = initialGlobalState;
		isTargetAcquired = false;
		crossFadeAnimations = true;
		isShootingSequenceDone = true;
		firstCounter = false;
		
		if (muzzleFlash != null) {
			muzzleFlash.emit = false;
		}
		
		currentShootingCounter = 85;
		currentMaxShootingCounter = 100;
		currentMinShootingCounter = 10;
		
		// For example, a maximum of 100 gives a half factor of 50 and a quarter factor of 25.
		if (maxTacticalFactor <= 0) {
			maxTacticalFactor = 100.0f;
		}
		
		halfTacticalFactor = (maxTacticalFactor/2.0f);
		quarterTacticalFactor = (maxTacticalFactor/4.0f);
		
		if (initialTacticalPotential == TacticalPotential.FULL) {
			currentTacticalFactor = maxTacticalFactor;
		} else if (initialTacticalPotential == TacticalPotential.HALF) {
			currentTacticalFactor = halfTacticalFactor;
		} else if (initialTacticalPotential == TacticalPotential.LOW) {
			currentTacticalFactor = quarterTacticalFactor;
		} else {
			Debug.LogError("Please Select an Initial Aggression Potential Value");
		}
		
		shotDelay = 2.0f;
		// The check below is overridden right away, so shootingDelay always ends up at 3.
		if (shootingDelay <= 0) {
			shootingDelay = 1.0f;
		}
		
		shootingDelay = 3.0f;
		shootingTimer = 0.0f;
		layerMask = 256;
		
		// A negative maximum leaves the character with no grenades.
		if (maxGrenadeCount > 0) {
			currentGrenadeCount = maxGrenadeCount;
		} else {
			currentGrenadeCount = 0;
		}
		
		if (maxGrenadeThrowDelay <= 0) {
			maxGrenadeThrowDelay = 15f;
		}

		// Each type supplies its own damage range, distances, health, player damage and miss
		// chance; DEFAULT has no case, and BOSS only forces isAlwaysIdle.
		switch (currentAI_Type) {
			case AI_Type.THUG1:
				minDamage = 10;
				maxDamage = 20;
				distanceToLastKnownPosition = 4;
				// A field of view outside 180..360, such as 90, falls back to 180.
				if (maxFieldOfView >= 180 && maxFieldOfView <= 360) {
					fieldOfView = maxFieldOfView;
				} else {
					fieldOfView = 180;
				}
				
				// Both distances must be positive to be used; a view distance of 30 with an attack
				// distance of 0 falls back to 40 and 25 together.
				if (maxViewDistance > 0 && maxAttackingDistance > 0) {
					viewDistance = maxViewDistance;
					attakingDistance = maxAttackingDistance;
				} else {
					viewDistance = 40;
					attakingDistance = 25;					
				}
				
				if (maxMinimalDistance > 0) {
					minimalDistance = maxMinimalDistance;
				} else {
					minimalDistance = 5;	
				}
				weaponRange = 20.0f;
				
				if (maxHealth > 0) {
					currentHealth = maxHealth;
				} else {
					currentHealth = 100;
				}
				
				if (maxDamageToPlayer > 0) {
					damageToPlayer = maxDamageToPlayer;
				} else {
					damageToPlayer = 10;
				}
				
				if (maxMissChance > 0) {
					missChance = maxMissChance;	
				} else {
					missChance = 10;
				}
			break;
			
			case AI_Type.THUG2:
				minDamage = 80;
				maxDamage = 100;
				distanceToLastKnownPosition = 6;
				if (maxFieldOfView >= 180 && maxFieldOfView <= 360) {
					fieldOfView = maxFieldOfView;
				} else {
					fieldOfView = 180;
				}				
				
				// The three custom distances must be positive, or all four defaults are used
				// together. The maximum distance keeps its default.
				if (maxViewDistance > 0 && maxAttackingDistance > 0 && maxMinimalDistance > 0) {
					viewDistance = maxViewDistance;
					attakingDistance = maxAttackingDistance;
					minimalDistance = maxMinimalDistance;
					maximumDistance = 19;
				} else {
					viewDistance = 100;
					attakingDistance = 80;
					minimalDistance = 10;
					maximumDistance = 19;
				}			
				weaponRange = 100.0f;

				if (maxHealth > 0) {
					currentHealth = maxHealth;
				} else {
					currentHealth = 150;
				}
				
				if (maxDamageToPlayer > 0) {
					damageToPlayer = maxDamageToPlayer;
				} else {
					damageToPlayer = 3;
				}
				
				missChance = 10;
			break;
			
			// With designer distances, maximumDistance is left untouched; only the default branch
			// sets it to 15.
			case AI_Type.SNIPER:
				isAlwaysIdle = true;
				if (maxFieldOfView >= 180 && maxFieldOfView <= 360) {
					fieldOfView = maxFieldOfView;
				} else {
					fieldOfView = 360;
				}				
					
				if (maxViewDistance > 0 && maxAttackingDistance > 0 && maxMinimalDistance > 0) {
					viewDistance = maxViewDistance;
					attakingDistance = maxAttackingDistance;
					minimalDistance = maxMinimalDistance;
				} else {
					viewDistance = 50;
					attakingDistance = 40;
					minimalDistance = 15;
					maximumDistance = 15;
				}			
				weaponRange = 50.0f;
				if (maxHealth > 0) {
					currentHealth = maxHealth;
				} else {
					currentHealth = 100;
				}
				// The field of view is forced to 360 whatever the check above chose.
				fieldOfView = 360.0f;
				
				if (maxDamageToPlayer > 0) {
					damageToPlayer = maxDamageToPlayer;
				} else {
					damageToPlayer = 4;
				}
				
				missChance = 60;
			break;
			
			case AI_Type.BOSS:
				isAlwaysIdle = true;
			break;
		}
		// Squared once here so that the per-frame tests compare sqrMagnitude values;
		// distanceToLastKnownPosition is an int, so its square is an int too.
		sqrViewDistance = viewDistance * viewDistance;
		sqrMinimalDistance = minimalDistance * minimalDistance;
		sqrAttakingDistance = attakingDistance * attakingDistance;
		sqrWaypointModusMinimalDistance = waypointModusMinimalDistance * waypointModusMinimalDistance;
		sqrWeaponRange = weaponRange * weaponRange;
		sqrMaximumDistance = maximumDistance * maximumDistance;
		
		// Keeps the squared minimal distance from Start as a fixed copy of the initial value.
		defaultSqrMinimalDistance = sqrMinimalDistance;
		
		sqrDistanceToLastKnownPosition = distanceToLastKnownPosition * distanceToLastKnownPosition;
		halfFieldOfView = fieldOfView / 2;
		
		// Rotation is frozen so that physics cannot tip or spin the body; RotateTo sets the facing
		// directly instead.
		m_rigidbody.useGravity = true;
		m_rigidbody.freezeRotation = true;
		
		if (m_currentWeapon == WeaponType.RPG && !isAlwaysIdle) {
			isAlwaysIdle = true;
		}
		
		// Without an assigned spawnPoint, the child named SpawnPoint is used; the loop does not
		// stop at the first match, so the last match wins.
		if(spawnPoint == null) {
			Transform[] childTransforms = GetComponentsInChildren<Transform>();
			foreach(Transform t in childTransforms) {
				if(t.gameObject.name == "SpawnPoint") {
					spawnPoint = t;
				}
			}
		}
		// Any collider on the spawn point is removed before projectiles, tracers and grenades are
		// spawned there.
		if(spawnPoint != null && spawnPoint.collider != null) {
			Destroy(spawnPoint.collider);
		}
		
		// Grenade must carry an AIGrenade component, because its spawnPoint is assigned without a
		// null check.
		if (Grenade != null) {
			aiGrenade = Grenade.gameObject.GetComponent<AIGrenade>();	
			aiGrenade.spawnPoint = spawnPoint;
		}

		// Bosses use their own clip list; the other types set up the named clip fields and
		// ImpactAnimations.
		if (currentAI_Type == AI_Type.BOSS) {
			InitBossAnimations();
		} else {
			InitAnimations();
		}
	}
	
	/// <summary>
	/// Only this method assigns myTargetPoint and otherTargetPoint, which the movement and sight
	/// code use; target must be set, and each point is the first TargetPointBehaviour found in the
	/// hierarchy, including the object itself.
	/// </summary>
	public void InitializeTargetPoint()
	{
		if (GetComponentInChildren<TargetPointBehaviour>() != null)
		{
			TargetPointBehaviour t = GetComponentInChildren<TargetPointBehaviour>();
			myTargetPoint = t.gameObject.transform;
			myTargetPointPosition = myTargetPoint.position;			
		} else {
			Debug.LogError("AI Character has no TargetPoint.");
		}
		if (target.gameObject.GetComponentInChildren<TargetPointBehaviour>() != null)
		{
			TargetPointBehaviour t = target.gameObject.GetComponentInChildren<TargetPointBehaviour>();
			otherTargetPoint =  t.gameObject.transform;	
		} else {
			Debug.LogError("Target has no TargetPoint.");
		}
	}
	
	public bool IsPlayerSpotted()
	{
		return isPlayerSpotted;
	}
	
	/// <summary>
	/// Stops when the sweep finds something within 1 unit ahead or when the target point is within
	/// distanceToLastKnownPosition; THUG1 at 3 units away gives 9 &lt;= 16 and stops. Otherwise it
	/// runs along myTargetPoint's forward axis while RotateTo turns it gradually.
	/// </summary>
	public void RunToLastKnownPosition()
	{	
		Vector3 targetVector =  targetLastPosition - myTargetPointPosition;
		RotateTo(targetLastPosition);
		
		if (m_rigidbody.SweepTest(transform.forward, out hit, 1.0f) == true)
		{
			SetVelocityZero();
			SetRigidbodyVeclocity(velocity);

			newAnimationState = AnimateState.idleAim;
			SetCurrentAnimationState(newAnimationState);
		}
		else if (targetVector.sqrMagnitude <= sqrDistanceToLastKnownPosition)
		{
			SetVelocityZero();
			SetRigidbodyVeclocity(velocity);

			newAnimationState = AnimateState.idleAim;
			SetCurrentAnimationState(newAnimationState);
		}
		else
		{
			velocity = myTargetPoint.TransformDirection(Vector3.forward * runSpeed);
			m_rigidbody.velocity = velocity;

			newAnimationState = AnimateState.run;
			SetCurrentAnimationState(newAnimationState);
			
			ObstacleAvoidance();
		}
	}
	
	
	public void RunToTargetCurrentPosition ()
	{
		
	}
	
	
	/// <summary>
	/// The local velocity hides the field, so this method leaves the shared velocity unchanged.
	/// Reaching minimalDistance clears recievedPlayerPos, and CheckBarredWay can advance
	/// currentWaypoint even though pos is not a waypoint.
	/// </summary>
	public void RunToPosition(Vector3 pos)
	{
		Vector3 velocity;
		Vector3 targetVector = pos - myTargetPointPosition;
		RotateTo(pos);
		
		if (targetVector.sqrMagnitude <= sqrMinimalDistance)
		{
			velocity = Vector3.zero;
			m_rigidbody.velocity = velocity;
			currentAnimationState = AnimateState.idleAim;	
			recievedPlayerPos = false;
		}
		else{
			velocity = myTargetPoint.TransformDirection(Vector3.forward * runSpeed);			
			CheckBarredWay(pos);
			
			currentAnimationState = AnimateState.run;
			m_rigidbody.velocity = velocity;
			ObstacleAvoidance();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Order per frame: advance the shot timer, run AI (state logic and movement), turn the
		// chosen animation state into a clip, then handle hit recovery.
		float maxAnimTime = 0.0f;
		shootingTimer += Time.deltaTime;
		
		AI();
		
		if (currentAI_Type == AI_Type.BOSS) {
			PlayBossAnimations();
		} else {
			PlayAnimation();	
		}
		
		if (isHit == true)
		{
			recoverAfterHitTimer += Time.deltaTime;
			
			// Each pass crossfades the same clip rIndex, so the effect is one crossfade per frame,
			// and maxAnimTime becomes that clip's length; with an empty list maxAnimTime stays 0,
			// and isHit clears on the first frame that advances the timer.
			for (int i = 0; i < ImpactAnimations.Count; i++)
			{
				m_animation.CrossFade(ImpactAnimations[rIndex].name);
				
				maxAnimTime = ImpactAnimations[rIndex].length;
			}			
		}
		
		// Also runs when not hit, which keeps the timer at zero until the next hit.
		if (recoverAfterHitTimer > maxAnimTime)
		{
			recoverAfterHitTimer = 0.0f;
			isHit = false;					
		}
	}
	
	/// <summary>
	/// Health is checked before anything else, so a character shot to zero or below dies on this
	/// pass even when isUseless is set.
	/// </summary>
	void AI () {	
		if (myTargetPoint != null) {
			myTargetPointPosition = myTargetPoint.position;
		}
		
		if (currentHealth <= 0)
		{
			isDead = true;
		}
		
		if(isDead == false)
		{
			if(isUseless == false)
			{
				// Visibility is refreshed before Execute, so the state decides on this frame's
				// sight data.
				if (isTargetAcquired == true)
				{
					SetTargetProperties();
				}
				if (m_currentState != null) {
					m_currentState.Execute(this);
				}
			}
		}
		else
		{
			ExecuteDeadState();
		}
	}
	
	/// <summary>
	/// Runs once: Destroy at the end removes the object before the next frame, and OnDestroy then
	/// raises onIsDead because isDead is still true.
	/// </summary>
	private void ExecuteDeadState()
	{
		if (isDead == true)
		{
			// Trigger the EventHandler.
			OnIsDead(gameObject, null);
			SendMessageUpwards("OnEnemyDie", SendMessageOptions.DontRequireReceiver);
			
			if(spawnGun != null) {
				Instantiate(spawnGun, gameObject.transform.position, gameObject.transform.rotation);
			}
			// The character's collider is disabled before the ragdoll is spawned at the same
			// position and rotation.
			collider.enabled = false;
			if(spawnRagdoll != null) {
				GameObject ragdoll=(GameObject)Instantiate(spawnRagdoll, gameObject.transform.position, gameObject.transform.rotation);
				TELSALIA.AnimUtilities.CopyTransformsRecurse(transform, ragdoll.transform, Vector3.zero);
				// killingHit is set when a hit drops health to zero or below.
				if(killingHit != null) {
					// A bullet kill pushes the ragdoll with a random horizontal impulse of up to
					// 10 units on x and z, except for guards. Every non-bullet damage type takes
					// the explosion path, and the cast requires killingHit to be an
					// ExplosionDamage; the force uses its power, position and radius with an
					// upward modifier of 2.
					if(killingHit.damageType == DamageType.Bullet){
						if(!isGuard) {
							ragdoll.GetComponentInChildren<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-10.0f, 10.0f), 0, UnityEngine.Random.Range(-10.0f, 10.0f)), ForceMode.Impulse);
						}
					} else {
						ExplosionDamage e = (ExplosionDamage)killingHit;
						ragdoll.GetComponentInChildren<Rigidbody>().AddExplosionForce(e.power, e.explosionPos, e.radius, 2.0f, ForceMode.Impulse);
					}
				}
			}
			Destroy(this.gameObject);
		}
	}
	
	public void ThreatenAI() {
		if (canTurnHostile == true) {
			isThreatened = true;	
		}
	}
	
	public bool IsThreatened() {
		return isThreatened;	
	}
	
	public void StayAlert()
	{
		m_rigidbody.velocity = Vector3.zero;
		newAnimationState = AnimateState.idleAim;
		SetCurrentAnimationState(newAnimationState);
	}
	
	/// <summary>
	/// Reports a barrier only when the first thing hit on the line, masked by layerMask, is not the
	/// Player object.
	/// </summary>
	private bool CheckBarrier(Vector3 start, Vector3 end) {
		RaycastHit tempHit = new RaycastHit();
		bool barrier = false;
			
		if (Physics.Linecast(start, end, out tempHit, layerMask) && tempHit.collider.gameObject != Player) {
			barrier = true;
		}
		return barrier;
	}
	
	/// <summary>
	/// Writes only the velocity field; the rigidbody keeps moving until SetRigidbodyVeclocity is
	/// called with it.
	/// </summary>
	public void SetVelocityZero()
	{
		velocity = Vector3.zero;
	}
	
	public void SetRigidbodyVeclocity(Vector3 v)
	{
		m_rigidbody.velocity = v;
	}
	
	public void SetCurrentAnimationState(AnimateState a)
	{
		currentAnimationState = a;
	}
	
	/// <summary>
	/// Has no cap; 50 becomes 75, then 112.5.
	/// </summary>
	public void IncreaseAggressionPotential()
	{
		currentTacticalFactor *= 1.5f; 
	}
	
	/// <summary>
	/// The old state's Exit always runs before the new state's Enter, and m_currentState must not
	/// be null when this is called.
	/// </summary>
	public void ChangeCurrentState(State newState) {
		m_currentState.Exit(this);
		m_currentState = newState;
		m_currentState.Enter(this);	
	}
	
	public void PlayAnimationTemp(string anim) {
		m_animation.Play(anim);
	}
	
	public void Stop()
	{
		SetVelocityZero();		
		SetRigidbodyVeclocity(velocity);

		newAnimationState = AnimateState.idleAim;
		SetCurrentAnimationState(newAnimationState);
	}
	
	/// <summary>
	/// Resets walkSpeed to 1 on every call, which replaces any inspector value, then walks toward
	/// the last visible target position.
	/// </summary>
	public void WalkForward()
	{
		walkSpeed = 1.0f;
		RotateTo(targetProps.lastVisiblePosition);
		velocity = myTargetPoint.TransformDirection(Vector3.forward * walkSpeed);
		
		newAnimationState = AnimateState.walkAim;
		SetCurrentAnimationState(newAnimationState);
		SetRigidbodyVeclocity(velocity);
		ObstacleAvoidance();
	}
	
	/// <summary>
	/// The timer is not advanced here, so a refill happens only after other code has pushed it past
	/// 1.5 seconds.
	/// </summary>
	public void ReloadPistol() {
		if (pistolReloadTimer > 1.5f) {
			pistolBulletCount = 6;
			pistolReloadTimer = 0.0f;
		}
	}
	
	/// <summary>
	/// Each call turns toward the target, adds random spread, stops movement unless the character
	/// can take cover, and then fires the selected weapon. Nothing fires while a hit reaction plays
	/// or when the player is dead. RIFLE has no case below, so it only turns and stops.
	/// </summary>
	public void Shoot(WeaponType cWeapon) {
		if (isHit == true) {
			return;
		}
		
		RotateTo(targetProps.lastVisiblePosition);

		//Introducing spread
		float spreadRatio = shootCurve.Evaluate(UnityEngine.Random.Range(-1.0f, 1.0f));
		// For example, a curve output of 0.5 with a 2 degree error angle gives 1 degree, converted
		// to radians for Cos and Sin.
		float currentError = spreadRatio * shootErrorAngle;
		currentError *= Mathf.Deg2Rad;
 		BulletDamage bd;
		
 		RaycastHit hit = new RaycastHit();

		// Aims at the target transform's position, not at otherTargetPoint.
		Vector3 rayDirection = target.position - myTargetPointPosition;

		if (canTakeCover == false)
		{
			SetVelocityZero();
			SetRigidbodyVeclocity(velocity);

			newAnimationState = AnimateState.idleAim;
			SetCurrentAnimationState(newAnimationState);
		}
		
		bool canSpreadTake = false;
		
		int tmp = UnityEngine.Random.Range (0,100);
		if (tmp < shootErrorAngle) {
			canSpreadTake = true;
		}
		// The first pair rotates the direction in the XY plane and the second rotates the result
		// in the ZX plane, both by the same error angle, so one random value tilts and swings the
		// shot.
		float rayDirectionXZ = rayDirection.x * Mathf.Cos(currentError) - rayDirection.y * Mathf.Sin(currentError);
		float rayDirectionXY = rayDirection.y * Mathf.Cos(currentError) + rayDirection.x * Mathf.Sin(currentError);
		
		rayDirection.x = rayDirectionXZ;
		rayDirection.y = rayDirectionXY;
		
		float rayDirectionZY = rayDirection.z * Mathf.Cos(currentError) - rayDirection.x * Mathf.Sin (currentError);
		rayDirectionXZ = rayDirection.z * Mathf.Sin(currentError) + rayDirection.x * Mathf.Cos(currentError);
		
		rayDirection.z = rayDirectionZY;
		rayDirection.x = rayDirectionXZ;

		// Reads the player controller's static state; when the player is dead the shot timer
		// resets and nothing is fired, though the turn and stop above have already been applied.
		if (TPSController._state.dead) {
			shootTimer = 0.0f;
			return;
		}

		switch (cWeapon)
		{
			case WeaponType.PISTOL:
			{
	 			PlayAnimationTemp(fightAnimation);
				showFlash();
				m_weaponAudioSource.Play();
				
				// The Player receives OnBulletHit when it is struck first, and OnBulletMiss with
				// the details of whatever was struck otherwise; when nothing is hit within 30
				// units, no message is sent.
				float tracerDistance = 0.0f;
				if (Physics.Raycast(myTargetPointPosition, rayDirection, out hit, weaponRangeTest, collidableLayers)) {
		 			Ray r = new Ray(myTargetPointPosition, rayDirection);
		 			bd = new BulletDamage(damageToPlayer, this.gameObject, r, hit, WeaponName.Pistol);
			 		if (hit.collider.gameObject == Player) {
			 			Player.SendMessage("OnBulletHit", bd, SendMessageOptions.DontRequireReceiver);
			 		} else {
						Player.SendMessage("OnBulletMiss", bd, SendMessageOptions.DontRequireReceiver);
			 		}
					tracerDistance = hit.distance;
		 		} else {
					tracerDistance = weaponRangeTest;
		 		}
				
	 			// The tracer travels at 200 units per second for distance/200 seconds, so it ends
	 			// at the hit point; a hit at 15 units gives 0.075 seconds.
	 			if(m_bulletTrail) {
					GameObject tracerInstance=(GameObject)Instantiate(m_bulletTrail, spawnPoint.position, spawnPoint.transform.rotation);
					tracerInstance.SendMessage("FireBulletProper", new VelocityAndTime(rayDirection.normalized * 200, tracerDistance/200), SendMessageOptions.DontRequireReceiver);
	 			}
				
				shootCounter = shootCounter - 1;
				pistolBulletCount = pistolBulletCount - 1;
				shootTimer = 0.0f;
			}
			break;
			
			
			case WeaponType.UZI:
			{
				PlayAnimationTemp(fightAnimation);
				showFlash();
				m_weaponAudioSource.Play();
				if (m_bulletShotparticle) {
					m_bulletShotparticle.worldVelocity = rayDirection * m_bulletSpeed;
					m_bulletShotparticle.Emit();
				}
				
				if(m_bulletTrail) {
					GameObject tracerInstance=(GameObject)Instantiate(m_bulletTrail, spawnPoint.position, spawnPoint.transform.rotation);
					// Unlike the pistol tracer, the direction here is not normalized, so tracer
					// speed grows with the distance to the target.
					tracerInstance.SendMessage("FireBullet", rayDirection * m_bulletSpeed, SendMessageOptions.DontRequireReceiver);
				}
				
				if (Physics.Raycast(myTargetPointPosition, rayDirection, out hit, weaponRangeTest, collidableLayers)) {
					Ray r = new Ray(myTargetPointPosition, rayDirection);
		 			bd = new BulletDamage(damageToPlayer, this.gameObject, r, hit, WeaponName.Pistol);				
					if (hit.collider.gameObject == Player) {
						Player.SendMessage("OnBulletHit", bd, SendMessageOptions.DontRequireReceiver);
					} else {
						Player.SendMessage("OnBulletMiss", bd, SendMessageOptions.DontRequireReceiver);
					}
				}
				shootCounter = shootCounter - 1;
				pistolBulletCount = pistolBulletCount - 1;
				shootTimer = 0.0f;
			}
			break;
			
			case WeaponType.RPG:
			{
				// The projectile flies along the spawn point's forward axis, rotated by the same
				// spread as the ray; the raycast below sends no damage, so damage comes from the
				// spawned projectile itself.
				Vector3 direction = spawnPoint.transform.forward;
				Debug.DrawRay (spawnPoint.position, direction, Color.blue, 20);
				float yDirection = direction.x * Mathf.Cos(currentError) - direction.y * Mathf.Sin(currentError);
				float zDirection = direction.y * Mathf.Cos(currentError) + direction.x * Mathf.Sin(currentError);
				
				direction.x = yDirection;
				direction.y = zDirection;
				
				float xDirection = direction.z * Mathf.Cos(currentError) - direction.x * Mathf.Sin(currentError);
				yDirection = direction.z * Mathf.Sin(currentError) + direction.x * Mathf.Cos(currentError);
				
				direction.z = xDirection;
				direction.x = yDirection;
				
				PlayAnimationTemp(fightAnimation);
				if (projectile != null) {
					GameObject newPro = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);
					if (projectileForce > 0) {
						newPro.rigidbody.AddForce(direction * projectileForce);
					}
					
					if (projectileLifetime > 0) {
						Destroy(newPro, projectileLifetime);
					}
				}
				
				if (Physics.Raycast(myTargetPointPosition, rayDirection, out hit, weaponRangeTest, collidableLayers)) {
					if (hit.collider.gameObject == Player) {
						
					}
				}
				shootCounter = shootCounter - 1;
				pistolBulletCount = pistolBulletCount - 1;
				shootTimer = 0.0f;
			}
			break;
			
			case WeaponType.M16:
			{
				PlayAnimationTemp(fightAnimation);
				showFlash();
				m_weaponAudioSource.Play();
				if (m_bulletShotparticle) {
					m_bulletShotparticle.worldVelocity = rayDirection * m_bulletSpeed;
					m_bulletShotparticle.Emit();
				}
				
				if(m_bulletTrail) {
					GameObject tracerInstance=(GameObject)Instantiate(m_bulletTrail, spawnPoint.position, spawnPoint.transform.rotation);
					tracerInstance.SendMessage("FireBullet", rayDirection * m_bulletSpeed, SendMessageOptions.DontRequireReceiver);
				}
				
				if (Physics.Raycast(myTargetPointPosition, rayDirection, out hit, weaponRangeTest, collidableLayers)) {
					Ray r = new Ray(myTargetPointPosition, rayDirection);
		 			bd = new BulletDamage(damageToPlayer, this.gameObject, r, hit, WeaponName.Pistol);
			 		if (hit.collider.gameObject == Player) {
			 			Player.SendMessage("OnBulletHit", bd, SendMessageOptions.DontRequireReceiver);
			 		} else {
						Player.SendMessage("OnBulletMiss", bd, SendMessageOptions.DontRequireReceiver);
			 		}
		 		}
				shootCounter = shootCounter - 1;
				pistolBulletCount = pistolBulletCount - 1;
				shootTimer = 0.0f;
			}
			break;
		}
	}
	
	public void FireWeapon () {
		
	}
	
	public void BlindShoot()
	{
		RotateTo(targetProps.lastVisiblePosition);

		SetVelocityZero();
		SetRigidbodyVeclocity(velocity);

		newAnimationState = AnimateState.idleAim;
		SetCurrentAnimationState(newAnimationState);

		PlayAnimationTemp(fightAnimation);
		showFlash();
		
		m_weaponAudioSource.Play();
		blindShootingCounter = blindShootingCounter - 1;
		blindShootTimer =0.0f;
	}
	
	/// <summary>
	/// Moves along the waypoints while chasing, staying still during a hit pause, and creates left
	/// and right waypoints when the list is empty. Reaching a waypoint advances the index and
	/// starts a random wait of up to chaseWaitingMaxTime, during which isWaiting keeps velocity at
	/// zero.
	/// </summary>
	public void WaypointRun()
	{
		if (pauseMovement == true)
		{
			pauseMovementTimer += Time.deltaTime;
			
			velocity = Vector3.zero;
			m_rigidbody.velocity = velocity;
		}
		
		if (pauseMovementTimer > 1.5f)
		{
			pauseMovement = false;
			pauseMovementTimer = 0.0f;
		}

		if (pauseMovement == false)
		{
			// A destroyed current waypoint empties the whole list, and the empty check below then
			// replaces it with generated waypoints.
			if (waypoints.Count > 1 && waypoints[currentWaypoint] == null) {
				ClearWaypoints();
			}
			if (waypoints.Count == 0) {
				SetDynamicWaypoints();
			}
			
			// Indexed before the bounds check below, so currentWaypoint must already be within the
			// list.
			RotateTo(waypoints[currentWaypoint].position);
			CheckBarredWay(waypoints[currentWaypoint].position);
			if (waypoints.Count > currentWaypoint)
			{
				Vector3 waypointVector = waypoints[currentWaypoint].position;
				Vector3 runVelocity = myTargetPoint.TransformDirection(Vector3.forward * runSpeed);
				if((waypointVector - myTargetPointPosition).sqrMagnitude > sqrWaypointModusMinimalDistance) {
					if(willChasePlayer == true) {
						currentAnimationState = AnimateState.run;
					} else {
						currentAnimationState = AnimateState.run;
					}
				} else {
					IncrementWayPoint();
					if(chaseWaitingMaxTime > 0) {
						// The wait lasts a random time of up to chaseWaitingMaxTime.
						StartCoroutine(Wait(UnityEngine.Random.Range(0.0f,chaseWaitingMaxTime)));				
					}
				}
				// Overlapping Wait coroutines share isWaiting, so the first one to finish clears
				// it while a later one is still running.
				if(isWaiting == true) {
					currentAnimationState = AnimateState.idleAim;
					velocity = Vector3.zero;
				} else {
					velocity = runVelocity;
				}
				m_rigidbody.velocity = velocity;
				ObstacleAvoidance();
			} else {
				ClearWaypoints();
			}
		}
	}
	
	public void FullFOV() {
		fieldOfView = 360;
		halfFieldOfView = 180;
	}
	
	/// <summary>
	/// Called every frame while a throw is in progress. At 0.75 seconds one grenade is spawned with
	/// a force of 60 times the vector from the spawn point to the target, so a target 10 units away
	/// gets a force of 600; at 1.5 seconds the throw resets and one grenade is used up.
	/// </summary>
	public void ThrowGrenade () {
		isThrowingGrenadeTimer += Time.deltaTime;
		
		newAnimationState = AnimateState.GrenadeThrow;
		SetCurrentAnimationState(newAnimationState);
		
		Vector3 velocity;
		velocity = target.position - spawnPoint.position;

		//Instantiate
		if (isThrowingGrenadeTimer > 0.75f && grenadeInstantiated == false && Grenade != null) {
			GameObject gr = (GameObject)Instantiate(Grenade, spawnPoint.position, spawnPoint.transform.rotation);
			gr.rigidbody.AddForce(velocity * 60);
			grenadeInstantiated = true;
		}
		
		if (isThrowingGrenadeTimer > 1.5f) {
			isThrowingGrenadeTimer = 0.0f;
			willThrowGrenade = false;
			grenadeInstantiated = false;	
			currentGrenadeCount = currentGrenadeCount - 1;
		}
	}
	
	public void ChangeTargetLastVisiblePosition(Vector3 newPos) {
		targetProps.lastVisiblePosition = newPos;
	}
	
	/// <summary>
	/// Follows the waypoints in one of two modes chosen by willWaypointShoot. Walking mode uses
	/// idle, walk and run poses and stops once reachedLastWaypoint is set. Aiming mode uses walkAim
	/// and RunAim poses and sets reachedLastWaypoint when the index moves past the end. A hit pause
	/// holds the character still for 1.0 second in both modes.
	/// </summary>
	public void WayPointTraverse()
	{
		bool willWaypointShoot2 = true;
		Vector3 moveVelocity;
		if (pauseMovement == true)
		{
			pauseMovementTimer += Time.deltaTime;
			velocity = Vector3.zero;
			m_rigidbody.velocity = velocity;
		}
		
		if (pauseMovementTimer > 1.0f)
		{
			pauseMovement = false;
			pauseMovementTimer = 0.0f;
		}
		
		bool willWalk = willWaypointShoot;
		if (willWalk == false) {
			if (pauseMovement == false)
			{
			if (reachedLastWaypoint == false)
			{
			startedWaypointWalk = true;
			if (waypoints.Count > 1 && waypoints[currentWaypoint] == null) {
			 ClearWaypoints();
			}
			
			if (waypoints.Count > currentWaypoint) {
				RotateTo(waypoints[currentWaypoint].position);
				CheckBarredWay(waypoints[currentWaypoint].position);
				Vector3 waypointVector = waypoints[currentWaypoint].position;
				
				if(willWaypointRun == true)
				{
					// The raise to at least 4 is permanent, so later running elsewhere also uses
					// the higher speed.
					if(runSpeed < 4.0f)
					{
						runSpeed = 4.0f;
					}
					
					moveVelocity = myTargetPoint.TransformDirection(Vector3.forward * runSpeed);				
				}
				else
				{
					moveVelocity = myTargetPoint.TransformDirection(Vector3.forward * walkSpeed);
				}

				
				Vector3 wayPointVector2 = waypointVector - myTargetPointPosition;
				
				if(wayPointVector2.sqrMagnitude > sqrWaypointModusMinimalDistance) {
					
					if(willWaypointRun == true)
					{
						newAnimationState = AnimateState.run;
						SetCurrentAnimationState(newAnimationState);
					}
					else
					{
						newAnimationState = AnimateState.walk;
						SetCurrentAnimationState(newAnimationState);
					}
				
					
				} else {
					IncrementWayPoint();
					if(waitingMaxTime > 0) {
						StartCoroutine(Wait(UnityEngine.Random.Range(0.0f,waitingMaxTime)));				
					}
				}
				if(isWaiting == true) {
					newAnimationState = AnimateState.idle;
					SetCurrentAnimationState(newAnimationState);
					velocity = Vector3.zero;
				} else {
					velocity = moveVelocity;
				}
				m_rigidbody.velocity = velocity;
				ObstacleAvoidance();
			} else {
				Debug.Log("Clearing WayPOints");
				ClearWaypoints();
			}
			}
			}
		} else if (willWalk == willWaypointShoot2) {
			if (pauseMovement == false)
			{
				if (waypoints.Count > currentWaypoint)
				{
					RotateTo(waypoints[currentWaypoint].position);
					CheckBarredWay(waypoints[currentWaypoint].position);
					Vector3 waypointVector = waypoints[currentWaypoint].position;
					
					if(willWaypointRun == true)
					{
						moveVelocity = myTargetPoint.TransformDirection(Vector3.forward * runSpeed);				
					}
					else
					{
						moveVelocity = myTargetPoint.TransformDirection(Vector3.forward * walkSpeed);
					}

					Vector3 waypointVector2 = waypointVector - myTargetPointPosition;
					if(waypointVector2.sqrMagnitude > sqrWaypointModusMinimalDistance) {
						if(willWaypointRun == true)
						{
							newAnimationState = AnimateState.RunAim;
							SetCurrentAnimationState(newAnimationState);	
						}
						else
						{
							newAnimationState = AnimateState.walkAim;
							SetCurrentAnimationState(newAnimationState);
						}	
					
					} else {					
						// In aiming mode the index can reach waypoints.Count; for 3 waypoints it
						// goes 0, 1, 2, 3, and at 3 the bounds check fails and the route is marked
						// finished.
						IncrementWayPoint();
						if(waypointShootWaitTime > 0) {
							StartCoroutine(Wait(UnityEngine.Random.Range(0.0f, waypointShootWaitTime)));				
						}
					}
					if(isWaiting == true) {
						
						newAnimationState = AnimateState.idleAim;
						SetCurrentAnimationState(newAnimationState);
						
						velocity = Vector3.zero;
					} else {
						velocity = moveVelocity;
					}
					m_rigidbody.velocity = velocity;				
					ObstacleAvoidance();
				} else {
					reachedLastWaypoint = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the moving flags once the CoverUser reports that cover has been entered, which also
	/// stops OnReachedCoverPoint from entering again.
	/// </summary>
	public void OnEnteredCoverHandler(object sender, CoverEntryEventArgs e){
		isInCover = true;
		isMovingIntoCover = false;
		isInPoppingMovement = false;
	}
	
	/// <summary>
	/// Half cover switches to the crouched collider shape and pose, and FULL tactical potential
	/// then keeps the character in cover. Any other cover mode keeps the standing shape and uses
	/// the stand-aim pose.
	/// </summary>
	public void OnEnteringCoverHandler(object sender, CoverEntryEventArgs e){
		if(m_coverUser.CurrentCoverMode == CoverMode.Half){
			
			cCenter.y = 0.5f;
			isInHalfCoverMode = true;
			newAnimationState = AnimateState.CrouchIdle;
			SetCurrentAnimationState(newAnimationState);
			cCollider.height = 1.0f;
			cCollider.center = cCenter;
		
			if(initialTacticalPotential == TacticalPotential.FULL && isAlwaysInCover == false){
				isAlwaysInCover = true;
			}
		}
		else{
			isInHalfCoverMode = false;	
			newAnimationState = AnimateState.CoverStandAim;
			SetCurrentAnimationState(newAnimationState);
		}	
		hasMovedIntoCover = true;
		hasExitedCover = false;
	}
	
	/// <summary>
	/// Restores the standing collider only when leaving half cover, and clears every cover progress
	/// flag so the next approach starts over.
	/// </summary>
	public void OnExitedCoverHandler(object sender, EventArgs e){
		if(isInHalfCoverMode == true)
		{
			cCenter.y = 0.85f;
			cCollider.height = 1.7f;
			cCollider.center = cCenter;
		}
		hasExitedCover = true;
		isInCover = false;
		isInPoppingMovement = false;
		hasMovedIntoCover = false;
		hasStartedMovingIntoCover = false;
		isInHalfCoverMode = false;
		
		if(hasPopped == true){
			hasPopped =  false;
		}
	}
	
	public void OnMovingToCoverHandler(object sender, OnMovingToCoverArgs e) {
	}
	
	public void OnEndOfCoverReachedHandler(object sender, MovingInCoverEventArgs e) {
	}
	
	public void OnStartedMovingInCoverHandler(object sender, MovingInCoverEventArgs e) {
	}
	
	public void OnStartedGlancingInCoverHandler(object sender, StartedGlancingInCoverArgs e) {
	}
	
	public void OnStoppedGlancingInCoverHandler(object sender, object a) {
    }
  
  /// <summary>
  /// Stands the collider up before the pop-out starts, so the body matches the aiming pose while it
  /// is exposed.
  /// </summary>
  public void OnStartedToPopOutFromCoverHandler(object sender, PoppingFromCoverEventArgs e){
	if(isInHalfCoverMode == true)
	{
		cCenter.y = 0.85f;
		cCollider.height = 1.7f;
		cCollider.center = cCenter;
	}
	isInPoppingMovement = true;

	newAnimationState = AnimateState.idleAim;
	SetCurrentAnimationState(newAnimationState);
  }
  
  /// <summary>
  /// Shooting from cover is allowed only after the pop-out has finished.
  /// </summary>
  public void OnPoppedOutFromCoverHandler(object sender, PoppingFromCoverEventArgs e){
	canShoot = true;
	hasPopped = true;
	isInPoppingMovement = false;
  }
  
  /// <summary>
  /// Repeats the crouch setup of OnEnteringCoverHandler for half cover, and marks the return as a
  /// popping movement until it finishes.
  /// </summary>
  public void OnStartingMovingBackIntoCoverHandler(object sender, MovingBackToCoverArgs e){
	if(m_coverUser.CurrentCoverMode == CoverMode.Half){
		isInHalfCoverMode = true;
		newAnimationState = AnimateState.CrouchIdle;
		SetCurrentAnimationState(newAnimationState);
		cCollider.height = 1.0f;
		cCenter.y = 0.5f;
		cCollider.center = cCenter;
	}
	else{
		isInHalfCoverMode = false;	
		newAnimationState = AnimateState.CoverStandAim;
		SetCurrentAnimationState(newAnimationState);
	}	
	isInPoppingMovement = true;
  }
  
  /// <summary>
  /// Ends the cover shooting window opened by OnPoppedOutFromCoverHandler.
  /// </summary>
  public void OnFinishedMovingBackIntoCoverHandler(object sender, MovingBackToCoverArgs e){
	hasPopped = false;
	canShoot = false;
	isInPoppingMovement = false;
  }
  
  public void OnMovingToCoverPoint(object s, object a)
  {
  	newAnimationState = AnimateState.run;
	SetCurrentAnimationState(newAnimationState);
	isMovingIntoCover = true;
	hasStartedMovingIntoCover = true;
  }
  
  /// <summary>
  /// Enters the cover in front only if OnMovingToCoverPoint started this approach and cover has not
  /// been entered since.
  /// </summary>
  public void OnReachedCoverPoint(object s, object a)
  {
	if(isMovingIntoCover == true){
  		m_coverUser.EnterCoverInFront();
	}
  }
  
	/// <summary>
	/// Sets the clip layers so that higher layers override lower ones: die on 4 (holds its last
	/// frame), hit on 3 (plays once), the alternate fight clip on 2 (once), and the movement and
	/// aim clips on 1. Each clip is stopped so that nothing plays before PlayAnimation picks one.
	/// rpgReloadAnimation must be assigned for RPG users, because its name is read directly.
	/// </summary>
	private void InitAnimations () {
		m_animation.wrapMode = WrapMode.Loop;
		
		if(dieAnimation != String.Empty && m_animation[dieAnimation]) {
        	 m_animation[dieAnimation].wrapMode = WrapMode.ClampForever;
        	 // die animation overrides anything else
        	 m_animation[dieAnimation].layer = 4;
        	 m_animation.Stop(dieAnimation);
        }

		if(hitAnimation != String.Empty && m_animation[hitAnimation]) {
        	 m_animation[hitAnimation].wrapMode = WrapMode.Once;
        	 // hit animation hast high priority than normal animations
        	 m_animation[hitAnimation].layer = 3;
        	 m_animation.Stop(hitAnimation);
        	 hitAnimationLength = m_animation[hitAnimation].length;
        }

        if(runAnimation != String.Empty && m_animation[runAnimation]) {
			m_animation[runAnimation].wrapMode = WrapMode.Loop;
		    m_animation[runAnimation].layer = 1;
         	m_animation.Stop(runAnimation);
        }
        
        if(fightAltAnimation != String.Empty && m_animation[fightAltAnimation]) {
			m_animation[fightAltAnimation].wrapMode = WrapMode.Once;
		    m_animation[fightAltAnimation].layer = 2;
         	fightAltAnimationLength = m_animation[fightAltAnimation].length;
         	m_animation.Stop(fightAltAnimation);
        }
		
		// The walk-aim and idle-aim clips are indexed without the empty-name check used elsewhere,
		// so they must exist on the Animation component.
		m_animation[walkAimAnimation].wrapMode = WrapMode.Loop;
		m_animation[idleAimAnimation].wrapMode = WrapMode.Loop;
		
		if(fightAnimation != String.Empty && m_animation[fightAnimation]) {
			m_animation[fightAnimation].wrapMode = WrapMode.Loop;
			m_animation[fightAnimation].layer = 1;
         	m_animation.Stop(fightAnimation);
        }		
		
		m_animation[walkAimAnimation].layer = 1;
		m_animation.Stop(walkAimAnimation);
				
		m_animation[idleAimAnimation].layer = 1;
		m_animation.Stop(idleAimAnimation);
			
		if(reverseRunAnimation != String.Empty && m_animation[reverseRunAnimation]) {
			m_animation[reverseRunAnimation].wrapMode = WrapMode.Loop;
			m_animation[reverseRunAnimation].layer = 1;
			m_animation.Stop(reverseRunAnimation);
		}
		
		if(crouchIdleAnimation != String.Empty && m_animation[crouchIdleAnimation]) {
			m_animation[crouchIdleAnimation].layer = 1;
			m_animation.Stop(crouchIdleAnimation);
		}
		
		if(coverStandAimAnimation != String.Empty && m_animation[coverStandAimAnimation]) {
			m_animation[coverStandAimAnimation].layer = 1;
			m_animation.Stop(coverStandAimAnimation);
		}
		
		if(runShootAnimation != String.Empty && m_animation[runShootAnimation]) {
			m_animation[runShootAnimation].layer = 1;
			m_animation.Stop(runShootAnimation);
		}
		
		if (ImpactAnimations.Count > 0) {
			for (int i = 0; i < ImpactAnimations.Count; i++) {
				if(ImpactAnimations[i].name != String.Empty && m_animation[ImpactAnimations[i].name]) {
					m_animation[ImpactAnimations[i].name].layer = 1;
					m_animation.Stop(ImpactAnimations[i].name);
				}
			}
		}
		
		if(runAimAnimation != String.Empty && m_animation[runAimAnimation]) {
			m_animation[runAimAnimation].layer = 1;
			m_animation.Stop(runAimAnimation);
		}
		
		if(grenadeThrowAnimation != String.Empty && m_animation[grenadeThrowAnimation]) {
			m_animation[grenadeThrowAnimation].layer = 1;
			m_animation.Stop(grenadeThrowAnimation);
		}
		
		if (m_currentWeapon == WeaponType.RPG) {
			if (rpgReloadAnimation.name != String.Empty && m_animation[rpgReloadAnimation.name]) {
				m_animation[rpgReloadAnimation.name].layer = 1;
				m_animation.Stop(rpgReloadAnimation.name);				
			}
		}
	}
	
	/// <summary>
	/// Puts every named boss clip that exists on layer 1 and stops it.
	/// </summary>
	private void InitBossAnimations () {
		if (BossAnimations.Count > 0) {
			for (int i = 0; i < BossAnimations.Count; i++) {
				if(BossAnimations[i].name != String.Empty &&  m_animation[BossAnimations[i].name]) {
					m_animation[BossAnimations[i].name].layer = 1;
					m_animation.Stop(BossAnimations[i].name);
				}
			}
		}
	}
	
	protected void PlayBossAnimations() {

	}
		
	/// <summary>
	/// Called every frame; crossfading to the clip already playing keeps it going. Walk falls back
	/// to the run clip when no walk clip is named, and run falls back to walk.
	/// </summary>
	protected void PlayAnimation() {
		switch(currentAnimationState) {
        case AnimateState.idle:
			m_animation.CrossFade(idleAnimation);
			break;
		case AnimateState.walk:
			if(walkAnimation != String.Empty) {
				m_animation.CrossFade(walkAnimation);			
			} else if(runAnimation != String.Empty) {
				m_animation.CrossFade(runAnimation);			
			}
			break;
		case AnimateState.run:
			if(runAnimation != String.Empty) {
				m_animation.CrossFade(runAnimation);				
			} else if(walkAnimation != String.Empty) {
				m_animation.CrossFade(walkAnimation);				
			}
			break;
		case AnimateState.shoot:
			m_animation.CrossFade(fightAnimation);
			break;
		case AnimateState.walkAim:
			m_animation.CrossFade(walkAimAnimation);
			break;
		case AnimateState.idleAim:
			m_animation.CrossFade(idleAimAnimation);
			break;
		case AnimateState.reverseRun:
			m_animation.CrossFade(reverseRunAnimation);
			break;
		case AnimateState.CrouchIdle:
			m_animation.CrossFade(crouchIdleAnimation);
			break;
		case AnimateState.CoverStandAim:
			m_animation.CrossFade(coverStandAimAnimation);
			break;
		case AnimateState.RunShoot:
			m_animation.CrossFade(runShootAnimation);
			break;
		case AnimateState.RunAim:
			m_animation.CrossFade(runAimAnimation);
			break;
		case AnimateState.GrenadeThrow:
			m_animation.CrossFade(grenadeThrowAnimation);
			break;
		}
	}
	
	/// <summary>
	/// Turns only around the vertical axis, because both points are flattened to y = 0. It skips a
	/// zero heading, which LookRotation cannot use. Distance is measured from
	/// myTargetPointPosition, not from the transform's position.
	/// </summary>
	public void RotateTo(Vector3 targetPosition)
	{
		Quaternion q1;		
	
		Vector3 alteredVector = targetPosition;
		alteredVector.y = 0;
		
		Vector3 headingVector;
		Vector3 tempTar = myTargetPointPosition;
		tempTar.y = 0;
		
		headingVector = alteredVector - tempTar;
		if (headingVector != Vector3.zero)
		{
			q1 = Quaternion.LookRotation(headingVector);
			transform.rotation = Quaternion.Slerp(transform.rotation, q1, rotationSpeed);
		}
	}
	
	/// <summary>
	/// In walking mode it advances, and at the last waypoint a running character stops, or wraps to
	/// the start when patrolling. A walking character wraps when it is a guard or a patroller, and
	/// stops otherwise. A single running waypoint always stops. In aiming mode it only advances, up
	/// to waypoints.Count. Stopping zeroes just the velocity field, and the caller pushes that to
	/// the rigidbody.
	/// </summary>
	private void IncrementWayPoint () {
		bool willWaypointShoot2 = true;
		bool testChoice = willWaypointShoot;
		if (testChoice == false) {
		if (currentWaypoint < waypoints.Count - 1) {
			currentWaypoint = currentWaypoint + 1;
		} else {
			if(currentAnimationState == AnimateState.run) {
				if(waypoints.Count == 1) {
					velocity = Vector3.zero;
					newAnimationState = AnimateState.idleAim;
					SetCurrentAnimationState(newAnimationState);
					reachedLastWaypoint = true;
				} else {
					if(willPatrol == true) {
						currentWaypoint = 0;
					} else {
						velocity = Vector3.zero;
						newAnimationState = AnimateState.idleAim;
						SetCurrentAnimationState(newAnimationState);
						reachedLastWaypoint = true;
					}
				}
			} else if (isGuard == true){
				currentWaypoint = 0;
			} else if (willPatrol == true) {
				currentWaypoint = 0;
			} else {
				velocity = Vector3.zero;
				newAnimationState = AnimateState.idle;
				SetCurrentAnimationState(newAnimationState);
				reachedLastWaypoint = true;
			}
		}
		} else if (testChoice == willWaypointShoot2) {
			if (currentWaypoint <= waypoints.Count - 1) {
				currentWaypoint = currentWaypoint + 1;
			}
		}
	}
	
	/// <summary>
	/// Also empties the designer's list, and resets the index to 0.
	/// </summary>
	private void ClearWaypoints () {
		startedWaypointWalk = false;
		waypoints.Clear();
		currentWaypoint = 0;
	}
	
	/// <summary>
	/// Builds two waypoints, wpL then wpR, at waypointDistance to the left and right at the target
	/// point's height. A blocked side probe is retried 1 unit along world forward and then 1 unit
	/// along world back, because the temporary GameObjects have identity rotation. Each point is
	/// then dropped onto the ground found within 10 units below, or falls back to the character's
	/// own target point.
	/// </summary>
	private void SetDynamicWaypoints () {
		float currentHeightOfAICharacter = myTargetPointPosition.y;
		Vector3 newWaypoint = Vector3.zero;
		Vector3 waypointVector = transform.TransformPoint(Vector3.left * waypointDistance);
		waypointVector.y = currentHeightOfAICharacter;
		float distanceToSmth = 0.0f;
		if (IsSomethingBetween(myTargetPointPosition, waypointVector, out distanceToSmth)) {
			Vector3 waypointVectorRight = transform.TransformPoint((Vector3.left) * waypointDistance);
			waypointVectorRight.y = currentHeightOfAICharacter;
			GameObject wpRObject = new GameObject();
			wpRObject.transform.position = waypointVectorRight;
			waypointVectorRight = wpRObject.transform.TransformPoint(Vector3.forward * 1.0f);
			float distanceToSmthRight = 0.0f;
			if (IsSomethingBetween(myTargetPointPosition, waypointVectorRight, out distanceToSmthRight))
			{
				Vector3 waypointVectorRight2 = transform.TransformPoint((Vector3.left) * waypointDistance);
				waypointVectorRight2.y = currentHeightOfAICharacter;
				GameObject wpRObject2 = new GameObject();
				wpRObject2.transform.position = waypointVectorRight2;
				waypointVectorRight2 = wpRObject2.transform.TransformPoint( Vector3.back * 1.0f);
				float distanceToSmthRight2 = 0.0f;
				if (IsSomethingBetween(myTargetPointPosition, waypointVectorRight2, out distanceToSmthRight2))
				{
					// When both probes are blocked, the one whose obstacle lies farther away is
					// kept. If the first probe was blocked but the second is clear, the second
					// is used.
					if (distanceToSmthRight > distanceToSmthRight2)
					{
						newWaypoint = waypointVectorRight;
					}
					else
					{
						newWaypoint = waypointVectorRight2;
					}
				} else {
					newWaypoint = waypointVectorRight2;
				}
				DestroyObject(wpRObject2);
			} else {
				newWaypoint = waypointVectorRight;
			}
			// Removes the temporary helper object used only to offset the probe point.
			DestroyObject(wpRObject);
		} else {
			newWaypoint = waypointVector;
		}
	
		float distanceToGround = 0.0f;
		Vector3 tempDown = newWaypoint;
		tempDown.y -= 10.0f;
		if(IsSomethingBetween(newWaypoint, tempDown, out distanceToGround)){
			// Lowers the point to targetPointHeight above the ground; ground 1.8 below with a
			// height of 1 lowers it by 0.8.
			newWaypoint.y -= distanceToGround-targetPointHeight;
			CreateWaypoint(newWaypoint, "wpL");
		} else {
			CreateWaypoint(myTargetPointPosition, "wpL");
		}
	
	
		Vector3 newWaypointRight = Vector3.zero;
		Vector3 waypointVectorRighter = transform.TransformPoint(Vector3.right * waypointDistance);
		waypointVectorRighter.y = currentHeightOfAICharacter;
		float distanceToSmthRighter = 0.0f;
		if (IsSomethingBetween(myTargetPointPosition, waypointVectorRighter, out distanceToSmthRighter)) {
			//try right
			Vector3 waypointVectorRight = transform.TransformPoint(Vector3.right * waypointDistance);
			waypointVectorRight.y = currentHeightOfAICharacter;
			GameObject wpRObject = new GameObject();
			wpRObject.transform.position = waypointVectorRight;
			waypointVectorRight = wpRObject.transform.TransformPoint(Vector3.forward * 1.0f);
			float distanceToSmthRight = 0.0f;
			if (IsSomethingBetween(myTargetPointPosition, waypointVectorRight, out distanceToSmthRight))
			{
				Vector3 waypointVectorRight2 = transform.TransformPoint(Vector3.right * waypointDistance);
				waypointVectorRight2.y = currentHeightOfAICharacter;
				GameObject wpRObject2 = new GameObject();
				wpRObject2.transform.position = waypointVectorRight2;
				waypointVectorRight2 = wpRObject2.transform.TransformPoint( Vector3.back * 1.0f);
				float distanceToSmthRight2 = 0.0f;
				if (IsSomethingBetween(myTargetPointPosition, waypointVectorRight2, out distanceToSmthRight2))
				{
					if (distanceToSmthRight > distanceToSmthRight2)
					{
						newWaypointRight = waypointVectorRight;
					}
					else
					{
						newWaypointRight = waypointVectorRight2;
					}
				} else {
					newWaypointRight = waypointVectorRight2;
				}
				DestroyObject(wpRObject2);
			} else {
				newWaypointRight = waypointVectorRight;
			}
			DestroyObject(wpRObject);
		} else {
			newWaypointRight = waypointVectorRighter;
		}	
		
		tempDown = newWaypointRight;
		tempDown.y -= 10.0f;
		if(IsSomethingBetween(newWaypointRight, tempDown, out distanceToGround)){
			newWaypointRight.y -= distanceToGround - targetPointHeight;
			CreateWaypoint(newWaypointRight, "wpR");
		} else {
			CreateWaypoint(myTargetPointPosition, "wpR");
		}
		
	}
	
	/// <summary>
	/// Creates a scene object at the position and appends its transform, so generated waypoints
	/// persist as GameObjects.
	/// </summary>
	private void CreateWaypoint (Vector3 position, String name) {
		GameObject wp = new GameObject();
		wp.name = name;
		wp.transform.position = position;
		waypoints.Add(wp.transform);
	}

	/// <summary>
	/// No upper limit: health can rise above maxHealth.
	/// </summary>
	public void AddLife(float life) {
		currentHealth = currentHealth + life;
	}
	
	/// <summary>
	/// Delivered by SendMessage, which reaches private methods. It starts a hit reaction, pauses
	/// shooting and movement, subtracts damage, kills at once when the HSTrigger-tagged collider
	/// was struck, spawns blood parented to the character, and then widens awareness.
	/// </summary>
	private void OnBulletHit (BulletDamage bullet) {
		isHit = true;
		pauseShooting = true;
		pauseMovement = true;
		
		// The integer Random.Range excludes its upper bound, so the index falls in [0, Count - 1],
		// and is 0 with a single clip.
		rIndex = UnityEngine.Random.Range(0, ImpactAnimations.Count);
		
		if(ImpactAnimations.Count != 0) {
			// Plays the same randomly chosen clip once per list entry, so the net effect is that
			// clip restarting.
			for (int i = 0; i < ImpactAnimations.Count; i++) {
				if (ImpactAnimations[i].name != null) {
					m_animation.Play(ImpactAnimations[rIndex].name);
				}
				
			}
		} else if (hitAnimation != String.Empty) {
			m_animation.Play(hitAnimation);
		}
		
		currentHealth = currentHealth - bullet.damage;
		
		if(bullet.hit.collider.gameObject.tag == "HSTrigger") {
			Debug.Log("Head Shot!");
			currentHealth = 0;
		}

		if(hitParticles) {
			GameObject bloodSplashClone = Instantiate(hitParticles, bullet.hit.point, Quaternion.LookRotation(-bullet.ray.direction)) as GameObject;
			bloodSplashClone.transform.parent = transform;
		}
		
		// Being shot lowers the tactical factor by a quarter, so 100 becomes 75. It also widens
		// sight to 360 degrees and to at least 50 units, with attack distance at least 30; a
		// longer range is kept. The squared distances are updated to match.
		currentTacticalFactor = currentTacticalFactor * 0.75f;
		fieldOfView = 360;
		halfFieldOfView = 180;
		viewDistance = Mathf.Max(viewDistance, 50);
		attakingDistance = Mathf.Max(attakingDistance, 30);
		sqrViewDistance = viewDistance * viewDistance;
		sqrAttakingDistance = attakingDistance * attakingDistance;
		// Only the hit that takes health to zero or below is remembered for the ragdoll push.
		if (currentHealth <= 0) {
			killingHit = bullet;
		}
	}
	
	/// <summary>
	/// Subtracts health only; explosions start no hit reaction and do not widen sight.
	/// </summary>
	private void OnExplosionHit (ExplosionDamage explosionHit) {
		currentHealth = currentHealth - explosionHit.damage;
		if (currentHealth <= 0) {
			killingHit = explosionHit;
		}
	}
	
	/// <summary>
	/// When something on collidableLayers lies within 1 unit along the line and the destination is
	/// more than 1 unit away, the current waypoint is skipped. A wall 0.6 units ahead of a waypoint
	/// 8 units away advances the index.
	/// </summary>
	private void CheckBarredWay(Vector3 destination) {
		Vector3 wayPointVector2 = destination - myTargetPointPosition;
		
		if (Physics.Linecast(myTargetPointPosition, destination, out hit, collidableLayers))
		{
			if (hit.distance <= 1.0f && wayPointVector2.sqrMagnitude > 1.0f)
			{
				IncrementWayPoint();
			}
		}
	}
	
	/// <summary>
	/// The distance is -1 when the line is clear, and the hit distance otherwise.
	/// </summary>
	private bool IsSomethingBetween(Vector3 start, Vector3 destination, out float barrierDistance) {
		RaycastHit hit;
		bool barrier = false;
		
		barrierDistance = -1.0f;
		if (Physics.Linecast(start, destination, out hit, collidableLayers)) {
			barrierDistance = hit.distance;
			barrier = true;
		}
		return barrier;
	}
	
	/// <summary>
	/// Replaces the route with a single waypoint at the current position.
	/// </summary>
	private void DoIdleStart () {
		Vector3 idlePosition = myTargetPointPosition;
		ClearWaypoints();
		CreateWaypoint(idlePosition, "wpStart");
	}
	
	/// <summary>
	/// Probes diagonally left-forward and right-forward. A blocked left probe turns the character
	/// toward the right point. obsAvoidanceVector stays zero, so a blocked right probe always turns
	/// it toward the left point, even after a left turn in the same call.
	/// </summary>
	public void ObstacleAvoidance () {
		Vector3 obsAvoidanceVector = Vector3.zero;
		float currentHeightOfAICharacter = myTargetPointPosition.y;
		Vector3 OAVector = transform.TransformPoint((Vector3.left + Vector3.forward) * obstacleAvoidanceDistance);
		OAVector.y = currentHeightOfAICharacter;
		
		Vector3 OAVector2 = transform.TransformPoint((Vector3.right + Vector3.forward)* obstacleAvoidanceDistance);
		OAVector2.y = currentHeightOfAICharacter;
		
		float oAVectorDistance = 0.0f;
		if (IsSomethingBetween(myTargetPointPosition, OAVector, out oAVectorDistance)) {
			RotateTo(OAVector2);
		}
		
		float oAVectorDistance2 = 0.0f;
		if (IsSomethingBetween(myTargetPointPosition, OAVector2, out oAVectorDistance2)) {
			if (obsAvoidanceVector == Vector3.zero || oAVectorDistance > oAVectorDistance2) {
				RotateTo(OAVector);
			}
		}
	}
	
	private IEnumerator Wait () {
		yield return new WaitForSeconds(20);
	}
	
	/// <summary>
	/// The caller reads isWaiting each frame to hold the character still for the given number of
	/// seconds.
	/// </summary>
	private IEnumerator Wait(float seconds) {
		isWaiting = true;
		yield return new WaitForSeconds(seconds);
		isWaiting = false;
	}
	
	/// <summary>
	/// Same pattern as Wait, but for isWaitingAfterShooting.
	/// </summary>
	private IEnumerator WaitAfterShooting(float seconds) {
		isWaitingAfterShooting = true;
		yield return new WaitForSeconds(seconds);
		isWaitingAfterShooting = false;
	}
	
	public void Idle () {
		m_rigidbody.velocity = Vector3.zero;
 		newAnimationState = AnimateState.idle;
		SetCurrentAnimationState(newAnimationState);
	}
	
	/// <summary>
	/// Runs the sight raycast only once coreRaycastTimer passes maxCoreRaycastTimer. Between casts,
	/// lastVisiblePosition follows the target's real position every frame. A cast within view
	/// distance gives free sight when it hits the Player object or hits nothing, and blocked sight
	/// otherwise.
	/// </summary>
	public void SetTargetProperties () {
		updateCounter++;
		targetProps.isAlive = IsTargetAlive();
		if (targetProps.isAlive) {
			if (coreRaycastTimer > maxCoreRaycastTimer) {
				coreRaycastTimer = 0;
				Vector3 targetVector = otherTargetPoint.position;
				Vector3 tempVector = targetVector - myTargetPointPosition;
				float sqrMag = tempVector.sqrMagnitude;
				if (sqrMag <= sqrViewDistance) {
					if (Physics.Linecast(myTargetPointPosition, targetVector, out hit, collidableLayers)) {
						if (hit.collider.gameObject == Player) {
							targetProps.freeSight = true;
							targetProps.lastVisiblePosition = targetVector;
						} else {
							isPlayerSpotted = false;
							targetProps.freeSight = false;
						}
					} else {
						targetProps.freeSight = true;
					}
				} else {
					isPlayerSpotted = false;
					targetProps.freeSight = false;
				}
				
				if (targetProps.freeSight) {
					targetProps.lastVisiblePosition = targetVector;
					Vector3 targetProperty = targetVector - myTargetPointPosition;
					targetProps.sqrDistance = targetProperty.sqrMagnitude;
					
					Quaternion sourceRot = Quaternion.LookRotation(targetProperty);
					// Quaternion.Angle returns the full 3D angle between the two facings, from 0
					// to 180; with a half field of view of 90, a target 60 degrees off is spotted.
					// Outside the half field of view, isPlayerSpotted keeps its previous value.
					targetProps.angle = targetProps.angleYNormalized = Quaternion.Angle(myTargetPoint.rotation, sourceRot);
						if (Mathf.Abs(targetProps.angleYNormalized) <= halfFieldOfView)	{
							isPlayerSpotted = true;
					}
				}
			} else {
					coreRaycastTimer += Time.deltaTime;
					targetProps.lastVisiblePosition = otherTargetPoint.transform.position;
			}
		} else {
			isPlayerSpotted = false;
			targetProps.freeSight = false;
		}
	}
	
	/// <summary>
	/// A destroyed Unity object compares equal to null, so a destroyed target point counts as dead.
	/// </summary>
	private bool IsTargetAlive () {
		bool alive = false;
		if (otherTargetPoint != null) {
			alive = true;
		}
		return alive;
	}
	
	/// <summary>
	/// Measures the horizontal bearing in myTargetPoint's local space; a local point at (1, 0, 1)
	/// is at 45 degrees.
	/// </summary>
	private bool IsInFieldOfView (Vector3 destination) {
		Vector3 localPos = myTargetPoint.InverseTransformPoint(destination);
			
		float currentAngle = Mathf.Atan2(localPos.x, localPos.z) * Mathf.Rad2Deg;
			
		if (currentAngle <= halfFieldOfView && currentAngle >= -1.0f * halfFieldOfView) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Loops while the target is alive and the hostile state is aggressive, arrogant or defensive.
	/// Each round plays the fight clip, or half the time the alternate clip when one is named (the
	/// integer Range(1, 3) yields 1 or 2), starts a DelayedShot, and waits a random pause between
	/// the two bounds.
	/// </summary>
	private IEnumerator Shoot2 () {
	if (shootingPauseMax > 0 && shootingPauseMin > 0) {
		while (targetProps.isAlive && (currentHostileState == HostileStates.AGGRESSIVE || (currentHostileState == HostileStates.ARROGANT || currentHostileState == HostileStates.DEFENSIVE))) {
			Debug.DrawLine(transform.position, Player.transform.position, Color.red, 1);
			Vector3 lastVisiblePositionTemp = targetProps.lastVisiblePosition;
			float currentFightAnimationLength = 0;
			
			lastVisiblePositionTemp.y = myTargetPointPosition.y;
			
			if (crossFadeAnimations) {
				if (fightAltAnimation ==  String.Empty) {
					m_animation.CrossFadeQueued(fightAnimation, 0.1f , QueueMode.PlayNow);
					currentFightAnimationLength = fightAnimationLength;
				} else if (UnityEngine.Random.Range(1, 3) == 1) {
					m_animation.CrossFadeQueued(fightAnimation, 0.1f , QueueMode.PlayNow);
					currentFightAnimationLength = fightAnimationLength;
				} else {
					m_animation.CrossFadeQueued(fightAltAnimation, 0.1f , QueueMode.PlayNow);
					currentFightAnimationLength = fightAltAnimationLength;
				}
			} else {
					if (fightAltAnimation ==  String.Empty) {
						m_animation.PlayQueued(fightAnimation, QueueMode.PlayNow);
						currentFightAnimationLength = fightAnimationLength;
					} else if (UnityEngine.Random.Range(1, 3) == 1) {
						m_animation.PlayQueued(fightAnimation, QueueMode.PlayNow);
						currentFightAnimationLength = fightAnimationLength;
					} else {
						m_animation.PlayQueued(fightAltAnimation, QueueMode.PlayNow);
						currentFightAnimationLength = fightAltAnimationLength;
					}
				}
			float currentShootingPause = UnityEngine.Random.Range(shootingPauseMin, shootingPauseMax);
			StartCoroutine(DelayedShot(fightEffectsDelay, currentShootingPause, currentFightAnimationLength));
			yield return new WaitForSeconds(currentShootingPause);
			}
		} else {
			Debug.LogError("Min and Max of Shooting Pause have to be longer than 0 seconds.");
			yield return new WaitForSeconds(5);
		}
	}
	
	/// <summary>
	/// Rate-limited by shootingTimer. A random value from 0 to 49 below shootErrorAngle counts as a
	/// miss, so 2 degrees misses on 0 and 1, which is 4% of the time. A hit then needs the line to
	/// the target to strike the Player object first.
	/// </summary>
	public void ReducePlayerHealthProcedure() {
		if (shootingTimer > shootingDelay) {
			shootingTimer = 0;
			bool canSpreadTake = false;
			
			int tmp = UnityEngine.Random.Range (0,50);
			if (tmp < shootErrorAngle) {
				canSpreadTake = true;
			}
			if (!canSpreadTake) {
				RaycastHit hit = new RaycastHit();
				if (Physics.Linecast(myTargetPointPosition, target.position, out hit, collidableLayers) && hit.collider.gameObject == Player) {
		 			Ray r = new Ray(myTargetPointPosition, target.position - myTargetPointPosition);
		 			Player.SendMessage("OnBulletHit", new BulletDamage(damageToPlayer, this.gameObject, r, hit, WeaponName.Pistol), SendMessageOptions.DontRequireReceiver);
		 		}
			}
		}
	}
	
	/// <summary>
	/// Damage is applied after the delay only with free sight, within weapon range and within 10
	/// degrees of facing. The coroutine then waits for the rest of the shorter of the pause and the
	/// clip length: a 1.5 second pause, a 0.8 second clip and a 0.4 second delay wait 0.4 seconds
	/// more.
	/// </summary>
	private IEnumerator DelayedShot (float delay, float currentShootingPause, float currentFightAnimationLength) {
		isShootingCounter++;
		yield return new WaitForSeconds(delay);
			if (calculationDamage && targetProps.freeSight && targetProps.sqrDistance < sqrWeaponRange && targetProps.angle < 10) {
			ReducePlayerHealthProcedure();
		}
		if (currentShootingPause < currentFightAnimationLength){
			if ((currentShootingPause - delay) > 0) {
				yield return new WaitForSeconds(currentShootingPause-delay);
			}
		} else {
			if ((currentFightAnimationLength - delay) > 0) {
				yield return new WaitForSeconds(currentFightAnimationLength-delay);
			}
		}
		isShootingCounter--;
	    if (isShootingCounter < 0) {
	    	isShootingCounter = 0;    	
	    }
	}
	
	/// <summary>
	/// Clears the waypoint list on every call, then either stops at an obstacle within 1 unit ahead
	/// or runs toward the last visible target position.
	/// </summary>
	public void RunToTarget () {
		RotateTo(targetProps.lastVisiblePosition);
	
		ClearWaypoints();
		
		if (m_rigidbody.SweepTest(transform.forward, out hit, 1.0f) == true)
		{
			SetVelocityZero();
			SetRigidbodyVeclocity(velocity);

			newAnimationState = AnimateState.idleAim;
			SetCurrentAnimationState(newAnimationState);
		}
		else
		{
			velocity = myTargetPoint.TransformDirection(Vector3.forward * runSpeed);
			CheckBarredWay(targetProps.lastVisiblePosition);

			newAnimationState = AnimateState.run;
			SetCurrentAnimationState(newAnimationState);
			SetRigidbodyVeclocity(velocity);
			ObstacleAvoidance();
		}
	}
	
	/// <summary>
	/// Counts overlapping hit reactions for the length of the hit clip; nothing happens without a
	/// hit clip.
	/// </summary>
	private IEnumerator CharacterHit () {
		if(hitAnimation != String.Empty) {
			beHitCounter++;
			if (crossFadeAnimations) {
				m_animation.CrossFadeQueued(hitAnimation, 0.1f , QueueMode.PlayNow);
			} else {
				m_animation.Play(hitAnimation);
			}
			yield return new WaitForSeconds(hitAnimationLength);
			beHitCounter--;
		    if (beHitCounter < 0) {
		    	beHitCounter = 0;     	
		    }
		}
	}
	
	/// <summary>
	/// Objects destroyed while alive, for example on scene unload, raise nothing; after a death the
	/// reported health is zero or below.
	/// </summary>
	private void OnDestroy () {
        if (onIsDead != null && isDead) {
        	AIEventArgs a = new AIEventArgs();
        	a.name = gameObject.name;
        	a.health = currentHealth;
        	a.position = gameObject.transform.position;
        	a.rotation = gameObject.transform.rotation;
        	a.tag = gameObject.tag;
			onIsDead (a);
		}
	}
	public bool GetIsDead () {
		return isDead;
	}
	
	/// <summary>
	/// Emits a burst from the muzzle flash emitter when one is assigned.
	/// </summary>
	public void showFlash() {
		if(muzzleFlash != null) {
			muzzleFlash.Emit();
		}
	}
	
	/// <summary>
	/// Copies position and rotation down the hierarchy, matching children by name among the direct
	/// children of each source level. Each destination rigidbody gets the given velocity and
	/// gravity.
	/// </summary>
	private void CopyTransformsRecurse (Transform src, Transform dst, Vector3 velocity) {
	    Rigidbody rb = dst.rigidbody;
	    if (rb != null) {
	        rb.velocity = velocity;
	        rb.useGravity = true;
	    }
	    dst.position = src.position;
	    dst.rotation = src.rotation;
	
	    // For each transform in the destination one by one:
	    foreach (Transform dstChild in dst) {
	        // Find the same named transform in the source hierarchy:
	        Transform srcChild = src.Find(dstChild.name);
	        if (srcChild) {
	            CopyTransformsRecurse(srcChild, dstChild, velocity);
	        }
	    }
	}

    /// <summary>
    /// Only the two listed tags count as obstacles.
    /// </summary>
    void OnCollisionEnter (Collision c) {
		if (c.gameObject.tag == "StaticObstacle" || c.gameObject.tag == "Default") {
			collidedWithObstacle =  true;
		}
	}
	
    void OnCollisionStay (Collision c) {
		
	}
	
	/// <summary>
	/// Leaving any tagged obstacle clears the flag, even while another tagged obstacle is still
	/// touching.
	/// </summary>
	void OnCollisionExit (Collision c) {
		if (c.gameObject.tag == "StaticObstacle" || c.gameObject.tag == "Default") {
			collidedWithObstacle =  false;
		}
	}
}
