/*
 * Drives one AI soldier. Each physics step it refreshes what it knows about a single target, runs
 * the current state object, plays the matching looped animation, and layers an impact animation on
 * top while recovering from a hit. State objects read and write the public flags and target data
 * here, such as isPlayerSpotted, freeToShoot, pauseShooting and targetProps. They switch states
 * through ChangeCurrentState, so each exit runs before the next enter. Damage arrives through
 * OnBulletHit and OnExplosionHit. Once health reaches zero, the next step raises OnIsDead, spawns
 * a ragdoll pushed by the killing hit and destroys the soldier.
 */
using UnityEngine;
using System.Collections.Generic;

public class L5_AI_Controller : MonoBehaviour
{
	/// <summary>
	/// shoot and hit have no case in PlayAnimations, so setting either one leaves the previously
	/// crossfaded clip running.
	/// </summary>
	public enum AnimateState {idle,walk,run,shoot,hit,walkAim,idleAim,runAim};
	
	/// <summary>
	/// Set in Start and replaced only through ChangeCurrentState; its Execute runs every physics
	/// step while the soldier is alive.
	/// </summary>
	BaseState currentState;
	
	public Transform target;
	
	public float targetPointHeight = 1.0f;
	
	public float walkSpeed = 2.0f;
	public float runSpeed = 6.0f;
	public float rotationSpeed = 0.5f;
	
	/// <summary>
	/// Inspector limits. Start copies each into a private working value and replaces zero or
	/// negative entries with defaults: field of view 180, view 60, attack 55 and minimal 6.
	/// </summary>
	public float maxFieldOfView;
	public float maxViewDistance;
	public float maxAttackingDistance;
	public float maxMinimalDistance;
	
	public bool isAlwaysIdle = true;
	
	public GameObject player;
	public float maxHealth;
	/// <summary>
	/// Starts at maxHealth, or 100 when maxHealth is not positive. Both hit handlers subtract from
	/// it, and AI marks the soldier dead once it is 0 or less.
	/// </summary>
	float currentHealth;
	
	public LayerMask collidableLayers;
	public GameObject ragdoll;
	
	[HideInInspector]
	public List <Transform> waypoints;
	
	[HideInInspector]
	public string idleAnimation = string.Empty;

	[HideInInspector]
	public string walkAnimation = string.Empty;

	[HideInInspector]
	public string runAnimation = string.Empty;
		
	[HideInInspector]
	public string fightAnimation = string.Empty;
	[HideInInspector]
	public string walkAimAnimation = string.Empty;
	[HideInInspector]
	public string idleAimAnimation = string.Empty;
	[HideInInspector]
	public string runAimAnimation = string.Empty;
	
	public List<AnimationClip> ImpactAnimations;
	[HideInInspector]
	float fieldOfView;
	[HideInInspector]
	float viewDistance;
	[HideInInspector]
	float attackingDistance;
	[HideInInspector]
	float minimalDistance;
	
	[HideInInspector]
	public TargetProperties targetProps = new TargetProperties();
	
	[HideInInspector]
	public Transform myTargetPoint = null;
	float currentCoreRaycastTimer;
	[HideInInspector]
	public Transform otherTargetPoint = null;
	/// <summary>
	/// Seconds that must pass between line-of-sight checks in SetTargetProperties.
	/// </summary>
	public float maxCoreRaycastTimer = 1.0f;
	
	/// <summary>
	/// Squared once in Start so range checks can compare against sqrMagnitude without a square
	/// root; a view distance of 60 becomes 3600.
	/// </summary>
	[HideInInspector]
	public float sqrViewDistance;
	[HideInInspector]
	public float sqrAttackingDistance;
	[HideInInspector]
	public float sqrMinimalDistance;
	[HideInInspector]
	public float sqrWaypointModusMinimalDistance;
	/// <summary>
	/// Compared with an angle measured from the facing direction, so a 180 degree field of view
	/// accepts targets up to 90 degrees off either side.
	/// </summary>
	[HideInInspector]
	public float halfFieldOfView;
	
	/// <summary>
	/// World position of this soldier's own target point, refreshed at the start of each AI step.
	/// Sight lines and RotateTo measure from it rather than from the transform.
	/// </summary>
	Vector3 myTargetPointPosition = Vector3.zero;
	[HideInInspector]
	public float waypointModusMinimalDistance = 1.0f;
	[HideInInspector]
	public AnimateState newAnimationState;
	AnimateState currentAnimationState;
	Animation m_animation;
	Rigidbody m_rigidbody;
	
	//flags
	[HideInInspector]
	public bool hasRegisteredTarget = false;
	[HideInInspector]
	public bool isPlayerSpotted = false;
	[HideInInspector]
	public bool isDead = false;
	
	//raycast
	[HideInInspector]
	public RaycastHit hit;
	
	//shooting related flags
	[HideInInspector]
	public bool freeToShoot = false;
	[HideInInspector]
	public bool hadAttacked = false;
	
	//hit effect related flags
	[HideInInspector]
	public bool isHit = false;
	[HideInInspector]
	public bool wasHit = false;
	[HideInInspector]
	public bool blindToAlertOnHit = false;
	[HideInInspector]
	public Vector3 bulletDirection = Vector3.zero;
	public GameObject hitParticles;
	public float shootErrorAngle = 0.5f;
	public AnimationCurve shootCurve = new AnimationCurve(
			   new Keyframe(-1, -1),
			   new Keyframe(0, 0),
			   new Keyframe(1, 1)
		   );
	float recoverAfterHitTimer;
	/// <summary>
	/// Index into ImpactAnimations, drawn at random on each bullet hit.
	/// </summary>
	int rIndex; //recieving animation index;
	
	/// <summary>
	/// Kept from whichever hit drops health to 0 or below, so the ragdoll can be pushed by it.
	/// </summary>
	WeaponDamage killingHit = null;
	
	/// <summary>
	/// Starts with an empty handler so raising it with no subscribers does not throw.
	/// </summary>
	public event System.EventHandler OnIsDead = delegate{};
	
	/// <summary>
	/// Initialize parameters in the beginning
	/// </summary>
	void Start ()
	{
		m_animation = animation;
		m_rigidbody = rigidbody;
		
		//Check and initialize parameters refering to the editor
		if (maxFieldOfView > 0)
		{
			// Only values from 180 to 360 are taken; any other positive value falls back to 180.
			if (maxFieldOfView >= 180.0f && maxFieldOfView <= 360)
			{
				fieldOfView = maxFieldOfView;
			}
			else
			{
				fieldOfView = 180.0f;
			}
		}
		else
		{
			fieldOfView = 180.0f;
		}
		if (maxViewDistance > 0) {
			viewDistance = maxViewDistance;
		} else {
			viewDistance = 60.0f;
		}
		if (maxAttackingDistance > 0) {
			attackingDistance = maxAttackingDistance;
		} else {
			attackingDistance = 55.0f;
		}
		if (maxMinimalDistance > 0) {
			minimalDistance = maxMinimalDistance;
		} else {
			minimalDistance = 6.0f;
		}
		
		if (maxHealth > 0) {
			currentHealth = maxHealth;
		} else {
			currentHealth = 100.0f;
		}
		
		//Initialize the target point;
		InitializeTargetPoint ();
		
		//Initialize Animation parameters
		InitAnimations ();
		
		// A soldier that is not always idle starts on alert.
		if (isAlwaysIdle) {
			currentState = new IdleState();
		} else {
			currentState = new AlertState();
		}
		
		sqrViewDistance = viewDistance * viewDistance;
		sqrMinimalDistance = minimalDistance * minimalDistance;
		sqrAttackingDistance = attackingDistance * attackingDistance;
		sqrWaypointModusMinimalDistance = waypointModusMinimalDistance * waypointModusMinimalDistance;
		// Halved because the view test measures the angle to one side of the facing direction
		// only.
		halfFieldOfView = fieldOfView / 2;
		
		// Frozen rotation stops physics from turning the body, leaving turning to RotateTo.
		m_rigidbody.useGravity = true;
		m_rigidbody.freezeRotation = true;
		
		// Enter runs here only for the first state; later states are entered through
		// ChangeCurrentState.
		currentState.Enter(this);
		
	}
	
	/// <summary>
	/// Initializes the target point.
	/// </summary>
	public void InitializeTargetPoint ()
	{
		// A missing TargetPointBehaviour on either side is only logged and leaves that field null.
		// hasRegisteredTarget is set either way, and a null otherTargetPoint later reads as a dead
		// target.
		if(GetComponentInChildren<TargetPointBehaviour>() != null)
		{
			TargetPointBehaviour tpb = GetComponentInChildren<TargetPointBehaviour>();
			myTargetPoint = tpb.gameObject.transform;
			myTargetPointPosition = myTargetPoint.position; 
		}
		else
		{
			Debug.LogError("AI Character has no TargetPoint.");
		}
		
		if (target.gameObject.GetComponentInChildren<TargetPointBehaviour>() != null)
		{
			TargetPointBehaviour tpb = target.gameObject.GetComponentInChildren<TargetPointBehaviour>();		
			otherTargetPoint = tpb.gameObject.transform;
		}
		else
		{
			Debug.LogError("Target has no TargetPoint.");
		}
		
		hasRegisteredTarget = true;
	}
	
	
	/// <summary>
	/// Inits the animations.
	/// </summary>
	void InitAnimations ()
	{
		// Each named clip that exists on the Animation component is set to loop on layer 1 and
		// stopped, so nothing plays until a crossfade picks it. Empty names and missing clips are
		// skipped.
		if (idleAnimation != string.Empty && m_animation[idleAnimation]) {
			m_animation[idleAnimation].wrapMode = WrapMode.Loop;
			m_animation[idleAnimation].layer = 1;
			m_animation.Stop(idleAnimation);
		}
		
		if (walkAnimation != string.Empty && m_animation[walkAnimation]) {
			m_animation[walkAnimation].wrapMode = WrapMode.Loop;
			m_animation[walkAnimation].layer = 1;
			m_animation.Stop(walkAnimation);
		}
		
		if (runAnimation != string.Empty && m_animation[runAnimation]) {
			m_animation[runAnimation].wrapMode = WrapMode.Loop;
			m_animation[runAnimation].layer = 1;
			m_animation.Stop(runAnimation);
		}
			
		if (fightAnimation != string.Empty && m_animation[fightAnimation]) {
			m_animation[fightAnimation].wrapMode = WrapMode.Loop;
			m_animation[fightAnimation].layer = 1;
			m_animation.Stop(fightAnimation);
		}
		
		if (walkAimAnimation != string.Empty && m_animation[walkAimAnimation]) {
			m_animation[walkAimAnimation].wrapMode = WrapMode.Loop;
			m_animation[walkAimAnimation].layer = 1;
			m_animation.Stop(walkAimAnimation);
		}
		
		if (idleAimAnimation != string.Empty && m_animation[idleAimAnimation]) {
			m_animation[idleAimAnimation].wrapMode = WrapMode.Loop;
			m_animation[idleAimAnimation].layer = 1;
			m_animation.Stop(idleAimAnimation);
		}
		
		if (runAimAnimation != string.Empty && m_animation[runAimAnimation]) {
			m_animation[runAimAnimation].wrapMode = WrapMode.Loop;
			m_animation[runAimAnimation].layer = 1;
			m_animation.Stop(runAimAnimation);
		}
		
		// Impact clips go on the same layer but keep their own wrap mode, so they are not forced
		// to loop.
		if (ImpactAnimations.Count > 0) {
			for (int i = 0; i < ImpactAnimations.Count; i++) {
				if (ImpactAnimations[i].name != string.Empty && m_animation[ImpactAnimations[i].name]) {
					m_animation[ImpactAnimations[i].name].layer = 1;
					m_animation.Stop(ImpactAnimations[i].name);
				}
			}
		}
	}
	
	/// <summary>
	/// Determines whether this instance is player spotted
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is player spotted; otherwise, <c>false</c>.
	/// </returns>
	public bool IsPlayerSpotted ()
	{
		return isPlayerSpotted;
	}
	
	void FixedUpdate ()
	{
		// Stays 0 unless a hit is being recovered from, and recoverAfterHitTimer only grows while
		// isHit is set, so the reset below fires only during recovery.
		float recoverAnimationLength = 0f;
		// The state runs before animations, so an animation state it sets this step is shown in
		// the same step.
		AI ();
		PlayAnimations ();
		
		//stop shooting to reset duration and stop exiting state till done
		if (isHit) {
			recoverAfterHitTimer += Time.deltaTime;
			
			for (int i = 0; i < ImpactAnimations.Count; i++) {
				// Crossfades after PlayAnimations, so the chosen impact clip overrides the state
				// animation for the whole recovery.
				m_animation.CrossFade (ImpactAnimations[rIndex].name);
				recoverAnimationLength = ImpactAnimations[rIndex].length;
			}
		}
		//delay next state transition after animation has enough timer to time it out
		if (recoverAfterHitTimer > recoverAnimationLength + 0.25f) {
			recoverAfterHitTimer = 0f;
			isHit = false;
			// Clearing pauseShooting lets ShootingState resume firing on its next step.
			pauseShooting = false;
		}
	}
	
	
	void AI ()
	{	
		// Health is checked here rather than in the hit handlers, so death takes effect on the
		// physics step after the killing hit.
		if (myTargetPoint != null) 
		{
			myTargetPointPosition = myTargetPoint.position;
		}
		
		if (currentHealth <= 0)
		{
			isDead = true;
		}
		
		if (!isDead) 
		{
			if (hasRegisteredTarget)
    			SetTargetProperties ();

			currentState.Execute(this);
		} 
		else 
		{
			ExecuteDeadState ();
		}
	}
	
	/// <summary>
	/// Plays the animations.
	/// </summary>
	void PlayAnimations ()
	{		
		switch (currentAnimationState)
		{
		case AnimateState.idle:
    		m_animation.CrossFade(idleAnimation);
			break;
		case AnimateState.walk:
    		m_animation.CrossFade(walkAnimation);
			break;
		case AnimateState.run:
    		m_animation.CrossFade(runAnimation);
			break;
		case AnimateState.walkAim:
    		m_animation.CrossFade(walkAimAnimation);
			break;
		case AnimateState.idleAim:
    		m_animation.CrossFade(idleAimAnimation);
			break;
		case AnimateState.runAim:
    		m_animation.CrossFade(runAimAnimation);
			break;
		}
	}
	
	/// <summary>
	/// Makes the AI Rotate to the target point position.
	/// </summary>
	/// <param name="targetPosition">
	/// A <see cref="Vector3"/>
	/// </param>
	public void RotateTo (Vector3 targetPosition)
	{
		// Both points are flattened to y = 0 so only yaw changes. Slerp closes the fixed fraction
		// rotationSpeed of the remaining angle per call: with 0.5, a target 80 degrees off becomes
		// 40, then 20. A target straight above or below gives a zero direction and no turn.
		Quaternion targetRotation;
		Vector3 tp;
        Vector3 tpp;
        tp = targetPosition;
        tpp = myTargetPointPosition;
		
		tp.y = 0;
		tpp.y = 0;
		
		Vector3 direction = tp - tpp;
		
		if (direction != Vector3.zero) {		
		targetRotation = Quaternion.LookRotation(direction);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed);  
		}
	}
	
	/// <summary>
	/// Determines whether the target is alive by checking whether its target point exists.
	/// </summary>
	/// <returns>
	/// <c>true</c> if target is alive; otherwise, <c>false</c>.
	/// </returns>
	bool IsTargetAlive ()
	{
		// Unity reports a destroyed object as null, so the target counts as dead once its target
		// point is gone or was never found.
		bool isAlive = false;
		
		if (otherTargetPoint != null)
    		isAlive = true;
		
		return isAlive;
	}
	
	/// <summary>
	/// Checks the physical and spacial properties of the target in relation to this actor.
	/// </summary>
	public void SetTargetProperties ()
	{
		// A dead target clears both sight and spotting at once, without waiting for the raycast
		// timer.
		targetProps.isAlive = IsTargetAlive ();
		
			//Perform raycast every so often;
			if (targetProps.isAlive) {
			
				// The timer starts at zero and grows by the step time. With maxCoreRaycastTimer
				// 1.0 and 0.02 s steps, it first exceeds 1.0 after 51 steps, and the check on the
				// next step resets it, so sight is rechecked about every 52 steps.
				if (currentCoreRaycastTimer > maxCoreRaycastTimer) {
					currentCoreRaycastTimer = 0.0f;
					
					Vector3 otherTargetPointPosition = otherTargetPoint.position;
					Vector3 view = otherTargetPointPosition - myTargetPointPosition;
					
					float sqrDist = view.sqrMagnitude;
					
					// Beyond view distance sight is cleared, so a target seen earlier
					// is no longer "free".
					if (sqrDist <= sqrViewDistance) {
						// A line hitting the player collider counts as clear sight, and hitting
						// nothing counts as clear too. Hitting anything else in collidableLayers
						// blocks sight.
						if (Physics.Linecast (myTargetPointPosition, otherTargetPointPosition, out hit, collidableLayers)) {
							
							if (hit.collider.gameObject == player) {
								targetProps.freeSight = true;
								targetProps.lastVisiblePosition = otherTargetPointPosition;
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
					
					if(targetProps.freeSight) {
						targetProps.lastVisiblePosition = otherTargetPointPosition;
						
						Vector3 direction = otherTargetPointPosition - myTargetPointPosition;
						targetProps.sqrDistance = direction.sqrMagnitude;
						Quaternion targetRota = Quaternion.LookRotation(direction);
						
						// Quaternion.Angle returns 0 to 180 degrees between this target point's
						// facing and the direction to the target, so the Abs below never changes
						// the value.
						targetProps.angle = targetProps.angleYNormalized = Quaternion.Angle(myTargetPoint.rotation, targetRota);
						
						// Only sets the flag. A target seen with free sight but outside the cone
						// leaves isPlayerSpotted as it was.
						if (Mathf.Abs(targetProps.angleYNormalized) <= halfFieldOfView) {
							isPlayerSpotted = true;
						}
					}
				} else {
					currentCoreRaycastTimer += Time.deltaTime;
				}
			} else {
				isPlayerSpotted = false;
				targetProps.freeSight = false;
			}
	}
	
	// SetCurrentAnimationState
	public void SetCurrentAnimationState (AnimateState a)
	{
		currentAnimationState = a;
	}
	
	/// <summary>
	/// The old state's Exit runs before the swap and the new state's Enter after it. Cleanup such
	/// as ShootingState dropping freeToShoot therefore happens before the next state starts.
	/// </summary>
	public void ChangeCurrentState (BaseState nState)
	{
		currentState.Exit(this);
		currentState = nState;
		currentState.Enter(this);
	}
	
	[HideInInspector]
	public bool pauseShooting = false;
	/// <summary>
	/// Raises the bullet hit event.
	/// </summary>
	/// <param name="bullet">
	/// A <see cref="BulletDamage"/>
	/// </param>
	public void OnBulletHit(BulletDamage bullet)
	{
		// isHit and pauseShooting stay set until FixedUpdate has played the impact clip plus 0.25
		// s.
		isHit = true;
		pauseShooting = true;
		rIndex = Random.Range (0, ImpactAnimations.Count);
		bulletDirection = bullet.ray.direction;
		currentHealth -= bullet.damage;
		if (hitParticles) {
			// Blood is parented to the soldier so it moves with it and is destroyed along with it.
			GameObject newBlood = Instantiate(hitParticles, bullet.hit.point, Quaternion.LookRotation(-bullet.ray.direction)) as GameObject;
			newBlood.transform.parent = transform;
		}
		
		// Being shot widens the view to full: half 180 accepts every angle Quaternion.Angle can
		// return.
		fieldOfView = 360f;
		halfFieldOfView = 180f;
		
		// A hit that brings health to 0 or below stores killingHit, so
		// the ragdoll then gets its force.
		if (currentHealth <= 0) {
			killingHit = bullet;
		}
	}
	
	/// <summary>
	/// Raises the explosion hit event.
	/// </summary>
	/// <param name="explosionhit">
	/// A <see cref="ExplosionDamage"/>
	/// </param>
	public void OnExplosionHit (ExplosionDamage explosionhit)
	{
		// Explosions lower health but do not set isHit, so they play no impact clip and do not
		// pause shooting.
		currentHealth -= explosionhit.damage;
		
		if (currentHealth <= 0) {
			killingHit = explosionhit;
		}
	}
	
	/// <summary>
	/// Executes the dead state.
	/// </summary>
	void ExecuteDeadState()
	{
		// Runs once health is gone. It raises OnIsDead with the soldier as sender, disables its
		// collider so nothing more hits it, spawns the ragdoll at the same pose, and destroys the
		// soldier.
		if (isDead) 
		{
			OnIsDead(gameObject, null);
			collider.enabled = false;
			
			
			if (ragdoll != null) 
			{
				GameObject ragdollClone = (GameObject)Instantiate(ragdoll, gameObject.transform.position, gameObject.transform.rotation);
				
				if (killingHit != null) 
				{
					// Bullet kills get a random horizontal impulse of up to 10 on x and z. Any
					// other damage type is cast to ExplosionDamage and pushed outward from the
					// blast with an upward modifier of 2.
					if (killingHit.damageType == DamageType.Bullet) 
					{
						ragdollClone.GetComponentInChildren<Rigidbody>().AddForce(new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)), ForceMode.Impulse);
					}
					else
					{
						ExplosionDamage ed = (ExplosionDamage)killingHit;
						ragdollClone.GetComponentInChildren<Rigidbody>().AddExplosionForce(ed.power, ed.explosionPos, ed.radius, 2.0f, ForceMode.Impulse);
					}
				}
			}
			Destroy (gameObject);
		}
	}
}
