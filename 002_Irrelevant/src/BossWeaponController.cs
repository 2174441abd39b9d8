/*
 * Boss weapon that fires while the boss sets willUseTurret. Each frame, Update fires if rounds,
 * delay and burst allow, then advances any reload. Shots are raycasts with random aim error from
 * the weapon toward the boss's target. Only a hit on the Player object gets OnBulletHit, other
 * hits get OnBulletMiss, and every hit goes to the EffectsManager. Emptying a clip starts a short
 * reload that refills it, and the weapon turns toward the target every half second.
 */
using UnityEngine;

public class BossWeaponController : MonoBehaviour 
{
	public WeaponName WeaponName;
	public float damage = 10.0f;
	public Transform weaponTransformReference;
	public LayerMask hitLayer;
    public GameObject projectilePrefab;
    public float fireRate;
    public float shootVolume = 0.4f;
	public bool useGravity;
	public int burstRate;
	public float fireRange;
	public float projectileSpeed;
	
	public float bulletSpeed = 20.0f;
	public bool unlimitedAmmo = true;
	
	public float pushPower = 3.0f;
	public int clipSize;
	public int totalClips;
	public bool autoReload;
	public int currentRounds;
	public AudioClip shootSound;
	public float firingDelay;
	
	public float lastShootTime;
	public float shootDelay;
	
	private float reloadTime;
	private float reloadTimer;
	private int cBurst;
	
	private GameObject hitParticles;
	public GameObject bulletTrail;
	private ParticleEmitter bulletShotParticle;
	private Transform shootingParticles;
	public Renderer gunRenderer;
	public BossAIController aiController;
	public Renderer muzzleFlash;
	private Transform muzzleFlashTransform;
	private AudioSource shootSoundSource;
	
	public enum WeaponFireType
	{
		RAYCAST,
		PHYSIC_PROJECTILE
	};
	
	/// <summary>
	/// Defaults to RAYCAST; Start switches to PHYSIC_PROJECTILE only when projectilePrefab is set.
	/// </summary>
	private WeaponFireType fireType;
	
	private bool outOfAmmo;
	
	private bool reloading;
	private EffectsManager effectManager;
	
	//********************AI Controller**************************//
	private float rotationSpeed = 0.6f;
	private float rotationUpdateTimer;
	
	/******************************************************************************
		Initialize all references on start.
	******************************************************************************/
	
	void Start () 
	{
		muzzleFlashTransform = muzzleFlash.transform;
		muzzleFlash.enabled = false;
		reloadTimer = 0f;
		shootDelay = 1/fireRate;
		reloadTime = 0.3f;
		cBurst = burstRate;
		// The loaded clip counts against totalClips, so clipSize 10 and totalClips 3 start with 10
		// rounds and 2 clips in reserve.
		totalClips--;
		currentRounds = clipSize;
		
		if(projectilePrefab != null)
		{
			fireType = WeaponFireType.PHYSIC_PROJECTILE;
		}
		
		if(gunRenderer != null)
		{
			gunRenderer.enabled = true;
		}
		
		if(bulletShotParticle != null)
		{
			bulletShotParticle.emit = false;
		}
		
		effectManager = EffectsManager.instance;
	}
	
	void ShotTheTarget()
	{			
		// cBurst comes from burstRate and nothing in this class lowers it, so a burstRate of 0 or
		// less blocks all firing.
		if(currentRounds > 0 && Time.time > lastShootTime && aiController.willUseTurret && cBurst > 0)
			{
				
				// lastShootTime holds the earliest next shot; with fireRate 4, shots are at least
				// 0.25 seconds apart.
				lastShootTime = Time.time + shootDelay;
				
				PlayShootSound();
			 switch(fireType)
			  {
				case WeaponFireType.RAYCAST:
					
				  		CheckRaycastHit();
				  	break;
			  
				  case WeaponFireType.PHYSIC_PROJECTILE:
				  		LaunchProjectile();
				  	break;	
			  }
			  
			  currentRounds--;
			  
			  // outOfAmmo is set once the reserve and the clip are both empty. Reload then does
			  // nothing because totalClips is 0.
			  if(totalClips == 0 && currentRounds <= 0)
			  {
				  outOfAmmo = true;
			  }
			  
			  if(currentRounds <= 0)
			  {
				 Reload();  
			  }
			  
			
		  }
	}
	
	/*************************************************************************
		Handle hit points on bullet shot.
	*************************************************************************/
	
	void CheckRaycastHit()
	{
	  	RaycastHit firstHit;
	  	Vector3 visualBulletStart = Vector3.zero;
	  	Vector3 visualBulletEnd = Vector3.zero;
	  	
	  	float shootPercent = 0;
	  	
	  	// The curve is sampled only in [-0.4, 0.4], a narrower slice than BossTurret's [-1, 1].
	  	shootPercent = aiController.shootCurve.Evaluate(Random.Range(-0.4f, 0.4f));
	  
	  	
      	float errorAngle = shootPercent * aiController.shootErrorAngle;
      	
      	errorAngle = errorAngle * 0.01745329f; //0.01745329f = (pi/180)
      	
	  	if(weaponTransformReference == null)
	  	{}
	  	else
	  	{
	  		visualBulletStart = weaponTransformReference.position;
	  		visualBulletEnd = aiController.target.position - visualBulletStart;
	  	}
	  	
	  	// This is the same two-plane rotation as BossTurret: the aim vector turns by errorAngle in the
	  	// x-y plane, then in the z-x plane.
	  	float tempX = visualBulletEnd.x * Mathf.Cos(errorAngle) - visualBulletEnd.y * Mathf.Sin(errorAngle);
      	float tempY = visualBulletEnd.y * Mathf.Cos(errorAngle) + visualBulletEnd.x * Mathf.Sin(errorAngle);
      	visualBulletEnd.x = tempX;
      	visualBulletEnd.y = tempY;
      	
      	
      	float tempDir = visualBulletEnd.z * Mathf.Cos(errorAngle) - visualBulletEnd.x * Mathf.Sin(errorAngle);
      		tempX = visualBulletEnd.z * Mathf.Sin(errorAngle) + visualBulletEnd.x * Mathf.Cos(errorAngle);
      		
      	visualBulletEnd.z = tempDir;
      	visualBulletEnd.x = tempX;
      	
      	float d = 0f;
      	
	  	if(Physics.Raycast(visualBulletStart, visualBulletEnd, out firstHit, fireRange, hitLayer))
	  	{
            Ray ray = new Ray(visualBulletStart, visualBulletEnd);
	  		
	  		// Only the exact Player object counts as a hit, so colliders on its children get
	  		// OnBulletMiss.
	  		if(firstHit.collider.gameObject == aiController.Player)
			{
	  			firstHit.collider.gameObject.SendMessage("OnBulletHit", new BulletDamage(damage, gameObject, ray, firstHit, WeaponName), SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				firstHit.collider.gameObject.SendMessage("OnBulletMiss", new BulletDamage(damage, gameObject, ray, firstHit, WeaponName), SendMessageOptions.DontRequireReceiver);
			}
	  		
	  		if(effectManager)
	  		{
	  			// The effects manager receives every hit, player or not.
	  			effectManager.HandleBulletHit(new BulletDamage(damage, gameObject, ray, firstHit, WeaponName));
	  		}
	  		
	  		d = firstHit.distance;
	  	}
	  	else
	  	{
	  		d = fireRange;
	  	}
	  	
	  	if(bulletTrail)
	  	{
	  		GameObject gObject = (GameObject)Instantiate(bulletTrail, weaponTransformReference.position, weaponTransformReference.rotation);
		  	
		  	// The trail flies at a fixed 200 units per second along the normalized aim, so it
		  	// lasts d/200 seconds: 0.5 seconds for a 100-unit hit.
		  	gObject.SendMessage("FireBulletProper", new VelocityAndTime (visualBulletEnd.normalized * 200f, d /200),SendMessageOptions.DontRequireReceiver);
	  	}
	}
	
	void Update () 
	{
	  HandleFiring();
	  HandleReloading();
	}
	
	/***************************
		Sound methods
	***************************/
	
	void PlayShootSound()
	{
		audio.PlayOneShot(shootSound);
	}
	
	void Reload()
	{
		// A reload starts only with clips in reserve and a clip that is not already full.
		if(totalClips > 0 && currentRounds < clipSize)
		{
			reloading = true;
			reloadTimer = reloadTime;
		}
	}
	
	void HandleReloading()
	{
		if(reloading)
		{
			reloadTimer-= Time.deltaTime;
			// During the reload currentRounds stays at 0, which blocks ShotTheTarget until the
			// clip is refilled here.
			if(reloadTimer <= 0)
			{
				reloading = false;
				// With unlimitedAmmo the reserve is not consumed, but reloading still needs
				// totalClips above 0 after Start's decrement.
				if(!unlimitedAmmo)
				{
					totalClips--;	
				}
				
				currentRounds = clipSize;
			}
		}
	}
	
	void LaunchProjectile()
	{
	}
	
	///////////////////////////////////////////////
	///////////////////////////////////////////////
	///////////AI Methods
	///////////////////////////////////////////////
	///////////////////////////////////////////////
	
	void HandleFiring()
	{
	   if(aiController.willUseTurret)
	   {
	       ShotTheTarget();
	       
	      	// The flash is resized and spun every frame willUseTurret holds, even between shots.
	      	muzzleFlashTransform.localScale =  Vector3.one * Random.Range(0.25f, 0.5f);
	      	muzzleFlashTransform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360, 360));
	      	muzzleFlash.enabled = true;
	      		
	      		rotationUpdateTimer += Time.deltaTime;
            	// Every 0.5 seconds, RotateTo closes 60% of the remaining yaw gap to the target's
            	// last visible position.
            	if(rotationUpdateTimer > 0.5f)
            	{
	        		RotateTo(aiController.targetProps.lastVisiblePosition);
                	rotationUpdateTimer = 0.0f;
	      		}
	      		
	   }
	   else
	   {
	       muzzleFlash.enabled = false;
	       StopPlayingSound();
	   } 
	}
	
	public void RotateTo(Vector3 targetPosition)
	{	
		Vector3 cmpTargetPos = targetPosition;
		Vector3 cmpCurrPos = weaponTransformReference.position;
		
		cmpTargetPos.y = 0f;
		cmpCurrPos.y = 0f;
		
		Vector3 lookDir = cmpTargetPos - cmpCurrPos;
	
		// Height is ignored, so a target straight above or below gives a zero vector and no turn.
		if(lookDir != Vector3.zero)
		{    
		  Quaternion dirToLook = Quaternion.LookRotation(lookDir);
	  	  gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, dirToLook, rotationSpeed);
		}
	}
	
	void StopPlayingSound()
	{
		if(audio.isPlaying)
		{
			audio.Stop();
		}
	}
	

}
