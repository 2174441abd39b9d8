/*
 * Fires a player weapon each frame from a fire flag set by other code, by raycast with a bullet
 * trail or by launching a physics projectile. Update first advances any reload, then ShotTheTarget
 * fires when fire is set, a round is loaded, the fire-rate gate has passed and the mode still
 * allows a shot. Semi-auto and burst modes use up freeToShoot or the burst count, and only Update
 * re-arms them on a fresh trigger press. Empty magazines start a timed reload that refills from
 * totalClips. RayAndDistance and VelocityAndTime carry trail data through SendMessage.
 */
using UnityEngine;

/// <summary>
/// Payload sent with the FireBullet message: the ray the bullet travels and how far it goes.
/// </summary>
public class RayAndDistance
{
    public Ray ray;
    public float distance;

    public RayAndDistance(Ray a_ray, float a_dist)
    {
        this.ray = a_ray;
        this.distance = a_dist;
    }
}

/// <summary>
/// Payload sent with the FireBullet message in CheckRaycastHit: the trail's velocity and how long
/// it flies before reaching the hit point.
/// </summary>
public class VelocityAndTime
{
    public Vector3 velocity;
    public float time;
    
    public VelocityAndTime(Vector3 a_velocity, float a_time)
    {
        this.velocity = a_velocity;
        this.time = a_time;
    }
}

public class Weapon : MonoBehaviour
{
    public string gunName;
    public WeaponType weaponType;
    public int weaponPriority;
    public WeaponName weaponName;
    public bool m_CanBeUsedAsMelee;

    public Transform weaponTransformReference;

    private InputManager m_inputManager;
	public WeaponAnimationType animationType;
	public WeaponAnimationSet weaponAnims;
	public LayerMask hitLayer;
	public GameObject projectilePrefab;
	public float fireRate;
	public bool useGravity;
	
	/// <summary>
	/// Chooses between raycast and projectile firing in ShotTheTarget; OnEnable sets it to the
	/// projectile type when a projectile prefab is assigned, and otherwise leaves it unchanged.
	/// </summary>
	private FireType fireType;
    public FireMode fireMode;

    /// <summary>
    /// Shots allowed per trigger press in burst mode; cBurst is the running count and is refilled
    /// from this value.
    /// </summary>
    public int burstRate;
	public float fireRange;
	public float projectileSpeed;
	
	public int clipSize;
	public int totalClips;
	public bool outOffAmmo;
	float reloadTime;
	public bool autoReload;
	
	public int currentRounds;
		
	public AudioClip shootSound;	
	AudioSource shootSoundSource;	
	
	public AudioClip reloadSound;	
	AudioSource reloadSoundSource;	
	
	public AudioClip outOfAmmoSound;	
	AudioSource outOfAmmoSoundSource;	
	
	
	public float firingDelay;
	public float holsteringTime;
	public float unholsteringTime;

    /// <summary>
    /// Counts down from reloadTime while reloading; HandleReloading refills the magazine when it
    /// reaches zero.
    /// </summary>
    private float reloadTimer;
	
	/// <summary>
	/// Cleared after a semi-auto shot and while reloading; restored by a fresh trigger press or a
	/// finished reload.
	/// </summary>
	public bool freeToShoot;
    
    [HideInInspector]
    public bool reloading; 

	/// <summary>
	/// Earliest time of the next shot, not the time of the last one: each shot stores Time.time
	/// plus shootDelay.
	/// </summary>
	public float lastShootTime;
	public float damage = 10.0f;
	public float shootDelay;
	private int cBurst;

    



    [HideInInspector]

    public bool fire = false;

    /// <summary>
    /// Combines the three gates ShotTheTarget checks, apart from ammo and burst count, into one
    /// read-only answer.
    /// </summary>
    public bool FreeToShoot
    {
        get
        { 
            return this.freeToShoot && !this.reloading && Time.time > this.lastShootTime;
        }
    }

	public GameObject hitParticles;
	
	//Ejection port and capsules
	Transform shottingParticles;	
	public ParticleEmitter[] capsuleEmitter;
	
	public float shootVolume = 0.6f;
    public GameObject m_BulletTrail;
    public float m_BulletSpeed = 20.0f;
    
    

	
	//particle emitter
	public ParticleEmitter bulletShotParticle;
	
	//Light on weapon
	public ShotLight shotLight;
	
	float timerToCreateDecal;

    public CameraController m_CamController;
    

	//local value;
	private Camera cam;
	
	public bool unlimited = true;

	public float pushPower = 3.0f;
	
	public Renderer gunRenderer;
	
	private EffectsManager effectManager;
	
	private PlayerState _state;
	

	/// <summary>
	/// Takes the shared player state from the controller's static field and sets its aim distance
	/// to this weapon's range.
	/// </summary>
	void Start() {
		_state = TPSController._state;
		_state.aimDistance = fireRange;
	}
	
	/// <summary>
	/// Turns off every effect the weapon drives (shell ejection, gun mesh, shot particle and light)
	/// so nothing keeps showing while it is inactive.
	/// </summary>
	void OnDisable ()	{
		if (capsuleEmitter != null)	{
			for (int i = 0 ; i < capsuleEmitter.Length; i++ )	{
				if (capsuleEmitter[i] != null)	{
					capsuleEmitter[i].emit = false;	
				}			
			}
		}
		if (gunRenderer != null)	{
			gunRenderer.enabled = false ;
		}
		if (bulletShotParticle)	{
			bulletShotParticle.emit = false;	
		}
		
		if (shotLight != null)	{
			shotLight.enabled = false;	
		}
		Debug.Log("Disabled : " + this.gunName) ;
	}
	
	/// <summary>
	/// Resets reload and fire-mode state each time the weapon becomes active, so switching weapons
	/// cancels an unfinished reload.
	/// </summary>
	void OnEnable ()	{
		cam = m_CamController.camera;

		reloadTimer = 0;
		reloading = false;
		
		freeToShoot = true;
		// With fireRate 10 this gives 0.1 seconds between shots.
		shootDelay = 1.0f / fireRate;
		cBurst = burstRate;
		// Only an empty magazine takes one clip on enable, and only while a clip is left.
		if (currentRounds <= 0 && totalClips > 0)	{
			totalClips--;	
			currentRounds = clipSize;
		}
		
		// A reload lasts as long as the reload animation clip plus 0.15 seconds.
		reloadTime = weaponAnims.m_reload.m_animClip.length + 0.15f;
		
		
		
		if (projectilePrefab != null)	{
			fireType = FireType.PHYSIC_PROJECTILE;
		}

		
		if (gunRenderer != null)	{
			gunRenderer.enabled = true ;
		}
		if (bulletShotParticle)	{ 
			bulletShotParticle.emit =false;	
		}

		m_inputManager = GameManager.inputManager;
				
	
		
		
		effectManager = EffectsManager.instance;  
		
		Debug.Log("Enabled : " + this.gunName) ;
		if (shotLight != null)	{
			shotLight.enabled =false;	
		}
	}
	
	
	//this function will be called when you want to shot
	void ShotTheTarget ()	{
		//Do not shot if reloading
		if (fire && !reloading)	{
			if (currentRounds > 0)	{
				// Time.time must pass lastShootTime; a shot at time 5.0 with shootDelay 0.1 blocks
				// until after 5.1.
				if ((Time.time > lastShootTime ) && freeToShoot && cBurst > 0 )	{
					lastShootTime = Time.time + shootDelay;
                    // Semi-auto ends the trigger pull after one shot and burst spends one of its
                    // shots; any other mode keeps firing while fire stays set.
                    switch (this.fireMode)
                    {
                        case FireMode.SEMI_AUTO:
                            freeToShoot = false;
                            break;
                            
                        case FireMode.BURST:
    						cBurst--;
                            break;

                        default:
                            break;
                    }
						//Release capsule if have
						if (capsuleEmitter != null)	{
							for (int i = 0 ; i < capsuleEmitter.Length; i++ )	{
								if (capsuleEmitter[i] != null)	{
									capsuleEmitter[i].Emit();
								}
							}
						}
						
						PlayShootSound();
						if ( shotLight != null)	{
							shotLight.enabled = true;	
						}
						
						
						//Fire weapon folowwing fire type
						switch (fireType)	{
						
							case FireType.RAYCAST :
							//Using raycasting here
								CheckRaycastHit ();
								break;
							
							case FireType.PHYSIC_PROJECTILE :
								LaunchProjectile();
								break;
						}
						

						//force camera to shake
						cam.SendMessage("ShakeOnce", 0.001f, SendMessageOptions.DontRequireReceiver);
						
						//decrease ammor
						currentRounds --;
						// Flagged only when no clips remain and the magazine is empty.
						if (totalClips == 0 && currentRounds <=0)	{
							outOffAmmo = true;	
						}
						
						// An empty magazine starts a reload at once; Reload does nothing when no
						// clips remain.
						if (currentRounds <= 0)	{
							Reload();	
						}
				}
			} else if ( autoReload && freeToShoot ) {
		
				
				// Reached with an empty magazine while fire is held, when auto reload is on and
				// firing is still allowed.
				if ( shotLight != null ) {
					shotLight.enabled = false;
				}	
				if (!reloading )	{
					Reload ();
				}	
					
			}	
		} else if ( shotLight != null ) {
			shotLight.enabled = false;
		}
	}
	
	void LaunchProjectile () {
		
		// The grenade faces along a ray 60% up the screen but is aimed along a second ray 55% up.
		Ray tempRay = cam.ScreenPointToRay( new Vector3 ( Screen.width*0.5f , Screen.height*0.6f , 0 ) );
    		
		Vector3 tempOrigin;
		
		if (weaponTransformReference != null)	{
			tempOrigin = weaponTransformReference.position ;
		} else	{
			tempOrigin = cam.ScreenToWorldPoint ( new Vector3 ( Screen.width*0.5f , Screen.height*0.5f , 0.5f));
		}
		
		// The prefab must carry a Grenade component, which is given the camera.
		GameObject tempProjectile = (GameObject) Instantiate (projectilePrefab , tempOrigin ,  Quaternion.identity);
		
		Grenade bomb = tempProjectile.GetComponent<Grenade>();
		bomb.playerCamera = cam;
		
		//Set grenade position and rotation
		
		tempProjectile.transform.rotation = Quaternion.LookRotation(tempRay.direction);
		
		Rigidbody tempRgdBody = tempProjectile.rigidbody;
		
		// A Rigidbody is added when the prefab has none, so velocity can always be set.
		if (tempProjectile.rigidbody == null)	{
			tempRgdBody = tempProjectile.AddComponent<Rigidbody>() as Rigidbody ;	
		}
		tempRgdBody.useGravity = useGravity;
		RaycastHit tempHit = new RaycastHit();
		Ray newRay = cam.ScreenPointToRay ( new Vector3 ( Screen.width*0.5f , Screen.height*0.55f , 0 ) );
		
		// Flies toward the hit point, or otherwise toward a point 40 units in front of the camera,
		// at projectileSpeed; both paths start from the launch origin.
		if (Physics.Raycast ( newRay.origin , newRay.direction , out tempHit , this.fireRange , this.hitLayer.value))	{
			tempRgdBody.velocity = (tempHit.point - tempOrigin).normalized * projectileSpeed ;
		} else {
			tempRgdBody.velocity = (cam.ScreenToWorldPoint ( new Vector3 ( Screen.width*0.5f , Screen.height*0.55f , 40.0f)) - tempOrigin).normalized * projectileSpeed;
		}
	}

	void CheckRaycastHit ()	{

        Vector3 fireFromPosition= Vector3.zero;
        Vector3 fireToDirection = Vector3.zero;
		
		//our check hit is here
		RaycastHit hit = new RaycastHit();
        // Without a weapon transform, the shot starts 0.1 units along the screen-centre camera
        // ray; with one, it goes from the weapon toward the shared aim target.
        if (weaponTransformReference == null)
        {
            Ray fireRay = cam.ScreenPointToRay(
                new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
            fireFromPosition = fireRay.origin;
            fireToDirection = fireRay.direction;
            fireFromPosition += fireToDirection*0.1f;
        } else
        {
            fireFromPosition = weaponTransformReference.position;
            fireToDirection = (_state.aimTarget.position - fireFromPosition).normalized;
        }
        float distanceOfBullet = 0;
	    if ( Physics.Raycast ( fireFromPosition , fireToDirection , out hit , this.fireRange , this.hitLayer.value  )  )	{            

            Ray ray = new Ray(fireFromPosition,
                              fireToDirection);

		
            // The hit object gets OnBulletHit with the damage data if it has a receiver, and the
            // effects manager, when present, gets its own copy.
            hit.collider.gameObject.SendMessage("OnBulletHit",  
             new BulletDamage(this.damage, this.gameObject, ray, hit, this.weaponName), 
             SendMessageOptions.DontRequireReceiver);



            if (effectManager)
                effectManager.HandleBulletHit(new BulletDamage(this.damage, this.gameObject, ray, hit, this.weaponName));
            
		   distanceOfBullet = hit.distance;



		} else	{

            distanceOfBullet = this.fireRange;

		} 
        // The trail flies at m_BulletSpeed for distance divided by speed: a hit at 40 units with
        // speed 20 gives 2 seconds, and a miss uses the full fireRange.
        if (m_BulletTrail)
		{
            GameObject bulletTrail =
                (GameObject) Instantiate(m_BulletTrail, fireFromPosition,
                                         weaponTransformReference != null ? weaponTransformReference.rotation : Quaternion.LookRotation(fireToDirection));
            bulletTrail.SendMessage("FireBulletProper", new VelocityAndTime(fireToDirection * this.m_BulletSpeed,
                                          distanceOfBullet / this.m_BulletSpeed), SendMessageOptions.DontRequireReceiver);
		}

	}



    /// <summary>
    /// Spawns a trail at the weapon transform and sends it the ray and distance through FireBullet;
    /// it needs weaponTransformReference to be set.
    /// </summary>
    void GenerateGraphicStuff(Ray ray, float distance)
    {
        if (m_BulletTrail != null)
        {
            GameObject bulletTrail =
                (GameObject) Instantiate(m_BulletTrail, weaponTransformReference.position,
                                         weaponTransformReference.rotation);
            bulletTrail.SendMessage("FireBullet", new RayAndDistance(ray, distance), SendMessageOptions.DontRequireReceiver);
        }
    }


	
	/// <summary>
	/// Reload is advanced before ShotTheTarget, so a reload that ends this frame lets the weapon
	/// fire in the same frame.
	/// </summary>
	void  Update (){

		timerToCreateDecal -= Time.deltaTime;
		
        // The out-of-ammo click plays only when the magazine is exactly empty and the weapon is
        // not reloading.
        if (m_inputManager.getButtonDown(GameButton.Fire1) && currentRounds == 0 && !reloading && freeToShoot)	{
            PlayOutOfAmmoSound();
        }
	
		// A fresh trigger press re-arms semi-auto and burst firing.
		if(InputTps.fireOrNotFireNew || m_inputManager.getButtonDown(GameButton.Fire1))	{
			freeToShoot = true;
			cBurst = burstRate;
		}

	    HandleReloading();
        ShotTheTarget ();
    }

    /// <summary>
    /// Ends the reload when the timer runs out; clips are only spent when the weapon is not
    /// unlimited.
    /// </summary>
    void HandleReloading()
    {
          
        //Reload gun
        if (reloading)	{
            reloadTimer -= Time.deltaTime;
            if (reloadTimer <= 0)	{
                reloading = false;
                freeToShoot = true;						
                if (!unlimited)	{
                    totalClips--;
                }
                currentRounds = clipSize;
            }
        }
    }
		
	
	//Handle when we reload the gun
	void Reload  () {
        // Starts a reload only with a clip left and a magazine that is not full, and blocks firing
        // until HandleReloading finishes.
        if (totalClips > 0 && currentRounds < clipSize)
        {
            PlayReloadSound();
            reloading = true;
            reloadTimer = reloadTime;
            freeToShoot = false;
        }
	}

    /// <summary>
    /// Whole clips of the picked-up rounds go to totalClips and the rest tops up the magazine; a
    /// magazine that overflows becomes one more clip.
    /// </summary>
    public bool AddAmmo(int a_ammoSize)
    {
        // With clipSize 30, 20 loaded rounds and a pickup of 75: 2 whole clips are added, 15
        // rounds go into the magazine making 35, which exceeds 30, leaving 5 and one more clip, 95
        // rounds in all.
        int tempRounds = a_ammoSize % this.clipSize;
        totalClips += a_ammoSize / this.clipSize;
        currentRounds += tempRounds;
        if (currentRounds > clipSize)
        {
            currentRounds -= clipSize;
            totalClips++;
        }
        outOffAmmo = false;
        return true;
    }
	

	void PlayOutOfAmmoSound () {
		audio.PlayOneShot(this.outOfAmmoSound , 1.5f);
	}
	
	
	void PlayReloadSound () {
		audio.PlayOneShot(this.reloadSound , 1.5f);	
	}
	
	void PlayShootSound () {
		audio.PlayOneShot(this.shootSound);	
	}
}
