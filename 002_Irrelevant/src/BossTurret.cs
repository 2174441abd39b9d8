/*
 * Boss turret that fires once the boss sets willUseTurret. It shoots on a fixed delay at the
 * boss's target with random aim error, sends OnBulletHit to whatever the ray hits and spawns a
 * bullet trail. Every half second it turns toward the target's last visible position. Update runs
 * activation before firing: handleActivation latches the turret on, while handleFiring still
 * checks willUseTurret each frame to stop the flash and sound.
 */
using UnityEngine;

public class BossTurret : MonoBehaviour 
{
	public float m_MaxX = 20F;
	public float m_MaxY = 60F;
	
	public float minDamage = 30.0f;
	public float maxDamage = 40.0f;
	
	public BossAIController bossController;
	
	private Animation m_animation;
	private bool m_playerAtTrigger;
	private GameObject m_playerObject; 
	private bool m_turretActive;
	/// <summary>
	/// Set once by handleActivation and never cleared in this class.
	/// </summary>
	private bool m_playerOnTurret;
	
	public float m_BulletSpeed = 30.0f;
	public bool unlimited = true;
	
	public float fireRate;
	public float fireRange;
	private bool freeToShoot = true;
	
	private float lastShootTime;
	private float shootDelay;
	
	private Transform shottingParticles;
	private float timerToCreateDecal;
	
	public int currentRounds;
	public LayerMask hitLayer;
	public Transform weaponTransformReference;
	public GameObject m_BulletTrail;
	private float rotationSpeed = 0.2f;
	public Renderer muzzleFlash;
	private Transform muzzleFlashTransform;
	
	private EffectsManager effectsManager;
	private Transform turretPivotOriginalTransform;
	
	//********************AI Controller**************************//
	
	private float rotationUpdateTimer;
	
	/******************************************************************************
		Initialize all references on start.
	******************************************************************************/
	
	void Start () 
	{
		muzzleFlashTransform = muzzleFlash.transform;
		muzzleFlash.enabled = false;
		// fireRate is shots per second: 5 gives 0.2 seconds between shots, and 0 gives an infinite
		// delay, so only the first shot fires.
		shootDelay = 1/fireRate;
		
		effectsManager = EffectsManager.instance;
		
		m_animation = animation;
	}
	
	/******************************************************************************
		Handle activation of the turret in here.
	******************************************************************************/
	
	void Update () 
	{
	    
	   handleActivation();
	   handleFiring();
	}
	
	void handleActivation()
	{
		if(m_playerOnTurret == false)
        {
	   		if(bossController.willUseTurret)
	   		{
	   			m_playerOnTurret = true;
	   		}
        }	
        else 
        {

        } 
	}
	
	void handleFiring()
	{
	   if(m_playerOnTurret)
       {
	   		if(bossController.willUseTurret)
	   		{ 
	     		ShotTheTarget();
	      		// The flash gets a random size and spin every frame the turret is active, even
	      		// between shots.
	      		muzzleFlashTransform.localScale =  Vector3.one * Random.Range(0.25f, 0.5f);
	      		muzzleFlashTransform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360, 360));
	      		muzzleFlash.enabled = true;
	      		
	      		    rotationUpdateTimer += Time.deltaTime;
            		// Aim is refreshed only every 0.5 seconds, and each refresh closes 20% of the
            		// remaining yaw gap.
            		if(rotationUpdateTimer > 0.5f)
            		{
		        		RotateTo(bossController.targetProps.lastVisiblePosition);
                		rotationUpdateTimer = 0.0f;
	      		}
	      	}
	      	else
	      	{
	      		muzzleFlash.enabled = false;
		   		StopPlayingSound();
		  	}
       }
	   else
	   {
	       StopPlayingSound();
	   }	
	}
	
	void ShotTheTarget()
	{
		if(bossController.willUseTurret)
		{
			// currentRounds must start above 0 even when unlimited; unlimited only stops it from
			// being decremented.
			if(currentRounds > 0)
			{
				if(Time.time > lastShootTime && freeToShoot)
			  	{
					 // lastShootTime holds the next allowed shot time.
					 lastShootTime = Time.time + shootDelay;
					 PlayShootSound();
				  	
				  CheckRaycastHit();

				  if(!unlimited)
				  {currentRounds--;}
				}
			}
		}
	}
	
	/*************************************************************************
		Handle hit points on bullet shot.
	*************************************************************************/
	
	void CheckRaycastHit()
	{
		
	  	RaycastHit firstHit = new RaycastHit();
	  	RaycastHit secondHit = new RaycastHit();
	  	Vector3 visualBulletStart = Vector3.zero;
	  	Vector3 visualBulletEnd = Vector3.zero;
	  	
	  	if(weaponTransformReference == null)
	  	{
	  		
	  	}
	  	else
	  	{
	  		visualBulletStart = weaponTransformReference.position;
	  		visualBulletEnd = bossController.target.position - visualBulletStart;
	  	}
	  	
	  	// The curve is sampled at a random point in [-1, 1]. The result scales shootErrorAngle
	  	// into the deviation in degrees, which is converted to radians below.
	  	float shootPercent = bossController.shootCurve.Evaluate(Random.Range(-1.00f, 1.00f));
      	
      	float errorAngle = shootPercent * bossController.shootErrorAngle;
      	
      	errorAngle = errorAngle * 0.01745329f; //0.01745329f = (pi/180)
      	
      	
      	// The aim vector is rotated by the same angle first in the x-y plane, then in the z-x
      	// plane; a 5 degree error gives about 0.087 radians each time.
      	float tempX = visualBulletEnd.x * Mathf.Cos(errorAngle) - visualBulletEnd.y * Mathf.Sin(errorAngle);
      	float tempY = visualBulletEnd.y * Mathf.Cos(errorAngle) + visualBulletEnd.x * Mathf.Sin(errorAngle);
      	visualBulletEnd.x = tempX;
      	visualBulletEnd.y = tempY;
      	
      	float tempDir = visualBulletEnd.z * Mathf.Cos(errorAngle) - visualBulletEnd.x * Mathf.Sin(errorAngle);
      		tempX = visualBulletEnd.z * Mathf.Sin(errorAngle) + visualBulletEnd.x * Mathf.Cos(errorAngle);
      		
      	visualBulletEnd.z = tempDir;
      	visualBulletEnd.x = tempX;
      	
      	
      	float d = 0.0f;
      	
	  	// The ray length is fireRange, and with no hit the trail still travels the full range.
	  	if(Physics.Raycast(visualBulletStart, visualBulletEnd, out firstHit, fireRange, hitLayer))
	  	{
		  	Ray ray = new Ray(visualBulletStart, visualBulletEnd);
			BulletDamage bulletDamage = new BulletDamage(Random.Range(minDamage, maxDamage), gameObject, ray, firstHit, WeaponName.Turret);
			firstHit.collider.gameObject.SendMessage("OnBulletHit", bulletDamage, SendMessageOptions.DontRequireReceiver);
		  		
		  	// d sets the trail's flight time as d divided by m_BulletSpeed.
		  	d = firstHit.distance;
	  	}
	  	else
	  	{
	  		d = fireRange;	
	  		
	  		
	  	}
	  	
	  	if(m_BulletTrail)
	  	{
			GameObject gObject = (GameObject)Instantiate(m_BulletTrail, weaponTransformReference.position, weaponTransformReference.rotation);
			// The velocity uses the normalized aim vector, so the trail moves at m_BulletSpeed
			// and covers distance d.
			gObject.SendMessage("FireBulletProper", new VelocityAndTime(visualBulletEnd.normalized * m_BulletSpeed, d/m_BulletSpeed),SendMessageOptions.DontRequireReceiver);
			
    	}
	}
	///////////////////////////////////////////////
	///////////////////////////////////////////////
	///////////AI Methods
	///////////////////////////////////////////////
	///////////////////////////////////////////////
	
	void RotatePivot()
	{
	}
	
	public void RotateTo(Vector3 targetPosition)
	{	
	
		Vector3 cmpTargetPos = targetPosition;
		Vector3 cmpCurrPos = weaponTransformReference.position;
		
		// Flattening y limits rotation to yaw. A target straight above or below gives a zero
		// vector and no turn.
		cmpTargetPos.y = 0f;
		cmpCurrPos.y = 0f;
		
		Vector3 lookDir = cmpTargetPos - cmpCurrPos;
	
		if(lookDir != Vector3.zero)
		{    
		  Quaternion dirToLook = Quaternion.LookRotation(lookDir);
	  	  gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, dirToLook, rotationSpeed);
		}
	}
	
	
	/***************************
		Sound methods
	***************************/
	void PlayOutOfAmmoSound()
	{
	}
	
	void PlayReloadSound()
	{
	}
	
	void PlayShootSound()
	{	
		// Playing only when idle lets the source's clip run continuously during sustained fire
		// rather than restarting on each shot.
		if(!audio.isPlaying)
			audio.Play();
	}
	
	void StopPlayingSound()
	{
		if(audio.isPlaying)
		{
			audio.Stop();
		}
	}
}
