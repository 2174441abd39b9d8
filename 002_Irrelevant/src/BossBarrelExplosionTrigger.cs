/*
 * Barrel the boss picks up and throws, which explodes when hit by a bullet or an explosion while
 * active, or on any collision once the boss enables it. Update reads the BossAIController flags
 * each frame: holding the barrel sets isActive and shows the snap target, and launching pushes the
 * rigidbody along launchDirection. FixedUpdate turns on willExplodeOnCollision. A blast sends
 * OnExplosionHit to colliders in the radius. ExecuteTrigger then detaches and shows the effect,
 * spawns a random damaged barrel and destroys this object, while a separate audio object plays the
 * sound.
 */
using UnityEngine;

public class BossBarrelExplosionTrigger : MonoBehaviour
{
	public bool isActive = false; 
	public float radius = 10.0f;
	public float minPower = 100.0f;
	public float maxPower = 200.0f;
	public float damage = 200f;
	
	public GameObject explosion;
	public GameObject snapTarget;
	public GameObject[] damagedBarrel;
	public AudioClip m_explosionSound;
	
	//layers
	private int enemyLayer;
	
	public BossAIController bossController;
	
	public bool simulateExplosion = false;

	/// <summary>
	/// Set in FixedUpdate and never cleared while the barrel lives; once true, any non-Enemy
	/// collision explodes it even if isActive is false.
	/// </summary>
	bool willExplodeOnCollision = false;
	
	void OnDestroy()
	{	
     	willExplodeOnCollision = false;	
	}
	
	// Use this for initialization
	void Awake () 
	{	
		if(explosion)
			explosion.SetActiveRecursively(false);
		if(snapTarget)
			snapTarget.SetActiveRecursively(false);
		
		willExplodeOnCollision = false;
	
		enemyLayer = LayerMask.NameToLayer("Enemy");
	}
	
	void OnBulletHit(BulletDamage bullet)
	{
		if(!isActive) return;
			
		ExplosionDamage();	
		ExecuteTrigger();
		PlayExplosionSound();
	}
	
	/// <summary>
	/// A nearby explosion sets this barrel off and plays its sound but sends no OnExplosionHit of
	/// its own, so chained damage stops here.
	/// </summary>
	void OnExplosionHit(ExplosionDamage explosion)
	{
		if(!isActive) return;

		ExecuteTrigger();			
		PlayExplosionSound();
	}
	
	void ExecuteTrigger()
	{
		isActive = false;
		explosion.transform.parent = null;
		explosion.SetActiveRecursively(true);
		
		if(damagedBarrel.Length > 0)
		{
			Instantiate(damagedBarrel[Random.Range(0, damagedBarrel.Length)], transform.position, transform.rotation);
		}

		Destroy(this.gameObject);
	}
	
	void ExplosionDamage()
	{
	    Collider[] hitIntoObjects = Physics.OverlapSphere (transform.position, radius);

       	// Push power is drawn once per blast between minPower and maxPower, 100 to 200 by default,
       	// and shared by every receiver.
       	ExplosionDamage red = new ExplosionDamage(damage, gameObject, transform.position,Random.Range(minPower, maxPower), radius, false);
		// apply damage if explosion is touching these objects
		for (int i = 0; i < hitIntoObjects.Length; i++)
			if(hitIntoObjects[i].collider.gameObject != gameObject)
				hitIntoObjects[i].collider.gameObject.SendMessage ("OnExplosionHit",red,SendMessageOptions.DontRequireReceiver);
	}
	
	void PlayExplosionSound()
	{
		GameObject sObject = new GameObject("ExplosionSound");
		sObject.transform.position = this.gameObject.transform.position;
		AudioSource source = sObject.AddComponent<AudioSource>();
		source.clip = m_explosionSound;
		source.volume = HypeSoundManager.SFX_VOLUME;
		source.rolloffMode = AudioRolloffMode.Logarithmic;
		source.minDistance = 50;
		source.maxDistance = 100;
		source.Play();
		// The sound object is separate because ExecuteTrigger has already queued this barrel for
		// destruction; it removes itself after the clip's length.
		Destroy(sObject, m_explosionSound.length);
	}
	
	void Update()
	{		
		if(bossController.isNowHoldingThrowObject)
		{
			isActive = true;
		}
		
		if(bossController.isGoingToLaunchThrowObject)
		{
			ApplyForceToRigidbody();
		}
		
		if(isActive)
		{
			if(snapTarget)
				snapTarget.SetActiveRecursively(true);
		}
		
		if(simulateExplosion)
		{
			if(!isActive) return;
				ExplosionDamage();	
				ExecuteTrigger();
				PlayExplosionSound();
		}
		
	}	
	
	void FixedUpdate()
	{
		if(bossController.activateThrowObjectCollision)
			willExplodeOnCollision = true;
		else
			return;
	}
	
	void OnCollisionEnter(Collision c)
    {
		// Contact with Enemy-layer objects never detonates the barrel.
		if(c.gameObject.layer == enemyLayer)
			return;
	
		if(willExplodeOnCollision)
		{  
			ExplosionDamage();	
			ExecuteTrigger();
			PlayExplosionSound();
		}
	}
	
	public void ApplyForceToRigidbody()
	{
		// Gravity comes on only at launch; Update calls this every frame while the launch flag
		// stays set, so force of launchDirection times 3.5 is added each frame.
		rigidbody.useGravity = true;
		rigidbody.AddForce(bossController.launchDirection * 3.5f);	
	}
}
