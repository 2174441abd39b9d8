/*
 * Drives a stationary shotgun enemy that keeps turning toward target. After startDelay it repeats
 * Shoot coroutines and runs Reload once fireCount shots are spent. Each shot linecasts from
 * myTargetPoint to target and sends OnBulletHit with random damage to Player if Player is hit
 * first. Incoming OnBulletHit messages lower currentHealth. FixedUpdate then sees zero health,
 * raises OnIsDead, spawns the gun and a posed ragdoll, and destroys the object, whose OnDestroy
 * raises the static onIsDead. The isShooting and isReloading flags keep Update from starting
 * overlapping coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ai_Shoot_Reload : MonoBehaviour
{
    public int fireCount = 6;
    public float startDelay = 1.0f;
    public float shootDelay = 0.2f;
    public float reloadDelay = 0.2f;
    public float hitDelay = 0.5f;
    public float runSpeed = 2f;
       public LayerMask collidableLayers = -1;
	
	[HideInInspector] public TargetProperties targetProps = new TargetProperties();
    [HideInInspector] public string hitAnimation = string.Empty;
   
    [HideInInspector] public float fieldOfView = 180;
    public float rotationSpeed = 0.2f; 
	
    private bool isActive;
    private int count;
    public ParticleEmitter[] muzzleFlash ;
    [HideInInspector]
    public AudioSource m_weaponAudioSource;
	
	public delegate void IsDeadHandler(AIEventArgs e);

   
   
  
    private bool calculationDamage = true;
    private int hitChance = 90;
    private int minDamage = 40;
    private int maxDamage = 60;
    public bool isShooting = false;
    private bool isReloading = false;
    private float shootTimer;
    private float reloadTimer;

	public	Transform target;
	public GameObject Player;
    public Transform myTargetPoint;
   [HideInInspector] public Transform otherTargetPoint;
  
    [HideInInspector] public float sqrWeaponRange;
    [HideInInspector] public RaycastHit hit;
    
    
    private bool crossFadeAnimations = true;
    private float currentHealth = 200.0f;
    
    public GameObject spawnRagdoll;
    public GameObject hitParticles;

    public GameObject spawnGun;
    /// <summary>
    /// Because it is static, every instance shares one subscriber list, and OnDestroy hands it an
    /// AIEventArgs.
    /// </summary>
    public static IsDeadHandler onIsDead = null;
    
    /// <summary>
    /// It starts with an empty handler so ExecuteDeadState can raise it without a null check.
    /// </summary>
    public event System.EventHandler OnIsDead = delegate { };
    
    [HideInInspector] public float halfFieldOfView;
    [HideInInspector] public Vector3 velocity;
    [HideInInspector] public bool isTargetAcquired;	
    [HideInInspector] public State m_currentState;
    [HideInInspector] public float currentTacticalFactor;
    
    private float fightEffectsDelay = 0.4f;
    public bool isUseless = false;

	// Bullet Trill
	public Transform bulletTrill;
	
	// for hit target point
	private Vector3 rayDirection;
	private int damageToPlayer = 0;
	
	private int beHitCounter = 0;
	private float hitAnimationLength = 0;
  
	float dump = 1.0f;
	
	private bool isDead;
	private int updateCounter;
	private WeaponDamage killingHit;
	private float viewDistance;
  
	// Use this for initialization
	IEnumerator Start () 
	{
		m_weaponAudioSource = gameObject.GetComponent<AudioSource>();
	    Emit(false);
	    initializeAnimations();
	    animation.Play("Syl_ShotGun_Idle");
	    // Cycle lengths include the clip lengths, e.g. shootDelay 0.2 with a 0.8 s shoot clip
	    // gives a 1.0 s cycle, so six shots take 6 s before a reload.
	    shootTimer = shootDelay + animation["Syl_ShotGun_Shoot"].length;
	    reloadTimer = reloadDelay + animation["Syl_ShotGun_Reload"].length;
	    count = fireCount;
	    
	    // Start runs as a coroutine, and until this wait ends isActive stays false, so Update only
	    // rotates toward target.
	    yield return new WaitForSeconds(startDelay);
	    isActive = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (target) RotateTo(target.transform.position);
		if (!isActive){
			return;
		}	
	    if (!isShooting && !isReloading)
	    {
	        // Each Shoot decrements count at its end and Reload refills it, so fireCount shots are
	        // fired between reloads.
	        if (count <= 0)
	        {
	            StartCoroutine(Reload());
	        }
			else {
	            StartCoroutine(Shoot());
			}
	    }
		
	}

	IEnumerator Shoot()
	{
		m_weaponAudioSource.Play();
		isShooting = true;
		Debug.Log("Syl Shoot");
		animation.CrossFade("Syl_ShotGun_Shoot", 0.1f);
	    Emit(true);
		
		float currentShootingPause = Random.Range(1, 2);

		// Damage is applied at the start of the cycle, together with the shoot animation, before
		// the wait.
		ReducePlayerHealthProcedure();
	    yield return new WaitForSeconds(shootTimer);
	    count--;
	    Emit(false);
	    isShooting = false;
		
	   
	}

	IEnumerator Reload() {
		isReloading = true;
		animation.CrossFade("Syl_ShotGun_Reload", 0.1f);
	
		// Refilling before the wait does no harm, because isReloading keeps Update from starting
		// Shoot until the wait ends.
		count = fireCount;
	    yield return new WaitForSeconds(reloadTimer);
	    isReloading = false;

	
	}
	
	IEnumerator Hit()
	{
		// Clearing isShooting here lets Update start the next Shoot on the following frame.
		isShooting = false;
		animation.CrossFade("Syl_Hitting_Reaction_01", 0.1f);
		yield return new WaitForSeconds(hitDelay);
	}
    
    /// <summary>
    /// Legacy Animation gives higher layers priority, so the once-played shoot, reload and hit
    /// clips on layer 4 override the looping idle on layer 3, which resumes when they end.
    /// </summary>
    private void initializeAnimations()
    {
    // Idle animation can loop forever, so we crossfade it into other anims on 3rd layer
        animation["Syl_ShotGun_Idle"].layer = 3;
        animation["Syl_ShotGun_Idle"].wrapMode = WrapMode.Loop;
        
        // these animations have higher priority and blend between layers
        animation["Syl_ShotGun_Reload"].layer = 4;
        animation["Syl_ShotGun_Reload"].wrapMode = WrapMode.Once;
        
        // these animations have higher priority and blend between layers
        animation["Syl_ShotGun_Shoot"].layer = 4;
        animation["Syl_ShotGun_Shoot"].wrapMode = WrapMode.Once;
        
        animation["Syl_Hitting_Reaction_01"].layer = 4;
        animation["Syl_Hitting_Reaction_01"].wrapMode = WrapMode.Once;
    }
	
	/// <summary>
	/// RotateTo, IsInFieldOfView and ReducePlayerHealthProcedure read myTargetPoint, so it must be
	/// set here or in the Inspector first. Target must already be assigned, because its children
	/// are searched too.
	/// </summary>
	public void InitializeTargetPoint() {
		if(GetComponentInChildren<TargetPointBehaviour>() != null) {
			TargetPointBehaviour myTarget = GetComponentInChildren<TargetPointBehaviour>();
			
			myTargetPoint = myTarget.gameObject.transform;
		} else {
			Debug.LogError("AI Character has no TargetPoint.");	
		}
		if(target.gameObject.GetComponentInChildren<TargetPointBehaviour>() != null) {
			TargetPointBehaviour otherTarget = (target.gameObject).GetComponentInChildren<TargetPointBehaviour>();
			otherTargetPoint = otherTarget.gameObject.transform;
		} else {
			Debug.LogError("Target has no TargetPoint.");			
		}

		
	}
	public void ReducePlayerHealthProcedure(){
		RaycastHit hit = new RaycastHit();
		
		// use target point
		Debug.DrawLine(myTargetPoint.position, target.position, Color.red, 1.0f);
		// The linecast reports only the first collider on collidableLayers between the two points,
		// so anything in front of Player takes the shot instead.
		if(Physics.Linecast(myTargetPoint.position,target.position, out hit, (int)collidableLayers)) {
			if( hit.collider.gameObject == Player ) 
			{
				Ray ray = new Ray(myTargetPoint.position, target.position - myTargetPoint.position);
				
				// Unity's integer Random.Range excludes the maximum, so with 40 and 60 the damage
				// is a whole number from 40 to 59.
				float dmg = Random.Range(minDamage, maxDamage);
				Debug.Log("Damage to player : "+dmg);
				Player.SendMessage("OnBulletHit", new BulletDamage(dmg, gameObject, ray, hit, WeaponName.Shotgun), SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	// Crossfades once requested hit animation
    IEnumerator CharacterHit()
    {
        // beHitCounter counts hit animations still playing: it rises before the wait, falls after
        // it, and is clamped at zero. PlayNow starts the queued crossfade at once.
        if (hitAnimation != string.Empty)
        {
            beHitCounter++;
            
            if (crossFadeAnimations)
                animation.CrossFadeQueued(hitAnimation, 0.1f, QueueMode.PlayNow);
            else
                animation.Play(hitAnimation);
            
            yield return new WaitForSeconds(hitAnimationLength);
            beHitCounter--;
            if(beHitCounter < 0)
            	beHitCounter = 0;
        }
    }

	/// <summary>
	/// This runs on every destruction, but only AI sets isDead, so onIsDead fires for deaths and
	/// not for other destruction.
	/// </summary>
	void OnDestroy() {
		// only when the AI dies 
       if(onIsDead != null && isDead) {
        	AIEventArgs eventArgs = new AIEventArgs();
        	eventArgs.name = this.gameObject.name;
        	eventArgs.health = currentHealth;
        	eventArgs.position = this.gameObject.transform.position;
        	eventArgs.rotation = this.gameObject.transform.rotation;
        	eventArgs.tag = this.gameObject.tag;
        	onIsDead(eventArgs);
       } // 
	}
    
    public bool GetIsDead()
    {
    	// Calling this also stops the weapon sound as a side effect.
    	m_weaponAudioSource.Stop();
        return isDead;
    }
	
	private bool IsTargetAlive()
	{
		bool isTargetAlive = false;
		
		// Unity's overloaded null check also makes this false once the target point's object is
		// destroyed.
		if(otherTargetPoint != null)
		{
			isTargetAlive = true;
		}
		
		return isTargetAlive;
	}

	private bool IsInFieldOfView(Vector3 destination)
	{
		// In myTargetPoint's local space z points forward and x right, so Atan2(x, z) is the yaw
		// to the point. For example, local (1, 0, 1) gives 45 degrees, which is inside when
		// halfFieldOfView is at least 45.
		Vector3 targetDirection = myTargetPoint.InverseTransformPoint(destination);
		float angle = Mathf.Atan2(targetDirection.x, targetDirection.z) * Mathf.Rad2Deg;
		
		if(angle <= halfFieldOfView && angle >= -1.0f * halfFieldOfView )
		{
			return true;
		}
		
		return false;
	}
		
	public void RotateTo(Vector3 targetPosition)
	{
		Quaternion targetRotation;
		Vector3 targetDirection;
		
		Vector3 destination = targetPosition;
		Vector3 position = myTargetPoint.position;
		
		// Zeroing both heights keeps the turn in the horizontal plane, so the enemy never pitches
		// toward a higher or lower target.
		destination.y = 0;
		position.y = 0;
		
		targetDirection = destination - position;
		
		// LookRotation needs a non-zero direction, so a target straight above or below is skipped.
		if(targetDirection != Vector3.zero)
		{
			targetRotation = Quaternion.LookRotation(targetDirection);
			
				// The Slerp fraction is rotationSpeed times the frame time, about 0.0033 at 0.2
				// and 60 fps. Each frame therefore closes a small share of the remaining angle,
				// and the turn slows as it nears the target.
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed*Time.deltaTime);
		}
		
	}
	
	public void SetVelocityZero()
	{
		Vector3 desiredVelocity = Vector3.zero;
	}
	
	public void SetRigidbodyVeclocity(Vector3 v)
	{
		rigidbody.velocity = v;
	}
	
	private void FixedUpdate () 
	{
		
		// Death is checked every physics step, so a lethal OnBulletHit takes effect at the next
		// FixedUpdate.
		AI();
	}
	
	private void AI()
	{
		if(currentHealth <= 0.0f)
		{
			isDead = true;
			ExecuteDeadState();
			
			
		}
	}
	
	
	
	
	private void ExecuteDeadState()
	{
        Debug.Log("AI is Dead!!");
		if(isDead)
		{
			// The instance event fires here with null args, and the static onIsDead fires later
			// from OnDestroy with full details.
			OnIsDead(gameObject, null);
	    	
                    if(spawnGun!=null){
						GameObject _gun = Instantiate(spawnGun, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
					}
                if (spawnRagdoll != null) {
					GameObject ragdoll = Instantiate(spawnRagdoll, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
					// Copying the live pose bone by bone makes the ragdoll start where the
					// character stood, with zero velocity and gravity on.
					CopyTransformsRecurse(transform, ragdoll.transform, Vector3.zero);
					if(killingHit != null) {
						// OnBulletHit only ever stores a BulletDamage in killingHit, so this cast
						// holds. The impulse, 200 times the ray direction, goes at the hit point
						// to the first Rigidbody found in the ragdoll.
						BulletDamage bd = (BulletDamage)killingHit;
						ragdoll.GetComponentInChildren<Rigidbody>().AddForceAtPosition(bd.ray.direction*200,bd.hit.point,ForceMode.Impulse);
					}

               	}
			
			// Destroy completes at the end of the frame, after which OnDestroy sees isDead as
			// true.
			Destroy(this.gameObject);

		}
       
        
	}
    /// <summary>
    /// Walks dst's children and matches each to a direct child of src with the same name, so an
    /// unmatched branch keeps its existing pose.
    /// </summary>
    private void CopyTransformsRecurse (Transform src, Transform dst, Vector3 velocity) {
			Rigidbody rg = dst.rigidbody;
			if(rg!=null) {
				rg.velocity = velocity;
				rg.useGravity = true;
			}
			
            dst.position = src.position;
            dst.rotation = src.rotation;

            foreach(Transform c in dst) {
				Transform child = src.Find(c.name);
                if(child)
                CopyTransformsRecurse(child, c, velocity);
            }
        }
    private void OnBulletHit(BulletDamage bullet)
	{
        currentHealth -= bullet.damage;
        Debug.Log("hit :currentHealth" + currentHealth);
        // A hit on a collider tagged HSTrigger kills outright, whatever health remains.
        if(bullet.hit.collider.gameObject.tag == "HSTrigger"){
        	Debug.Log("Head Shot!");
        	currentHealth = 0;
        }
        if(hitParticles){
			GameObject particle = Instantiate(hitParticles, bullet.hit.point, Quaternion.LookRotation(-bullet.ray.direction)) as GameObject;
			// Parenting makes the effect move with the enemy and go away when the enemy is
			// destroyed.
			particle.transform.parent = transform;
        }
            StartCoroutine(Hit());
            // Each hit multiplies the tactical factor by 0.75, so 1.0 becomes 0.75 and then
            // 0.5625, and the view widens to every direction.
            currentTacticalFactor *= 0.75f;
            fieldOfView = 360;
            halfFieldOfView = 180;
            viewDistance = 50;
            
            if(currentHealth <= 0.0f)
            {
                // Stored so ExecuteDeadState can push the ragdoll along the killing bullet's ray.
                killingHit = bullet;
            }
    }
    
	void Emit(bool emit) {
		// Stopping turns emit off on each emitter, while starting calls Emit for a one-shot burst
		// instead of enabling continuous emission.
		if(!emit) {
			foreach (ParticleEmitter e in muzzleFlash) {
				e.emit = false;
			}
		} else {
			foreach (ParticleEmitter e in muzzleFlash) {
					e.Emit();
			}
		}
	} // EMit
}
