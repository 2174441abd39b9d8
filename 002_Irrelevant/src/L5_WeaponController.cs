/*
 * Fires an AI soldier's weapon at its controller's target. Each frame it fires one shot when the
 * controller allows shooting, the rate delay has passed, rounds remain and no reload is running;
 * then it advances any reload countdown. A raycast shot aims at the target with a small random
 * angle error, sends OnBulletHit to the player or OnBulletMiss to anything else it strikes, and
 * spawns a bullet trail sized to the distance travelled. Ammo is tracked as rounds in the clip
 * plus spare clips.
 */
using UnityEngine;

public class L5_WeaponController : MonoBehaviour
{
	public enum WeaponFireMode {SEMI_AUTO, FULL_AUTO, BURST};
	public enum WeaponFireType {RAYCAST, PHYSIC_PROJECTILE};
	public enum wName {Pistol,M16,Uzi,RIfle};
	public WeaponName WeaponName;
	public Transform weaponTransformReference;
	public LayerMask hitLayer;	
	public GameObject projectilePrefab; // For launching projectile
	GameObject hitParticles;
	public GameObject bulletTrail;
	public float damage = 10;
	public float fireRate;
	public ParticleEmitter muzzleFlash;
	ParticleEmitter bulletShotParticle;
	public Renderer gunRenderer;
	public bool useGravity;
	public WeaponFireMode fireMode;
	
	/// <summary>
	/// Weapon stats.
	/// </summary>
	public int burstRate;
	
	public float fireRange;
	public float projectileSpeed;	
	public int clipSize;
	public int totalClips;
	public bool autoReload;
	
	public int currentRounds;
	
	[HideInInspector]
	public AudioSource fireSound;
	public AudioClip shootSound;
	AudioSource shootSoundSource;
	public float shootVolume = 0.4f;
	public float bulletSpeed = 20f; // Default value for standard bullet speed
	public bool unlimitedAmmo = true;
	public float pushPower = 3; // For pushing objects
	
	
	float reloadTime;
	float reloadTimer;

	
	public float firingDelay;
	public float lastShootTime;
	
	public float shootDelay;
	
	int cBurst;
	
	//shootingParticles
	Transform shootingParticles;
	
	//AI
	public L5_AI_Controller aiController;
	/// <summary>
	/// Defaults to RAYCAST, the first enum member, unless Start finds a projectilePrefab.
	/// </summary>
	WeaponFireType fireType;
	
	bool outOfAmmo;
	bool reloading;
	
	EffectsManager effectManager;
	GameObject bTrail;
	
	/// <summary>
	/// Init the weapon on game start.
	/// </summary>
	void Start ()
	{
		reloadTimer = 0.0f;	
		// Seconds between shots: a fireRate of 4 gives 0.25 s. A fireRate of 0 makes this
		// infinite, so no shot follows the first.
		shootDelay = 1f/fireRate;
		reloadTime = 2.0f;
		cBurst = burstRate;
		currentRounds = clipSize;
			
		if (projectilePrefab != null) {
			fireType = WeaponFireType.PHYSIC_PROJECTILE;
		}
		if (gunRenderer != null) {
			gunRenderer.enabled = true;
		}
		if (bulletShotParticle != null) {
			bulletShotParticle.emit = false;
		}	
		if (muzzleFlash != null) {
			muzzleFlash.emit = false;
		}
		
		effectManager = EffectsManager.instance;
		fireSound = gameObject.GetComponent<AudioSource> ();
	}
	
	/// <summary>
	/// Executes the shot.
	/// </summary>
	void ShotTheTarget()
	{
		
		// freeToShoot is set by the controller's current state, as ShootingState does, so the
		// weapon only fires while that state allows it.
		if (!reloading && currentRounds > 0 && Time.time > lastShootTime && aiController.freeToShoot)
		{
			// lastShootTime holds the earliest time of the next shot, not the time of this one.
			lastShootTime = Time.time + shootDelay;

			switch (fireMode)
			{
			case WeaponFireMode.SEMI_AUTO:
				break;
			case WeaponFireMode.BURST:
				// Burst mode only counts cBurst down here; every mode fires the shot the same way.
				cBurst--;
				break;
			}
			PlayShootSound();
			
			switch (fireType)
			{
				case WeaponFireType.RAYCAST:
					CheckRaycastHit ();
					break;
				case WeaponFireType.PHYSIC_PROJECTILE:
					LaunchProjectile ();
					break;
			}
			
			currentRounds--;
			
			// With no spare clips, an empty clip marks the weapon out of ammo, and Reload below
			// starts nothing.
			if (totalClips == 0 && currentRounds <= 0)
			{
				outOfAmmo = true;
			}
			
			if (currentRounds <= 0)
			{
				Reload();
			}	
		}
	}

	void LaunchProjectile ()
	{
	}
	
	/// <summary>
	/// Checks whether the shot hit the target and processes the consequences,
	/// such as damage, displaying a bullet trail instance and muzzle flash.
	/// </summary>
	void CheckRaycastHit()
	{
		RaycastHit hit;
		Vector3 shootingPoint = Vector3.zero;
		Vector3 shootDirection = Vector3.zero;

		
		// The curve maps a random value in -1 to 1 to a factor, which is scaled by shootErrorAngle
		// in degrees and converted to radians. With the default linear curve and 0.5 degrees, a
		// roll of 0.5 tilts the shot by 0.25 degrees.
		float errorAngle = aiController.shootCurve.Evaluate (Random.Range (-1f, 1f));
		float radShootErrorAngle = errorAngle * aiController.shootErrorAngle;
		radShootErrorAngle *= Mathf.Deg2Rad;

		if (weaponTransformReference != null) {
			shootingPoint = weaponTransformReference.position;
			// Aims at the target's transform position, not at its target point.
			shootDirection = aiController.target.position - shootingPoint;
		}
		
		// Rotates the aim by the same angle, first in the x-y plane and then in the z-x plane, so
		// one roll moves the shot on both axes.
		float _tX = shootDirection.x * Mathf.Cos (radShootErrorAngle) - shootDirection.y * Mathf.Sin (radShootErrorAngle);
		float _tY = shootDirection.y * Mathf.Cos (radShootErrorAngle) + shootDirection.x * Mathf.Sin (radShootErrorAngle);
		
		shootDirection.x = _tX;
		shootDirection.y = _tY;
		
		_tX = shootDirection.z * Mathf.Cos (radShootErrorAngle) - shootDirection.x * Mathf.Sin (radShootErrorAngle);
		_tY = shootDirection.z * Mathf.Sin (radShootErrorAngle) + shootDirection.x * Mathf.Cos (radShootErrorAngle);
		
		shootDirection.z = _tX;
		shootDirection.x = _tY;
		
		float dist = 0f;
		
		//show muzzle flash so user can see it
		if (muzzleFlash) {
			ShowFlash();
		}
		
		if (Physics.Raycast(shootingPoint, shootDirection, out hit, fireRange, hitLayer)) {
			
			Ray ray = new Ray(shootingPoint, shootDirection);
			
			// Only the controller's player object gets OnBulletHit. DontRequireReceiver stops
			// objects without a handler from raising an error.
			if(hit.collider.gameObject == aiController.player){
				hit.collider.gameObject.SendMessage ("OnBulletHit", new BulletDamage (damage, gameObject, ray, hit, WeaponName), SendMessageOptions.DontRequireReceiver);
			} else {
				hit.collider.gameObject.SendMessage ("OnBulletMiss", new BulletDamage (damage, gameObject, ray, hit, WeaponName), SendMessageOptions.DontRequireReceiver);
			}
			
			if(effectManager) {
				effectManager.HandleBulletHit(new BulletDamage (damage, gameObject, ray, hit, WeaponName));
			}
			
			dist = hit.distance;
		} else {
			dist = fireRange;
		}
		
		if (bulletTrail) {
			bTrail = (GameObject)Instantiate(bulletTrail, weaponTransformReference.position, weaponTransformReference.rotation);
			// The trail moves at 200 units per second for dist / 200 seconds, so it stops at the
			// hit point or at fireRange; a hit 50 units away gives 0.25 s.
			bTrail.SendMessage ("FireBulletProper", new VelocityAndTime (shootDirection.normalized * 200f, dist / 200f), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Execututes Shooting
	/// </summary>
	void Update ()
	{
		// Shooting runs before the reload countdown, so a reload started by the last round begins
		// counting in this same frame.
		ShotTheTarget();
		HandleReloading();
	}
	
	/// <summary>
	/// Plays the sound produced while firing.
	/// </summary>
	void PlayShootSound()
	{
		audio.PlayOneShot(shootSound);
	}
	
	/// <summary>
	/// Reload when the current rounds are empty and reloads with the pack left.
	/// </summary>
	void Reload()
	{
		// Starts a 2 s reload only when spare clips remain and the clip is not full.
		if (totalClips > 0 && currentRounds < clipSize)
		{
			reloading = true;
			reloadTimer = reloadTime;
		}
	}
	
	void HandleReloading()
	{
		if (reloading) {
 			reloadTimer -= Time.deltaTime;
			if (reloadTimer <= 0.0f) {
				// With unlimitedAmmo set, the spare clip count is never spent.
				if (!unlimitedAmmo) {
					totalClips--;
				}
				currentRounds = clipSize;
				reloading = false;
			}
		}
	}
	
	/// <summary>
	/// Shows the flash.
	/// </summary>
	public void ShowFlash() {
		if (muzzleFlash != null) {
			muzzleFlash.Emit();
		} 
	}
}
