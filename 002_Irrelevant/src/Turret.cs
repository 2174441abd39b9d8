using UnityEngine;

/// <summary>
/// Turret Script 
/// </summary>
public class Turret : MonoBehaviour 
{
    public Collider m_TurretTrigger;
    public bool m_playerAtTrigger;
    private GameObject m_playerObject;

    public GameplaySequence m_linkedSequence;

    private InputManager m_inputManager;

    public TurretPlayerProvider m_player;
    public TurretCameraProvider m_camera;

    public float m_MaxX = 20.0f;
    public float m_MaxY = 60.0f;

    public Transform turretPivot;
    public GameObject turretTrigger;
    public Transform turretPlayerPivot;
    public Transform turretPlayerPosition; // object
    public Transform turretCameraPosition; // object

    private bool m_turretActive;
    public bool m_playerOnTurret;

	PlayerState _state;

	public float minDamage = 30.0f;
    public float maxDamage = 40.0f;
    public float fireRate = 20f;                             // Number of rounds per second
    public float fireRange = 100f;                           // How far target can be locked
    private float lastShootTime;                             // This is the control for shoot rate
    private float shootDelay;                               // will be modified by fire rate
    public bool unlimited = true;
    public int currentRounds;                                 // How many rounds are shot before reload.
    private bool freeToShoot = true;
    public LayerMask hitLayer;                              // Hit layer
    public Transform weaponTransformReference;              // Object from where to fire bullets from (or camera if this is null)
    public Camera cam;
    public GameObject m_BulletTrail;                        // If the weapon has tracers, it will be here
    public float m_BulletSpeed = 30f;
    public Renderer muzzleFlash;                            // The 3D muzzle flash model renderer
    private Transform muzzleFlashTransform;

    private EffectsManager effectsManager; // Effects manager
    private Transform shottingParticles;
    private float timerToCreateDecal;                       // Timer to control the interval of decal spawner

	// Use this for initialization
	void Start () 
    {
        // Both providers are needed before the player can take over the turret or its camera.
        TELSALIA.Utilities.NullAssertBreak(m_player, "Turret player provider is null!");
		TELSALIA.Utilities.NullAssertBreak(m_camera, "Turret camera provider is null!");
        m_inputManager = GameManager.inputManager;
		muzzleFlashTransform = muzzleFlash.transform;
		this.muzzleFlash.enabled = false;
        // The shot interval comes from the rate, so 20 rounds per second gives 0.05 seconds
        // between shots.
        shootDelay = 1f / fireRate;
        effectsManager = EffectsManager.instance;

	}
	
	// Update is called once per frame
	void Update () 
    {
        // The turret does nothing, including the death check, until Enable is called.
        if( !m_turretActive )
           return;

        handleActivation();
        handleFiring();

		// The state is set only once the player has mounted, so the death check is skipped before
		// that.
		if (_state != null)
		{
			if (_state.dead)
				Disable();
		}
	}

    public void Enable()
    {
        m_turretActive = true;
    }

    /// <summary>
    /// Destroy removes only this component, not the game object, so the turret model stays in the
    /// scene.
    /// </summary>
    public void Disable()
    {
        StopPlayingSound();
        m_turretActive = false;
        this.muzzleFlash.enabled = false;

        Destroy(this);
    }

    private void handleActivation()
    {
        if (!m_playerOnTurret)
        {
            // Mounting needs the player inside the trigger zone and a fresh press of the turret
            // button.
            if (m_playerAtTrigger && m_inputManager.getButtonDown(GameButton.Turret))//when player is in turret area and presses interact
            {
				// The turret button is hidden and fire is shown again before the takeover is
				// attempted.
				m_inputManager.setButtonState(GameButton.Turret, false);
                m_inputManager.setButtonState(GameButton.Fire1, true);

                m_camera.m_currentTurret = this;
                m_player.m_currentTurret = this;

				// The linked sequence is told about the entry even if the provider change below is
				// refused.
				m_linkedSequence.SendMessage("OnTurretEnter",this);


                // The player counts as mounted only if the provider controller accepts the
                // turret's player and camera.
                if (ProviderController.providerControl.RequestChangeProvider(m_player, m_camera))
                {
                    m_playerOnTurret = true;

					_state = TPSController._state;
					// Aim distance is matched to fire range so aiming and the hit raycast reach
					// the same distance.
					_state.aimDistance = fireRange;
                    // The trigger object is destroyed after mounting, so the turret cannot be
                    // mounted again through it.
                    Destroy(turretTrigger);
					
                }
                else
                {
                    m_playerOnTurret = false; 
                }
            }
        }
		else
		{
			// E dismounts, but only if reverting to the default provider succeeds.
			if (Input.GetKeyDown(KeyCode.E))
            {
				if (ProviderController.providerControl.RequestRevertToDefaultProvider())
				{
					m_playerOnTurret = false;
					m_playerAtTrigger = false;
				}
			}
		}
    }

    private void handleFiring()
    {
        if (m_playerOnTurret)
        { 
            if (_state.fire)
            {
                ShotTheTarget();

                // The flash scale is randomised between 0.25 and 0.5 each frame the fire input is
                // held.
                this.muzzleFlashTransform.localScale = Vector3.one * Random.Range(0.25f, 0.5f);
                
                // Adding a random roll each frame makes the flash look different from shot to
                // shot.
                this.muzzleFlashTransform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360, 360));
                this.muzzleFlash.enabled = true;
            }	
            else
            {
				this.muzzleFlash.enabled = false;
                // Sound stops and the flash hides as soon as fire is released.
                StopPlayingSound();
            }
        }
        else
        {
            StopPlayingSound();
        }
    }

    public void OnTurretTriggerEnter(Collider a_collider)
    {
        m_playerAtTrigger = true;
         m_playerObject = a_collider.gameObject;
         // The fire and turret buttons are swapped only while the player is not mounted.
         if (!m_playerOnTurret)
         {
             m_inputManager.setButtonState(GameButton.Fire1, false);
             m_inputManager.setButtonState(GameButton.Turret, true);
         }
    }

    public void OnTurretTriggerExit(Collider a_collider)
    {
        // On leaving the zone the button states are always reset, even when mounted.
        m_inputManager.setButtonState(GameButton.Fire1, true);
        m_inputManager.setButtonState(GameButton.Turret, false);

        // While mounted the player is kept recorded as at the trigger.
        if (!m_playerOnTurret)
        {
            m_playerAtTrigger = false;
            m_playerObject = null;
        }
    }

    /// <summary>
    /// Leaving works only if the default provider is restored; if not, the turret stays in use.
    /// </summary>
    public void OnTurretExit()
    {
        if (ProviderController.providerControl.RequestRevertToDefaultProvider())
        {
	        m_playerOnTurret = false;
            m_turretActive = false;
            this.muzzleFlash.enabled = false;

            StopPlayingSound();

            Destroy(this);
        }
    }

    private void ShotTheTarget()
    {
		// Fire rate is limited by waiting for the next allowed time; currentRounds must be above
		// zero even when unlimited is set.
		if( _state.fire  && currentRounds > 0 && Time.time > lastShootTime && freeToShoot)
        {
            // The next allowed time is now plus the delay, so at 20 per second the next shot comes
            // 0.05 seconds later.
            lastShootTime = Time.time + shootDelay;
            PlayShootSound();
            CheckRaycastHit();

            // Rounds are used up only when unlimited is false.
            if (!unlimited)
            {
                currentRounds--;
            }
        }
    }

    private void CheckRaycastHit()
    {
        // Object to check if raycast collider hit something
        RaycastHit hit = new RaycastHit();
        RaycastHit hitenemy = new RaycastHit();
        Ray ray;
        Vector3 _bulletOrigin = Vector3.zero;
        Vector3 _bulletDirection = Vector3.zero;

        // Enter here if we are using MainCamera instead of Turret original position
        if (weaponTransformReference == null)
        {
            // Define zero point from camera in viewport point pos(0.5,0.5) which is the center
            ray = cam.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));

            // Store origin into a variable
            _bulletOrigin = ray.origin;

            // Store direction into a variable
            _bulletDirection = ray.direction;

            // Fix what its seeing in front of camera
            _bulletOrigin += _bulletDirection * 0.1f;
        }
        else // We are beaming from weapon model (like heavy weapons
        {
            _bulletOrigin = weaponTransformReference.position;

            // With a weapon origin, bullets aim at the player state's aim target, not the screen
            // centre.
            _bulletDirection = (_state.aimTarget.position - _bulletOrigin).normalized;
        }

        // This control is to see what shooting distance will take bullet trail from here
        float _distanceForBulletTrail = 0;

        // Raycast if hit something
        if (Physics.Raycast(_bulletOrigin, _bulletDirection, out hit, fireRange, hitLayer))
        {
            // if we hit, trail will be modified
            Ray _rayDriection = new Ray(_bulletOrigin, _bulletDirection);

            // Store all data into var
            BulletDamage _bulletData = new BulletDamage(Random.Range(minDamage, maxDamage),base.gameObject, _rayDriection, hit, WeaponName.Turret);

            // Hit object to find if has some OnBulletHit method to apply damage
            hit.collider.gameObject.SendMessage("OnBulletHit", _bulletData, SendMessageOptions.DontRequireReceiver);

            // Activate bullet decals
            effectsManager.HandleBulletHit(_bulletData);

            // The trail length is the hit distance, or the full fire range when nothing is hit.
            _distanceForBulletTrail = hit.distance;
        }
        else
        {
            // I hit nothing
            _distanceForBulletTrail = fireRange;
        }


        // The trail starts at weaponTransformReference, or at the camera bullet origin when that
        // reference is not set.
        if (m_BulletTrail)
        {
            // Instantiate trail
            GameObject bulletTrail = weaponTransformReference != null
                ? (GameObject)Instantiate(m_BulletTrail, weaponTransformReference.position, weaponTransformReference.rotation)
                : (GameObject)Instantiate(m_BulletTrail, _bulletOrigin, Quaternion.LookRotation(_bulletDirection));


            // Trail lifetime is distance over speed, so a 60 unit hit at 30 units per second gives
            // 2 seconds.
            VelocityAndTime vt = new VelocityAndTime(_bulletDirection * m_BulletSpeed, _distanceForBulletTrail / m_BulletSpeed);
      
            bulletTrail.SendMessage("FireBulletProper", vt, SendMessageOptions.DontRequireReceiver);
        }

    }

    /// <summary>
    /// Plays sound when weapon is out of ammo
    /// </summary>
    private void PlayOutOfAmmoSound()
    {
    }

    /// <summary>
    /// Plays sound when weapon is reloading
    /// </summary>
    private void PlayReloadSound()
    {
    }

    private void PlayShootSound()
    {    
        // The looping shot sound is started only once, not restarted for every shot.
        if (!audio.isPlaying)
            audio.Play();
    }

    private void StopPlayingSound()
    {
        if (audio.isPlaying)
            audio.Stop();
    }
}
